/*
 * Jump: it plays the jump animation for its recorded length, spends stamina once, and allows air
 * control at speed 5. Either attack input switches to the jump heavy attack at any point during
 * the jump.
 */
using UnityEngine;

public class PlayerState_跳跃 : Player_StateBase
{
    public PlayerState_跳跃()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.跳跃);

    }
    public override void OnEnter()
    {
        _Ani.Play("跳跃");

        // The length comes from the animation-time table, so the jump ends when its clip does.
        _Timer = _Data._Dict_AniName_time["跳跃"];
        _MaxTimer = _Timer - 0.1f;
        Debug.LogError($"跳跃Timner<<{_Timer}");
        Debug.LogError($"跳跃_MaxTimerr<<{_MaxTimer}");
        // Charged once on entry, not per frame.
        _Data._Curr气力 -= _Data_Player_招式系数._气力消耗;
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_跳跃_翻滚();

    }
    float _MaxTimer;
    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        // Air movement runs every frame of the jump before the timer check.
        F_PlayerMove(5f, false);

        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            ChangeState(Player_StateName_Type.正常移动);
        }
    }
    public override void F_轻攻击()
    {
        ChangeToState(Player_StateName_Type.跳跃重击);
    }

    public override void F_重攻击Down()
    {
        ChangeToState(Player_StateName_Type.跳跃重击);
    }
}
