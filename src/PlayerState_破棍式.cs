/*
 * Runs a counter strike that pushes the player backward and opens a window in which a hit can be
 * marked as a successful counter. A successful counter that lands grants a bean, and a heavy input
 * during the move can then chain into 斩棍式 by spending that bean.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerState_破棍式 : Player_StateBase
{
    public PlayerState_破棍式()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.破棍式);
    }
    public override void OnEnter()
    {
        _Mono组件._C_攻击判断._击退力度 = 14;
        _Rb2D.velocity = Vector2.zero;
        F_玩家转向(MyInputManager.Horizontal);
        // An impulse of -50 times the facing sign, so the player is pushed opposite to the way it
        // faces.
        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * -50, 0), ForceMode2D.Impulse);
        _Data._可以识破 = true;
        // Reset on entry because the hit callback reads it to decide whether to grant a bean.
        _Data._成功识破 = false;
        _Data._重攻击衔接切手技 = false;
        _Ani.Play("破棍式");
        _Timer = _Data._Dict_AniName_time["破棍式"];
        _NextState = Player_StateName_Type.正常移动;
        _打中人 = false;

        _Mono组件._C_攻击判断._击退力度 = 6;
        F_创建攻击命中回调();
    }
    public override void F_攻击命中回调()
    {
        // A hit sets _打中人. With 成功识破 also true it adds one bean, so the 斩棍式 follow-up can be paid
        // for.
        base.F_攻击命中回调();
        _打中人 = true;
        if (_Data._成功识破)
        {
            _Data._Curr豆子++;
        }
    }

    public override void OnExit()
    {
        _Data._可以识破 = false;
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
        _Data._成功识破 = false;
    }
    bool _打中人;
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            // Chains only if a hit landed, heavy was pressed and a bean is left. For example, a
            // successful counter from 0 beans gives 1, which is spent here and leaves 0.
            if (_打中人 && _NextState == Player_StateName_Type.斩棍式 && _Data._Curr豆子 >= 1)
            {
                ChangeToState(Player_StateName_Type.斩棍式);
                _Data._Curr豆子--;
            }
            else
            {
                ChangeState(Player_StateName_Type.正常移动);
            }
        }
    }

    public override void F_重攻击Down()
    {
        _NextState = Player_StateName_Type.斩棍式;
    }
}
