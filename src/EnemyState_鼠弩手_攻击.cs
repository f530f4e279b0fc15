/*
 * A crossbow attack state that always fires three arrows, at 0.85, 1.05 and 1.25 s, and faces the
 * target each frame. It returns to 站立 when the 攻击 time from _Dict_Anis_name_time ends. OnExit
 * stops the firing coroutine, so if that time is shorter than 1.25 s the later arrows are not
 * fired.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 鼠弩手攻击状态
/// </summary>
public class EnemyState_鼠弩手_攻击 : EnemyState_狼弓手
{
    Coroutine _Cor_攻击控制;
    public override void OnEnter()
    {
        _Ani.Play("攻击");
        //停止移动
        _Rb2D.velocity = Vector2.zero;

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

    IEnumerator Cor_攻击控制()
    {
        //单发三箭
        {
            float _time = 0f;
            while (_time < 0.85f)
            {
                // Frames where _Is被定 is true don't count, so being frozen pushes every later shot
                // back by the frozen time.
                if (!_Mono._Is被定)
                {
                    _time += Time.deltaTime;
                }
                yield return null;
            }
            F_发射弓箭();

            _time = 0f;
            while (_time < 0.2f)
            {
                if (!_Mono._Is被定)
                {
                    _time += Time.deltaTime;
                }
                yield return null;
            }

            F_发射弓箭();


            _time = 0f;
            while (_time < 0.2f)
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


        // Spawned at the shooter's position, aimed at the target, with _Atk damage; the prefab's
        // _阵营 is kept.
        C_弹道_弓箭 箭 = GameObject.Instantiate(_Mono组件._弓箭Prefab, _Mono.transform.position, Quaternion.identity);
        箭.F_Init((_Data._Pos_追击目标位置 - _Mono.transform.position).normalized, _Mono._Data._Atk);
    }
}
