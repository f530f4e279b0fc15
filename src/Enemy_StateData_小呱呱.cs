/*
 * Binds the shared enemy data base to the 小呱呱 types without adding any fields.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.Experimental.Rendering;

public class Enemy_StateData_小呱呱 : Enemy_StateData_Base<EnemyAI_小呱呱, EnemyState_小呱呱, Enemy_StateData_小呱呱>
{
    public Enemy_StateData_小呱呱(EnemyAI_小呱呱 mono) : base(mono)
    {


    }
}
