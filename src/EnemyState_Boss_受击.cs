/*
 * Hit-stun state: plays the hurt animation, turns to face the attacker's side and returns to
 * standing after 1.5 seconds of updates.
 */
using UnityEngine;

public class EnemyState_Boss_受击 : EnemyState_Boss
{
    public override void OnEnter()
    {
        _Ani.Play("受击");
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1f, 1f);
        _Timer = 1.5f;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}
