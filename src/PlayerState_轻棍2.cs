/*
 * Second light attack: it lunges, opens a combo window toward 轻棍3 and falls back to exhausted
 * coefficients when stamina is low. When the animation ends it plays the queued follow-up: 破棍式
 * costs one bean, 轻棍3 chains the combo, and anything else returns to normal movement.
 */
using UnityEngine;

public class PlayerState_轻棍2 : Player_StateBase
{
    private SO_Item_Player_招式系数 _力竭系数;
    public PlayerState_轻棍2()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.轻击_2);
        // The coefficients used instead of 轻击_2 when stamina cannot cover this attack's cost.
        _力竭系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.轻击_0);
    }


    public override void OnEnter()
    {
        _Ani.Play("轻攻击2");
        _Rb2D.velocity = Vector2.zero;
        F_玩家转向(MyInputManager.Horizontal);
        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * 30, 0), ForceMode2D.Impulse);
        _Timer = _Data._Dict_AniName_time["轻攻击2"];
        _NextState = Player_StateName_Type.正常移动;
        // The window named 轻棍3 lasts the animation length plus 0.3 s, for example a 0.5 s clip
        // gives 0.8 s.
        _Data._State_攻击连段_判定Timer = _Timer + 0.3f;
        _Data._State_攻击连段_判定 = Player_StateName_Type.轻棍3;
        _Data._重攻击衔接切手技 = true;
         // Knockback of 7, one more than the first hit.
         _Mono组件._C_攻击判断._击退力度 = 7;
        // No stamina is deducted here, only compared with the cost; when it is short the attack
        // still happens with the weaker coefficients.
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
            // A 破棍式 queued by heavy input wins only if no light input came after it; the bean is
            // spent here, after the bean check done when heavy was pressed.
            if (_NextState == Player_StateName_Type.破棍式)
            {
                ChangeToState(Player_StateName_Type.破棍式);
                _Data._Curr豆子--;
            }
            else if (_NextState == Player_StateName_Type.轻棍3)
            {
                ChangeToState(Player_StateName_Type.轻棍3);
            }
            else
            {
                ChangeState(Player_StateName_Type.正常移动);
            }
        }
    }

    public override void F_轻攻击()
    {
        _NextState = Player_StateName_Type.轻棍3;
    }

    public override void F_重攻击Down()
    {
        // Needs at least one bean at press time; with none, the queued follow-up is left
        // unchanged.
        if (_Data._Curr豆子 >= 1)
            _NextState = Player_StateName_Type.破棍式;
    }
    public override void F_翻滚()
    {
        ChangeState(Player_StateName_Type.翻滚);
    }
}
