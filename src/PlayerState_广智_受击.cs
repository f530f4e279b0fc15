/*
 * Hit-reaction state: pushes 广智 away from the attacker, turns to face them, and returns to 正常移动
 * after 0.3 seconds.
 */
using DG.Tweening;
using UnityEngine;
using BELTELIO;

public class PlayerState_广智_受击 : PlayerState_广智_Base
{
    public override void OnEnter()
    {
        _Mono组件_广智._Ani.Play("受击");
        // Only the x gap is kept, so normalized gives ±1. Example: player at x 5 and attacker at x
        // 3 give (1,0) times the knockback force.
        _PlayerState_广智._Rb2D.velocity = _PlayerState_广智._Mono._BeAttack_击退力度 * new Vector2(_PlayerState_广智._Mono.transform.position.x - _PlayerState_广智._Mono._BeAttack_Pos.x, 0).normalized;
        _PlayerState_广智.F_玩家转向(_PlayerState_广智._Mono._BeAttack_Pos.x - _PlayerState_广智._Mono.transform.position.x);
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
            F_广智_ChangeState(TypeName_广智.正常移动);

        }
    }
}
