/*
 * Runs the 虎先锋 boss: it fills the state machine with the generic boss stand, hit, death and chase
 * states plus its own attack state, and overrides damage handling. While _Is铜头铁臂 is set, the next
 * hit does no damage and only clears the flag. Other hits lower health, and at zero they grant
 * experience, fire the boss-death action and enter death. Non-lethal hits build stagger that
 * either triggers the hit state or just pushes the boss back.
 */
using UnityEngine;
using BELTELIO;

public class EnemyAI_虎先锋 : EnemyAI_Boss
{
    public bool _Is铜头铁臂;

    public override Enum_对话类型 _对话类型_见面 => Enum_对话类型.虎先锋前置对话;
    public override Enum_对话类型 _对话类型_死亡 => Enum_对话类型.通过第二章对话_临时;


    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_虎先锋_攻击().Init(_Data));
        _Is铜头铁臂 = false;
    }
    public override void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        if (_Data._Is死亡) return;
        if (_Data._Is虚幻) return;

        // Drag is reset to its start value before any other check, so even an absorbed hit does
        // this.
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;

        // One hit is absorbed per activation, because the flag is cleared on the first hit that
        // reaches here.
        if (_Is铜头铁臂)
        {
            _Is铜头铁臂 = false;
            Debug.LogError("你在干什么，虎先锋释放铜头铁臂不饿能攻击他!");
            return;
        }

        _BeAttack_Pos = atk_Pos;
        _BeAttack_击退力度 = atk_击退力度;

        if (_Cor_受击变色 != null) StopCoroutine(_Cor_受击变色);
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());

        _Data._Curr生命 -= atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);
        if (_Data._Curr生命 <= 0)
        {
            GameManager.Instance.F_获得经验(_Data._击杀经验值);
            F_Action_Boss死亡();
            ChangeState(EnemyStateName_Type.死亡);
        }
        else
        {
            _Data._Curr僵直数值 += atk_僵直;
            // The stagger threshold rises after every stun: with max 100 and growth 20, the next
            // stun needs 120.
            if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
            {
                _Data._Curr僵直数值 = 0;
                _Data._Max僵直数值 += _Data._僵直数值增长;
                ChangeState(EnemyStateName_Type.受击);
            }
            else
            {
                // The push is horizontal only, away from the attacker at 0.8 of the force:
                // attacker at x=3 and boss at x=5 gives +1, so the boss moves right.
                _Data._Mono组件._Rb2D.velocity = 0.8f * _BeAttack_击退力度 * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0);
            }
        }
    }

    public void F_Ani_Play_拔刀() { AudioManager.Instance.F_Play_SFX_拔刀(); }
    public void F_Ani_Play_砸地() { AudioManager.Instance.F_Play_SFX_砸地(); }
    public void F_Ani_Play_虎先锋直拳() { AudioManager.Instance.F_Play_SFX_虎先锋直拳(); }
    public void F_Ani_Play_虎先锋近战1() { AudioManager.Instance.F_Play_SFX_虎先锋近战1(); }
    public void F_Ani_Play_虎先锋近战2() { AudioManager.Instance.F_Play_SFX_虎先锋近战2(); }
    public void F_Ani_Play_虎先锋近战3() { AudioManager.Instance.F_Play_SFX_虎先锋近战3(); }
}
