/*
 * Wanders the ghost between two points 6 units either side of its spawn position while no hostile
 * is in view.
 */
using UnityEngine;
using static EnemyState_Boss;

public class EnemyState_幽魂_散步 : EnemyState_Boss
{
    private float _Speed = 1f;
    private Vector2 _StartPos;
    private Vector2 _targetPos;
    public float _Distance;
    public override void OnEnter()
    {
        _Ani.Play("移动");
        _StartPos = _Mono.transform.position;
        // The ghost heads for the far side. If it stands left of the spawn point it walks to spawn
        // plus 6; otherwise it walks to spawn minus 6.
        if (_StartPos.x < _Data._StartPos.x)
        {
            _targetPos = _Data._StartPos + new Vector2(6, 0);
        }
        else
        {
            _targetPos = _Data._StartPos + new Vector2(-6, 0);
        }
        _Mono.transform.localScale = new Vector3(_targetPos.x > _StartPos.x ? 1 : -1, 1, 1);
        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
        _Distance = Vector2.Distance(_StartPos, _targetPos);
        _Timer = 0;
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        if (_Data._Is视野范围内_敌对单位)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return;
        }

        // _Timer counts distance covered at _Speed units per second. Starting 2 units left of
        // spawn, the 8-unit walk takes 8 seconds, then the ghost stands.
        _Timer += Time.deltaTime * _Speed;
        Vector2 movePos;
        if (_Timer <= _Distance)
        {
            movePos = Vector2.Lerp(_StartPos, _targetPos, _Timer / _Distance);
        }
        else
        {
            movePos = _targetPos;
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }

        _Rb2D.MovePosition(movePos);
    }
}
