/// <summary>
/// Registers the same states as 大呱呱1, with the same shared Boss 站立, 受击 and 死亡 states and the 大呱呱 追击
/// state; only the 攻击 state differs, using the 大呱呱2 version.
/// </summary>
public class EnemyAI_大呱呱2 : EnemyAI_Boss
{
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_大呱呱_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_大呱呱2_攻击().Init(_Data));
    }
}
