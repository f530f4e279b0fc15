/*
 * An archer attack state. Entering stops movement and starts a coroutine that shoots at
 * _Pos_追击目标位置, OnUpdate keeps facing the target, and the state returns to 站立 when the 攻击 time
 * ends. OnExit stops the coroutine, so any shot not yet fired is dropped.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 狼弓手攻击状态
/// </summary>
public class EnemyState_狼弓手_攻击 : EnemyState_狼弓手
{
    bool _Can三连;
    Coroutine _Cor_攻击控制;
    public override void OnEnter()
    {
        _Ani.Play("攻击");
        //停止移动
        _Rb2D.velocity = Vector2.zero;

        _Can三连 = true;

        _Timer = _Data._Dict_Anis_name_time["攻击"];

        _Cor_攻击控制 = _Mono.StartCoroutine(Cor_攻击控制());
    }
    public override void OnExit()
    {
        if (_Cor_攻击控制 != null)
        {
            _Mono.StopCoroutine(_Cor_攻击控制);
            _Cor_攻击控制 = null;
        }
    }


    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;

        //翻转
        _Mono.transform.localScale = new Vector3((_Data._Pos_追击目标位置.x > _Mono.transform.position.x ? 1 : -1), 1, 1);

        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
    private void F_三连CD()
    {
        _Can三连 = true;
    }

    IEnumerator Cor_攻击控制()
    {
        //三连发几率
        if (_Can三连 && Random.value < 0.5f)
        {
            _Can三连 = false;
            _Mono.Invoke("F_三连CD", 6f);
            //第一下
            float _time = 0f;
            while (_time < 0.6f)
            {
                if (!_Mono._Is被定)
                {
                    _time += Time.deltaTime;
                }
                yield return null;
            }
            F_发射弓箭();

            _time = 0f;
            while (_time < 0.12f)
            {
                if (!_Mono._Is被定)
                {
                    _time += Time.deltaTime;
                }
                yield return null;
            }

            F_发射弓箭();


            _time = 0f;
            while (_time < 0.12f)
            {
                if (!_Mono._Is被定)
                {
                    _time += Time.deltaTime;
                }
                yield return null;
            }

            F_发射弓箭();
        } 
        //单发
        else
        {
            float _time = 0f;
            while (_time < 0.7f)
            {
                if (!_Mono._Is被定)
                {
                    _time += Time.deltaTime;
                }
                yield return null;
            }

            F_发射弓箭();
        }


        
    }

    void F_发射弓箭()
    {
        AudioManager.Instance.F_Play_SFX_弓狼射箭();


        // Spawns the arrow at this enemy's position, aimed at the target, with _Atk damage. The
        // two-argument F_Init leaves the arrow's _阵营 at the prefab value.
        C_弹道_弓箭 箭 = GameObject.Instantiate(_Mono组件._弓箭Prefab, _Mono.transform.position, Quaternion.identity);
        箭.F_Init((_Data._Pos_追击目标位置 - _Mono.transform.position).normalized, _Mono._Data._Atk);
    }
}
