/*
 * Sets up the 幽魂 boss: it overrides the death dialogue type and registers six states, using the
 * shared Boss 追击, 受击 and 死亡 states plus 幽魂 versions of 站立, 散步 and 攻击.
 */
using B_GameSettingData_Enum;

public class EnemyAI_幽魂 : EnemyAI_Boss
{
    /// <summary>
    /// The death state's victory callback reads this value to choose which dialogue to trigger on
    /// the first defeat.
    /// </summary>
    public override Enum_对话类型 _对话类型_死亡 => Enum_对话类型.击败幽魂;

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_幽魂_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_幽魂_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_幽魂_攻击().Init(_Data));
    }
}
