/*
 * An attack state that stops the enemy and, after 0.51 s during which _Is被定 is false, lunges with
 * a 50 impulse toward the side the target was on at entry, then faces that way. OnUpdate switches
 * to 追击 once the 攻击 time from _Dict_Anis_name_time runs out.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 狼剑客攻击状态
/// </summary>
public class EnemyState_狼剑客_攻击 : EnemyState_狼剑客
{
    Coroutine _Cor_动作中向前力;    
    bool is朝向右边;
    public override void OnEnter()
    {
        //配置信息
        Vector2 _curr_POs = _Mono.transform.position;
        Vector2 _tar_Pos = _Data._Pos_追击目标位置;
        is朝向右边 = _tar_Pos.x > _curr_POs.x;
        // Stops an earlier run so that re-entering cannot start two lunges.
        if (_Cor_动作中向前力 != null) _Mono.StopCoroutine(_Cor_动作中向前力);
        _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力());
        _Ani.Play("攻击");

        _Timer = _Data._Dict_Anis_name_time["攻击"];
    }
    public override void OnExit()
    {
        // Stopping here drops a lunge that has not fired yet when the state ends early.
        if(_Cor_动作中向前力!=null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
    }




    IEnumerator Cor_动作中向前力()
    {
        _Rb2D.velocity = Vector2.zero;
        float _time = 0f;
        while (_time < 0.51f)
        {
            if (!_Mono._Is被定)
            {
                _time += Time.deltaTime;
            }
            yield return null;
        }
        _Rb2D.AddForce(new Vector2(((is朝向右边 ? 1 : -1) * 50), 0), ForceMode2D.Impulse);
        //翻转
        _Mono.transform.localScale = new Vector3(is朝向右边 ? 1 : -1, 1, 1);
       
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;

        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.追击);
        }
    }
}
