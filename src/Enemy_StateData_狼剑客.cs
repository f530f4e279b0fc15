/*
 * Binds Enemy_StateData_Base to the 狼剑客 types and only forwards mono to the base constructor.
 */
using UnityEngine;

/// <summary>
/// 狼剑客的AI数据类
/// </summary>
public class Enemy_StateData_狼剑客 : Enemy_StateData_Base<EnemyAI_狼剑客, EnemyState_狼剑客, Enemy_StateData_狼剑客>
{
    public Enemy_StateData_狼剑客(EnemyAI_狼剑客 mono) : base(mono) { }
}
