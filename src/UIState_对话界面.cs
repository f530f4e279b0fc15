/*
 * Dialogue state. Entering freezes play and blocks 上香, then fetches one dialogue of type
 * _Data._下一个对话类型 and starts it. The completion callback reports the dialogue's type and callback
 * event to GameManager and returns to 游戏主界面. Leaving the state closes the dialogue panel.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem.LowLevel;

public class UIState_对话界面 : UIState_Base
{
    public override void OnEnter()
    {
        Time.timeScale = 0;
        AudioListener.pause = true;
        GameManager._暂停游戏 = true;
        GameManager._CanPlay = false;
        GameManager._Can上香 = false;

        var 对话 = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_对话.F_得到一条对话(_Data._下一个对话类型); 
        _Data._UI_InGame._UI_InGame_对话.F_开始对话(对话, () =>
        {
            BELTELIO_MonoSingleton<GameManager>.Instance.F_对话结束回调(对话._对话类型, 对话._Enum_对话回调事件);

            _Data._Mono.ChangeState(Enum_UIState.游戏主界面, false);
        });
    }

    public override void OnExit()
    {
        _Data._UI_InGame._UI_InGame_对话.F_关闭对话();
    }
}
