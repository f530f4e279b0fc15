/*
 * Jump heavy attack: a forward burst at speed 30 with knockback 8, timed by its animation length
 * through the base OnUpdate. 释放蓄力状态 stays set for the attack's duration.
 */
using UnityEngine;

public class PlayerState_跳跃重击 : Player_StateBase
{
    public PlayerState_跳跃重击()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.跳跃_重击);

    }
    float _EnterDrag;
    public override void OnEnter()
    {

        _Data._释放蓄力状态 = true;
        F_玩家转向(MyInputManager.Horizontal);
        _Rb2D.velocity = Vector2.zero;
        // Uses a trigger rather than Play, unlike the other states here.
        _Ani.SetTrigger("跳跃重击");
        // Velocity is set directly, not as an impulse, so the speed is always 30 in the facing
        // direction.
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 30, 0);
        _Timer = _Data._Dict_AniName_time["跳跃重击"];
        _NextState = Player_StateName_Type.正常移动;

        _Mono组件._C_攻击判断._击退力度 = 8;
        F_创建攻击命中回调();
    }
    public override void OnExit()
    {

        _Data._释放蓄力状态 = false;

        // Removes the handler this attack registered through F_创建攻击命中回调.
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }
}
