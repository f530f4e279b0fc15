/*
 * A hit reaction that pushes the enemy along x away from _BeAttack_Pos at _BeAttack_击退力度, turns it
 * toward the hit and returns to 站立 after 0.3 s.
 */
using UnityEngine;

/// <summary>
/// 狼弓手受击状态
/// </summary>
public class EnemyState_狼弓手_受击 : EnemyState_狼弓手
{
    public override void OnEnter()
    {

        _Ani.Play("受击");

        //击退
        _Rb2D.velocity = new Vector2((_Mono.transform.position.x > _Mono._BeAttack_Pos.x ? 1 : -1), 0) * _Mono._BeAttack_击退力度;

        //翻转
        _Mono.transform.localScale = new Vector3((_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1), 1, 1);

        _Timer = 0.3f;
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
