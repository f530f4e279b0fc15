/*
 * Performs a fast forward strike: it slows the game to 0.8× time, dashes with a large impulse,
 * flashes the camera zoom for the strike's 0.33 s and shakes the screen on each hit. Timing is
 * left to the base OnUpdate, and a roll may cancel the strike.
 */
using UnityEngine;

public class PlayerState_破隐一击 : Player_StateBase
{
    public PlayerState_破隐一击()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.破隐一击);
    }

    public override void OnEnter()
    {
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_破隐一击();
        // Global time scale, which OnExit puts back to 1 whichever way the state ends.
        Time.timeScale = 0.8f;
        _Ani.Play("破影一击");
        _Rb2D.velocity = Vector2.zero;
        F_玩家转向(MyInputManager.Horizontal);
        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * 222, 0), ForceMode2D.Impulse);
        // The same 0.33 s is used as the camera flash duration, so the flash matches the state
        // length.
        _Timer = 0.33f;
        BELTELIO.BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕缩放_闪一下(_Timer, 1);
        _NextState = Player_StateName_Type.正常移动;
        _Data._重攻击衔接切手技 = false;

        _Mono组件._C_攻击判断._击退力度 = 12;
        F_创建攻击命中回调();
    }
    public override void F_攻击命中回调()
    {
        base.F_攻击命中回调();
        BELTELIO.BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕震动(0.5f, 0.1f, 10);

    }

    public override void OnExit()
    {
        Time.timeScale = 1;
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }
    public override void F_翻滚()
    {
        ChangeState(Player_StateName_Type.翻滚);
    }
}
