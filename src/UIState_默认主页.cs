/*
 * Main-menu state. Entering pauses gameplay and raises EventArgs_回到主页. It leaves timeScale at 1,
 * so time-scaled menu animations still run. It shows only the main menu, resets both animators,
 * stops time accumulation and switches the BGM. The pause/resume input starts the game once _CanOk
 * is set. Leaving turns time accumulation back on and plays the other BGM.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class UIState_默认主页 : UIState_Base
{
    bool _CanOk = false;

    public override void OnEnter()
    {
        GameManager._暂停游戏 = true;
        GameManager._CanPlay = false;
        Time.timeScale = 1;
        AudioListener.pause = true;

        EventArgs_回到主页.Trigger();

        _Data._UI_MainMenu._可见性 = true;
        _Data._UI_InGame._可见性 = false;
        _Data._UI_遮罩._可见性 = false;

        _Data._UI_MainMenu._Ani_调息休整.Play("默认");
        _Data._UI_MainMenu._Ani.Play("进入主场景");

        GameManager._开启时间积累 = false;
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_云宫迅音();

        _CanOk = true;
    }

    public override void OnExit()
    {
        _CanOk = false;

        GameManager._开启时间积累 = true;
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_黑神话_悟空();
        _Data._UI_MainMenu._Ani.Play("默认");
    }

    public override void F_InGame_暂停游戏_继续游戏()
    {
        if (_CanOk)
        {
            _Data._Mono.开始游戏();
        }
    }
}
