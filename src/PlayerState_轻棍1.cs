/*
 * First light attack: it lunges forward, opens a combo window to 轻棍2 and queues a follow-up from
 * input. It picks the normal or the exhausted hit coefficients from current stamina. At the end of
 * the animation it goes to 破棍式 (spending a bean), to 轻棍2, or back to normal movement.
 */
using UnityEngine;

public class PlayerState_轻棍1 : Player_StateBase
{
    private SO_Item_Player_招式系数 _力竭系数;
    public PlayerState_轻棍1()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.轻击_1);
        // The exhausted coefficients, used in place of the normal ones when stamina is below this
        // attack's cost.
        _力竭系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.轻击_0);
    }
    public override void OnEnter()
    {
        _Ani.Play("轻攻击1");
        _Rb2D.velocity = Vector2.zero;
        F_玩家转向(MyInputManager.Horizontal);
        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * 30, 0), ForceMode2D.Impulse);
        _Timer = _Data._Dict_AniName_time["轻攻击1"];
        _NextState = Player_StateName_Type.正常移动;
        // Writes a window to the shared data that lasts the animation length plus 0.3 s and names
        // 轻棍2 as the next hit.
        _Data._State_攻击连段_判定Timer = _Timer + 0.3f;
        _Data._State_攻击连段_判定 = Player_StateName_Type.轻棍2;
        _Data._重攻击衔接切手技 = true;
        _Mono组件._C_攻击判断._击退力度 = 6;
        // Stamina is compared, not spent, here; when it is short the weaker coefficients are used
        // and a tip and sound are given.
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
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            // The last input wins. Heavy with 2 beans followed by light queues 轻棍2, and no bean is
            // spent.
            if (_NextState == Player_StateName_Type.破棍式)
            {
                ChangeToState(Player_StateName_Type.破棍式);
                _Data._Curr豆子--;
            }
            else if (_NextState == Player_StateName_Type.轻棍2)
            {
                ChangeToState(Player_StateName_Type.轻棍2);
            }
            else
            {
                ChangeState(Player_StateName_Type.正常移动);
            }
        }
    }

    public override void F_轻攻击()
    {
        _NextState = Player_StateName_Type.轻棍2;
    }

    public override void F_重攻击Down()
    {
        // Queues 破棍式 only if a bean is available when the button is pressed.
        if (_Data._Curr豆子 >= 1)
            _NextState = Player_StateName_Type.破棍式;
    }
    public override void F_翻滚()
    {
        ChangeState(Player_StateName_Type.翻滚);
    }
}
