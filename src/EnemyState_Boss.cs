using UnityEngine;

/// <summary>
/// Concrete state type that binds the generic parameters for bosses.
/// </summary>
public partial class EnemyState_Boss : EnemyState_Base<EnemyAI_Boss, EnemyState_Boss, Enemy_StateData_Boss>
{
}
