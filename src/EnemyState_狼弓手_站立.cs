/*
 * An archer idle state that waits 0.2 s and then checks for a target in view. With a target in
 * view it faces it and, once the attack cooldown has reached 0, draws a new cooldown and switches
 * to 攻击. Without a target it requests 站立 again.
 */
using UnityEngine;

/// <summary>
/// 狼弓手站立状态
/// </summary>
public class EnemyState_狼弓手_站立 : EnemyState_狼弓手
{
    public override EnemyState_狼弓手 Init(Enemy_StateData_狼弓手 data)
    {
        _攻击间隔 = 0;
        // Higher 攻击欲望 gives shorter cooldowns: 50 yields _生成 2.5 and a range of 1.7 to 2.9 s,
        // while 100 yields 0.2 to 0.4 s.
        float _生成 = ((100 - data._攻击欲望) / 100f) * 5;
        _Min攻击间隔 = 0.2f + _生成 * 0.6f;
        _Max攻击间隔 = _Min攻击间隔 + 0.2f + _生成 * 0.4f;
        return base.Init(data);
    }

    float _Min攻击间隔 = 0.5f;
    float _Max攻击间隔 = 3.5f;
    float _攻击间隔;
    public override void OnEnter()
    {
        _Ani.Play("站立");

        _Timer = 0.2f;
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;

        if (_攻击间隔 > 0)
        {
            _攻击间隔 -= Time.deltaTime;
        }

        if (_Timer <= 0)
        {
            if (_Data._Is视野范围内_敌对单位)
            {


                //翻转
                _Mono.transform.localScale = new Vector3((_Data._Pos_追击目标位置.x > _Mono.transform.position.x ? 1 : -1), 1, 1);

                //攻击间隔
                if (_攻击间隔 <= 0)
                {
                    _攻击间隔 = Random.Range(_Min攻击间隔, _Max攻击间隔);
                    ChangeState(EnemyStateName_Type.攻击);
                }
            }
            else
            {
                ChangeState(EnemyStateName_Type.站立);
            }

        }
    }
}
