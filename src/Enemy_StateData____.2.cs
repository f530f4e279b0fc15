using BELTELIO;
using UnityEngine;
using UnityEngine.Experimental.Rendering;

public class Enemy_StateData_狼剑客 : Enemy_StateData_Base<EnemyAI_狼剑客, EnemyState_狼剑客, Enemy_StateData_狼剑客>
{
    /// <summary>
    /// Everything is set up by the base constructor.
    /// </summary>
    public Enemy_StateData_狼剑客(EnemyAI_狼剑客 mono) : base(mono)
    {


    }
}
