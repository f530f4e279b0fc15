/*
 * Base state for enemy state machines: it gives shortcuts from the state's data to the AI, its
 * component holder, rigidbody and animator. Its ChangeState goes through the AI, so the AI's dead
 * and phased guards still apply.
 */
using BELTELIO;
using UnityEngine;

public class EnemyState_Base<TAI, TState, TStateData> : BELTELIO_State<TState, TStateData>
    where TAI : EnemyAI_Base<TAI, TState, TStateData>
    where TState : EnemyState_Base<TAI, TState, TStateData>
    where TStateData : Enemy_StateData_Base<TAI, TState, TStateData>
{
    protected float _Timer;
    //后续简写访问三连
    public TAI _Mono
    {
        get
        {
            return _Data._Mono;
        }
    }
    public EnemyMono组件 _Mono组件
    {
        get
        {
            return _Data._Mono组件;
        }
    }

    public Rigidbody2D _Rb2D
    {
        get
        {
            return _Data._Mono组件._Rb2D;
        }
    }
    public Animator _Ani
    {
        get
        {
            return _Data._Mono组件._Ani;
        }
    }
    public void ChangeState(EnemyStateName_Type stateName)
    {
        _Mono.ChangeState(stateName);
    }
}
