/*
 * Registers the six states of another enemy type on its state machine, with a guard so that Init
 * runs once, and defines that type's state base and its hit-stagger state.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// 狼剑客
/// </summary>
public class EnemyAI_狼剑客 : EnemyAI_Base<EnemyAI_狼剑客, EnemyState_狼剑客, Enemy_StateData_狼剑客>
{
    protected bool _已经进入初始化;
    public override void Init()
    {
        // A repeated call only logs a message, so states are never added twice.
        if (_已经进入初始化)
        {
            Debug.Log($"{name}>>已经初始化！");
            return;
        }
        _已经进入初始化 = true;
        Enemy_StateData_狼剑客 _Data = this._Data;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_狼剑客_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));

    }

}
/// <summary>
/// 狼剑客-状态基类
/// </summary>
public abstract class EnemyState_狼剑客 : EnemyState_Base<EnemyAI_狼剑客, EnemyState_狼剑客, Enemy_StateData_狼剑客>
{

}
#region _狼剑客_受击
/// <summary>
/// 狼剑客-受击状态
/// </summary>
public class EnemyState_狼剑客_受击 : EnemyState_狼剑客
{
    public override void OnEnter()
    {
        _Ani.Play("受击");
        // Knockback runs along x away from the hit position at speed _BeAttack_击退力度 while the
        // sprite turns toward the attacker. After 0.3 seconds the state returns to standing.
        _Rb2D.velocity = (_Mono.transform.position.x > _Mono._BeAttack_Pos.x ? 1 : -1) * new Vector2(1, 0)
           * _Mono._BeAttack_击退力度;
        _Mono.transform.localScale = new Vector3((_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1), 1, 1);
        _Timer = 0.3f;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}
#endregion
