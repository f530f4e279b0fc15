/*
 * Moves the ghost in short legs toward a point beside its target. After each leg it decides
 * whether to attack, using counters that persist across entries.
 */
using UnityEngine;
using static EnemyState_Boss;

public class EnemyState_幽魂_追击 : EnemyState_Boss
{
    private Vector2 _targetPos;
    private Vector2 _StartPos;
    public float _Distance;
    private float _Speed = 2f;
    private float _Speed1 = 2.25f;
    private float _Speed2 = 4f;

    private float _累计判定距离;
    private int _累计判定次数;
    public override void OnEnter()
    {
        if (!_Data._Is视野范围内_敌对单位)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return;
        }
        _Ani.Play("移动");
        _StartPos = _Mono.transform.position;
        var _目标位置 = (Vector2)_Data._Pos_追击目标位置;
        // The goal sits 1.5 to 4 units from the target on the ghost's own side, with up to half a
        // unit of vertical jitter.
        _targetPos = _目标位置 + new Vector2((_目标位置.x < _StartPos.x ? 1 : -1) * Random.Range(1.5f, 4), Random.Range(-0.5f, 0.5f));
        _Mono.transform.localScale = new Vector3(_目标位置.x < _StartPos.x ? 1 : -1, 1, 1);
        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
        _Distance = Vector2.Distance(_StartPos, _targetPos);
        if (_Data._Is视野范围内_敌对单位)
        {
            _Timer = Random.Range(1f, 1.5f);
        }
        else
        {
            _Timer = Random.Range(0.75f, 1f);
        }

        if (_Distance < 2f)
        {
            _Speed = _Speed1;
        }
        else
        {
            _Speed = _Speed2;
        }

        _累计判定次数++;
        // Each leg adds one to the count and at most 5 to the distance total.
        _累计判定距离 += Mathf.Clamp(_Distance, 0, 5f);
    }
    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer > 0)
        {
            // Velocity eases toward _Speed along the direction to the goal.
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _Speed * (_targetPos - _Rb2D.position).normalized, Time.deltaTime * 10.9f);
        }
        else
        {
            var result = EnemyStateName_Type.追击;
            if (Random.value < 0.8f)
            {
                // Once the 80% roll passes, four legs always lead to an attack, and two short legs
                // of 2.5 add up to 5 and attack too. The counters reset only when an attack
                // happens.
                if (_累计判定次数 >= 4 || (_累计判定距离 >= 20 && _Distance > 3f) || (_累计判定距离 >= 5 && _Distance < 3f))
                {
                    _累计判定次数 = 0;
                    _累计判定距离 = 0;
                    result = EnemyStateName_Type.攻击;
                }
            }
            _Mono.ChangeState(result);
        }
    }
}
