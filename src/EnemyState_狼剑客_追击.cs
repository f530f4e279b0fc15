/*
 * A chase state that runs toward a point beside the target and, when its timer ends, attacks or
 * picks a new point. It drops to 站立 if no chase is active.
 */
using UnityEngine;

/// <summary>
/// 狼剑客追击状态
/// </summary>
public class EnemyState_狼剑客_追击 : EnemyState_狼剑客
{
    Vector2 _targetPos;
    Vector2 _StartPos;
    float _Speed = 2;
    Vector2 _DirSpeed;
    public override void OnEnter()
    {
        

        if (!_Data._Is追击中)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return;
        }


        _Ani.Play("移动");
        _StartPos = _Mono.transform.position;
        Vector2 tar = _Data._Pos_追击目标位置;

        // Places the point 1 to 3 units from the target on this enemy's side: self at x 0 and the
        // target at x 5 give an x between 2 and 4.
        var offsetX = (tar.x < _StartPos.x ? 1 : -1) * Random.Range(1f,3f);

        _targetPos = tar + new Vector2(offsetX, Random.Range(-0.5f,0.5f));


        _Mono.transform.localScale = new Vector3((tar.x > _StartPos.x ? 1 : -1), 1, 1);
        var _dir = (_targetPos - _StartPos).normalized;
        _DirSpeed = _dir * _Speed;

        _Mono组件._Tsf_移动目标.transform.position = _targetPos;


        //检测墙壁


        if (Physics2D.Raycast(_StartPos, _dir, Vector2.Distance(_targetPos, _StartPos), 2048))
        {
            _Mono._连续移动撞墙次数++;
        }
        else
        {
            _Mono._连续移动撞墙次数 = 0;
        }



        if (_Data._Is视野范围内_敌对单位)
        {
            // OnUpdate subtracts deltaTime times 2, so these timers last 0.25–0.4 s with a target
            // in view and 1–1.25 s otherwise.
            _Timer = Random.Range(0.5f, 0.8f);
        }
        else
        {
            _Timer = Random.Range(2f, 2.5f);
        }

    }
    public override void OnExit()
    {

    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime * _Speed;

        _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _DirSpeed, Time.deltaTime * 10.9f);

        if (_Timer < 0)
        {

            // With a target in view there is a 55% chance to attack. Otherwise 追击 is requested
            // again.
            if (_Data._Is视野范围内_敌对单位 && Random.value < 0.55f)
            {
                _Mono.ChangeState(EnemyStateName_Type.攻击);
            }
            else
            {
                _Mono.ChangeState(EnemyStateName_Type.追击);

            }
        }
    }
}
