/*
 * Marks _Is死亡, hides the bar through F_设置UI血量(1, 1, false) and passes the last hit position to
 * F_死亡.
 */
using UnityEngine;

/// <summary>
/// 狼弓手死亡状态
/// </summary>
public class EnemyState_狼弓手_死亡 : EnemyState_狼弓手
{
    public override void OnEnter()
    {

        _Data._Is死亡 = true;
        _Data.F_设置UI血量(1, 1, false);
        _Mono组件.F_死亡(_Mono._BeAttack_Pos);
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
    }
}
