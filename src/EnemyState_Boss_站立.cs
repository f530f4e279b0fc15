/*
 * Boss idle state: it stops the body and waits a random time whose range shrinks as attack desire
 * rises. It then moves to 追击 while chasing, or re-enters 站立 otherwise.
 */
using UnityEngine;

public class EnemyState_Boss_站立 : EnemyState_Boss
{
    [SerializeField] private float 期望 = 6;
    /// <summary>
    /// Both bounds are overwritten by F_计算攻击欲望 during Init.
    /// </summary>
    private float _Min站立时间 = 0.7575777f;
    private float _Max站立时间 = 1.8114514f;

    public override EnemyState_Boss Init(Enemy_StateData_Boss data)
    {
        base.Init(data);
        F_计算攻击欲望();
        return this;
    }

    public void F_计算攻击欲望()
    {
        float _欲望 = _Data._攻击欲望;
        // With 期望 6 and desire 50, fk = 1.2, giving a wait range of 0.9 to 1.1 s; desire 100 gives
        // fk = 0 and a range of 0.3 to 0.5 s.
        var fk = 期望 * 0.4f * (1 - _欲望 / 100);
        _Min站立时间 = 0.3f + fk / 2;
        _Max站立时间 = 0.5f + fk / 2;
    }

    public override void OnEnter()
    {
        _Ani.Play("站立");
        _Rb2D.velocity = Vector2.zero;
        _Timer = Random.Range(_Min站立时间, _Max站立时间);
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
                ChangeState(EnemyStateName_Type.站立);
            }
        }
    }
}
