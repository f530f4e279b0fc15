/*
 * Uses the same setup as the 狼弓手 AI except that the 攻击 state is EnemyState_鼠弩手_攻击. It repeats the
 * init guard because it replaces base.Init instead of calling it.
 */
using UnityEngine;

/// <summary>
/// 鼠弩手的AI
/// </summary>
public class EnemyAI_鼠弩手 : EnemyAI_狼弓手
{

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        _ = _Data;
        _FSM.AddState(EnemyStateName_Type.站立, (new EnemyState_狼弓手_站立()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, (new EnemyState_鼠弩手_攻击()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, (new EnemyState_狼弓手_受击()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, (new EnemyState_狼弓手_死亡()).Init(_Data));

    }
}
