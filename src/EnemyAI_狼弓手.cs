/*
 * An archer AI that registers four states with its state machine. _已经进入初始化 makes a repeated Init
 * call log a message and return instead of adding the states again.
 */
using UnityEngine;

/// <summary>
/// 狼弓手的AI
/// </summary>
public class EnemyAI_狼弓手 : EnemyAI_Base<EnemyAI_狼弓手, EnemyState_狼弓手, Enemy_StateData_狼弓手>
{
    protected bool _已经进入初始化;
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        // Reads _Data so that its getter runs before the states receive it.
        _ = _Data;
        _FSM.AddState(EnemyStateName_Type.站立, (new EnemyState_狼弓手_站立()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, (new EnemyState_狼弓手_攻击()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, (new EnemyState_狼弓手_受击()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, (new EnemyState_狼弓手_死亡()).Init(_Data));

    }



}
