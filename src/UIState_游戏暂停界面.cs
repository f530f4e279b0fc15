/*
 * Pause-menu state. Entering freezes time and audio, fades in the pause panel with the save's play
 * time, shows the level and experience groups, and only then sets _CanOk. Leaving hides those
 * groups and sets timeScale back to 1. If _Data._Exit结束 is set, it just fades the panel out;
 * otherwise it fades the overlay in, hides the previous map once that fade ends, and then sets
 * _Exit结束.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class UIState_游戏暂停界面 : UIState_Base
{
    /// <summary>
    /// Lets the resume and return-home handlers act only between OnEnter and OnExit.
    /// </summary>
    bool _CanOk = false;

    public override void OnEnter()
    {
        Time.timeScale = 0;
        AudioListener.pause = true;
        GameManager._暂停游戏 = true;
        GameManager._CanPlay = false;

        _Data._UI_InGame._InGame_Pause._CG.blocksRaycasts = true;
        _Data._UI_InGame._InGame_Pause._CG.DOFade(1, 0.15f).SetUpdate(true);
        _Data._UI_InGame._InGame_Pause.F_显示当前存档时间(BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._该存档游玩时间);

        _Data._UI_InGame._InGame_Main._CG_等级.alpha = 1;
        _Data._UI_InGame._InGame_Main._CG_经验.alpha = 1;

        _CanOk = true;
    }

    public override void OnExit()
    {
        _CanOk = false;

        Time.timeScale = 1;

        _Data._UI_InGame._InGame_Main._CG_等级.alpha = 0;
        _Data._UI_InGame._InGame_Main._CG_经验.alpha = 0;

        Debug.LogError($"_Data._Exit结束>>{_Data._Exit结束}");

        if (_Data._Exit结束)
        {
            _Data._UI_InGame._InGame_Pause._CG.blocksRaycasts = false;
            _Data._UI_InGame._InGame_Pause._CG.DOFade(0, 0.15f).SetUpdate(true);
        }
        else
        {
            _Data._UI_遮罩._CG.blocksRaycasts = true;
            _Data._UI_遮罩._CG.DOFade(1, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true).OnComplete(() =>
            {
                BELTELIO_MonoSingleton<MapManager>.Instance.F_隐藏上一个地图();

                _Data._Exit结束 = true;
            });
        }
    }

    public override void F_InGame_暂停游戏_继续游戏()
    {
        if (_CanOk)
        {
            _Data._Mono.F_InGame_继续游戏();
        }
    }

    public override void F_InGame_返回主页()
    {
        if (_CanOk)
        {
            _Data._Mono.ChangeState(Enum_UIState.默认主页, true);
        }
    }
}
