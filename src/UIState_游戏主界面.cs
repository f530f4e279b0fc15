/*
 * Gameplay state. Entering restores every pause-related flag, timeScale 1 and audio, and the
 * pause/resume input here opens the pause menu.
 */
using UnityEngine;

public class UIState_游戏主界面 : UIState_Base
{
    public override void OnEnter()
    {
        GameManager._暂停游戏 = false;
        GameManager._CanPlay = true;
        GameManager._Can上香 = true;
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    public override void OnExit()
    {
    }

    public override void F_InGame_暂停游戏_继续游戏()
    {
        _Data._Mono.F_InGame_暂停游戏();
    }
}
