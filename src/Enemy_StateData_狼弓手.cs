/*
 * Binds Enemy_StateData_Base to the 狼弓手 types and only forwards mono to the base constructor.
 */
using UnityEngine;

/// <summary>
/// 狼弓手的AI数据类
/// </summary>
public class Enemy_StateData_狼弓手 : Enemy_StateData_Base<EnemyAI_狼弓手, EnemyState_狼弓手, Enemy_StateData_狼弓手>
{

    public Enemy_StateData_狼弓手(EnemyAI_狼弓手 mono) : base(mono)
    {  }

}
