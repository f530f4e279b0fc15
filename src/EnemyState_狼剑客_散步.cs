/*
 * A wander state that walks at speed 1 toward a random point. The point comes from _C_活动范围 when it
 * is set, or else from near _Data._StartPos. The state returns to 站立 on arrival, or switches to 追击
 * once a chase starts.
 */
using UnityEngine;

public class EnemyState_狼剑客_散步 : EnemyState_狼剑客
{
    Vector2 _targetPos;
    Vector2 _StartPos;
    float _Speed = 1;
    Vector2 _DirSpeed;

    public override void OnEnter()
    {
        _Ani.Play("移动");
        _StartPos = _Mono.transform.position;
        if (_Mono组件._C_活动范围 != null)
        {
            _targetPos = _Mono组件._C_活动范围.F_得到范围内随机点();
        }
        else
        {
            // The fallback point lies in an ellipse within 4 units on x and 1 unit on y of
            // _Data._StartPos.
            Vector2 offset = Random.insideUnitCircle * 4f;
            offset.y /= 4f;
            _targetPos = _Data._StartPos + offset;
        }


        _Mono.transform.localScale = new Vector3((_targetPos.x > _StartPos.x ? 1 : -1), 1, 1);

        // The distance serves as a timer: OnUpdate subtracts deltaTime times _Speed, so a 3-unit
        // walk at speed 1 lasts 3 s.
        _Timer = Vector2.Distance(_targetPos, _StartPos);
        _DirSpeed = (_targetPos - _StartPos).normalized * _Speed;

        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
    }
    public override void OnExit()
    {

    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime * _Speed;


        _Rb2D.velocity = _DirSpeed;

        if (_Data._Is追击中) ChangeState(EnemyStateName_Type.追击);
        if (_Timer < 0)
        {
            ChangeState(EnemyStateName_Type.站立);
        }
    }
}
