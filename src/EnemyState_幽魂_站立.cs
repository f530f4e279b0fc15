/*
 * Holds the ghost still for a random pause, then moves on to chasing or wandering. The pause is
 * short (0.4 to 0.6 seconds) while chasing and longer (1.5 to 2 seconds) otherwise.
 */
using UnityEngine;
using static EnemyState_Boss;

public class EnemyState_幽魂_站立 : EnemyState_Boss
{
    public override void OnEnter()
    {
        _Ani.Play("站立");
        _Rb2D.velocity = Vector2.zero;
        if (_Data._Is追击中)
        {
            _Timer = Random.Range(0.4f, 0.6f);
        }
        else
        {
            _Timer = Random.Range(1.5f, 2f);
        }
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            if (_Data._Is追击中)
            {
                ChangeState(EnemyStateName_Type.追击);
            }
            else
            {
                ChangeState(EnemyStateName_Type.散步);
            }
        }
    }
}
