/*
 * Third and last light attack: it gives the largest lunge (40) and knockback (12), opens no combo
 * window and queues no follow-up. Timing is left to the base OnUpdate, and a roll can cancel it.
 */
using UnityEngine;

public class PlayerState_轻棍3 : Player_StateBase
{
    private SO_Item_Player_招式系数 _力竭系数;
    public PlayerState_轻棍3()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.轻击_3);
        _力竭系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.轻击_0);
    }

    public override void OnEnter()
    {
        _Ani.Play("轻攻击3");
        _Rb2D.velocity = Vector2.zero;
        F_玩家转向(MyInputManager.Horizontal);
        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * 40, 0), ForceMode2D.Impulse);
        _Timer = _Data._Dict_AniName_time["轻攻击3"];
        _NextState = Player_StateName_Type.正常移动;
        // Cleared because this is the final hit of the chain, unlike the first two hits.
        _Data._重攻击衔接切手技 = false;
        _Mono组件._C_攻击判断._击退力度 = 12;
        // Low stamina swaps in the exhausted coefficients and shows the tip, as in the other light
        // attacks.
        if (_Data._Curr气力 < _Data_Player_招式系数._气力消耗)
        {
            F_创建攻击命中回调(_力竭系数);
            EventArgs_Player状态提示.Trigger("气力不足!", _Data._Mono组件._TipsUI);
            BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_力竭();
        }
        else
            F_创建攻击命中回调();
    }

    public override void OnExit()
    {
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
