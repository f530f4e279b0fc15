using UnityEngine;

/// <summary>
/// 敌人狼弓手通用状态
/// </summary>
public abstract class EnemyState_狼弓手 : EnemyState_Base<EnemyAI_狼弓手, EnemyState_狼弓手, Enemy_StateData_狼弓手>
{ }
