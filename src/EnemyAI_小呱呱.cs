/*
 * Runs one enemy type through a state machine of six states: standing, wandering, chasing,
 * attacking, being hit and dying. Init registers one state object per enum key on the inherited
 * _FSM, and each is bound to the shared Enemy_StateData_小呱呱. The states then hand control to each
 * other through ChangeState. Standing is the hub that the timed states return to. From there the
 * enemy either hops toward a random point or, when the data reports a chase, hops toward its
 * target, which can lead to an attack. Movement uses impulses and velocities on the shared
 * Rigidbody2D, and the sign of localScale.x sets which way the sprite faces.
 */
using BELTELIO;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 小呱呱
/// </summary>
public class EnemyAI_小呱呱 : EnemyAI_Base<EnemyAI_小呱呱, EnemyState_小呱呱, Enemy_StateData_小呱呱>
{
    /// <summary>
    /// Guards Init so that a second call logs and returns instead of registering the six states
    /// again.
    /// </summary>
    bool _已经进入初始化;
    public override void Init()
    {
        if(_已经进入初始化)
        {
            Debug.Log($"{name}>>已经初始化！");
            return;
        }
        _已经进入初始化 = true;
        Enemy_StateData_小呱呱 _Data = this._Data;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_小呱呱_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_小呱呱_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_小呱呱_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_小呱呱_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_小呱呱_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_小呱呱_死亡().Init(_Data));

    }
    public void F_Ani_Play_AudioC_小呱呱攻击()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_小呱呱攻击();
    }
    public void F_Ani_Play_AudioC_小呱呱死亡()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_小呱呱死亡();
    }

   
}

/// <summary>
/// 小呱呱-状态基类
/// </summary>
public abstract class EnemyState_小呱呱 : EnemyState_Base<EnemyAI_小呱呱, EnemyState_小呱呱, Enemy_StateData_小呱呱>
{

}
#region _小呱呱_受击
/// <summary>
/// 小呱呱-受击状态
/// </summary>
public class EnemyState_小呱呱_受击 : EnemyState_小呱呱
{
    public override void OnEnter()
    {
        _Ani.Play("受击");
        // Knockback runs along x away from the hit position at speed _BeAttack_击退力度; for example,
        // an enemy at x=2 hit from x=5 gets velocity (-k, 0). The scale flip then turns it to face
        // the attacker.
        _Rb2D.velocity = (_Mono.transform.position.x > _Mono._BeAttack_Pos.x ? 1 : -1) * new Vector2(1, 0)
           * _Mono._BeAttack_击退力度;
        _Mono.transform.localScale = new Vector3((_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1), 1, 1);
        // Stagger lasts 0.3 seconds of Time.deltaTime before the enemy returns to standing.
        _Timer = 0.3f;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}
#endregion
#region _小呱呱_攻击
/// <summary>
/// 小呱呱-攻击状态
/// </summary>
public class EnemyState_小呱呱_攻击 : EnemyState_小呱呱
{
    /// <summary>
    /// Handle to the lunge coroutine, kept so that OnEnter and OnExit can stop a run that is still
    /// in progress.
    /// </summary>
    Coroutine _Cor_动作中向前力;
    bool is朝向右边;
    public override void OnEnter()
    {
        // Resets the hitbox damage to base attack, because the death state raises it to five times
        // _Atk.
        _Mono组件._C_攻击判断._伤害 = _Data._Atk;
        var pos1 = (Vector2)_Mono.transform.position;
        var pos2 = (Vector2)_Data._Pos_追击目标位置;
        // Direction is fixed at entry from the chase target, and the lunge uses it even if the
        // target moves later.
        is朝向右边 = pos2.x > pos1.x;
        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
        }
        _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力());

        _Ani.Play("攻击");
        // State length equals the length of the "攻击" clip collected at data setup; the dictionary
        // indexer throws KeyNotFoundException if the controller has no clip by that name.
        _Timer = _Data._Dict_Anis_name_time["攻击"];
    }

    /// <summary>
    /// Stops the body, then waits 0.22 seconds counted only on frames where _Is被定 is false, so a
    /// frozen enemy delays its lunge. It then applies an impulse of 40 in the stored direction and
    /// turns to face that way.
    /// </summary>
    private IEnumerator Cor_动作中向前力()
    {
        _Rb2D.velocity = Vector2.zero;
        float time = 0;
        while (time < 0.22f)
        {
            if (_Mono._Is被定 == false)
            {
                time += Time.deltaTime;
            }
            yield return null;
        }
        _Rb2D.AddForce(new Vector2((is朝向右边 ? 1 : -1) * 40, 0), ForceMode2D.Impulse);
        _Mono.transform.localScale = new Vector3((is朝向右边 ? 1 : -1), 1, 1);
    }

    public override void OnExit()
    {
        // Stopping the coroutine here keeps a lunge from firing after another state has taken over
        // within the first 0.22 seconds.
        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}
#endregion    
#region _小呱呱_散步
/// <summary>
/// 小呱呱-散步状态    
/// </summary>
public class EnemyState_小呱呱_散步 : EnemyState_小呱呱
{
    Vector2 _targetPos;
    Vector2 _StartPos;
    Vector2 _DirSpeed;

    public override void OnEnter()
    {
        _Ani.Play("跳跃");
        _StartPos = _Mono.transform.position;
        // Takes the target from the range component when one is set, and otherwise picks a random
        // point around the spawn position _Data._StartPos.
        if (_Mono组件._C_活动范围 != null)
        {
            _targetPos = _Mono组件._C_活动范围.F_得到范围内随机点();
        }
        else
        {
            // Dividing y by 4 turns the scaled unit circle into an ellipse of radius 4 across and
            // 1 down; a sample of (0.5, 0.5) becomes (2, 2), then (2, 0.5).
            var v = UnityEngine.Random.insideUnitCircle * 4;
            v.y /= 4;
            _targetPos = _Data._StartPos + v;
        }

        _Mono.transform.localScale = new Vector3((_targetPos.x > _StartPos.x ? 1 : -1), 1, 1);
        _Timer = 0.3f;
        // The hop is a single impulse of 30 along the unit direction, so its length does not
        // depend on the distance to _targetPos. After 0.3 seconds the state returns to standing
        // whether or not the point was reached.
        _DirSpeed = (_targetPos - _StartPos).normalized;
        _Rb2D.AddForce(30 * _DirSpeed, ForceMode2D.Impulse);
        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer < 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}
#endregion
#region _小呱呱_死亡       
/// <summary>
/// 小呱呱-死亡状态  
/// </summary>
public class EnemyState_小呱呱_死亡 : EnemyState_小呱呱
{
    public override void OnEnter()
    {
        // The death flag and the hidden HP bar take effect at once, while the rest of the sequence
        // runs in a coroutine on the enemy object.
        _Data._Is死亡 = true;
        _Data.F_设置UI血量(1, 1, false);
        _Mono.StartCoroutine(Cor_死亡());
        // Hitbox damage becomes five times _Atk while dying; the attack state sets it back to _Atk
        // on entry.
        _Mono组件._C_攻击判断._伤害 = _Data._Atk * 5;
    }
    IEnumerator Cor_死亡()
    {
        _Ani.Play("受击");
        // Knockback here is a fixed speed of 3 away from the hit position. If both x values are
        // equal, the normalized vector is zero and the body does not move.
        _Rb2D.velocity = 3 * (new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0)).normalized;
        _Mono.transform.localScale = new Vector3((_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1), 1, 1);
        yield return new WaitForSeconds(0.5f);
        _Mono组件._Co2D_自身碰撞器.enabled = false;
        _Mono组件._Rb2D.velocity = Vector2.zero;
        _Mono组件._Ani.Play("死亡");
        var waitForSeconds = new WaitForSeconds(0.1f);
        // Five off/on blinks of 0.1 seconds each add one second after the 0.5 second knockback,
        // and then the object is deactivated.
        for (int i = 0; i < 5; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);
            yield return waitForSeconds;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return waitForSeconds;
        }
        _Mono.gameObject.SetActive(false);
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
    }
}
#endregion
#region _小呱呱_站立
/// <summary>
/// 小呱呱-站立状态       
/// </summary>
public class EnemyState_小呱呱_站立 : EnemyState_小呱呱
{
    float _MaxTimer;
    float _MaxTimer2;
    public override void OnEnter()
    {
        _Ani.Play("站立");
        _Rb2D.velocity = Vector2.zero;
        // The wander delay is 0.3 to 2.8 seconds, and the chase check can fire after 0.25 to 0.45
        // seconds.
        _MaxTimer = 0.3f + UnityEngine.Random.value * 2.5f;
        _MaxTimer2 = UnityEngine.Random.Range(0.25f, 0.45f);
        _Timer = 0;
    }

    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        _Timer += Time.deltaTime;
        // A chase can begin after 0.25 to 0.45s and then takes priority over wandering.
        if (_Data._Is追击中 && _Timer >= _MaxTimer2)//AI陷阱，检测到玩家就直接过去攻击
        {
            ChangeState(EnemyStateName_Type.追击);
        }
        else if (_Timer >= _MaxTimer)
        {
            ChangeState(EnemyStateName_Type.散步);
        }
    }
}
#endregion
#region _小呱呱_追击
/// <summary>
/// 小呱呱-追击状态      
/// </summary>
public class EnemyState_小呱呱_追击 : EnemyState_小呱呱
{
    Vector2 _targetPos;
    Vector2 _StartPos;
    Vector2 _DirSpeed;
    public override void OnEnter()
    {
        // Entering without an active chase sends the enemy straight back to standing.
        if(_Data._Is追击中 == false)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return;
        }
        _Ani.Play("站立");
        _Ani.Play("跳跃");
        _StartPos = _Mono.transform.position;
        Vector2 pos= _Data._Pos_追击目标位置;
        // The hop lands 1 to 3 units short of the target on the enemy's own side, with up to 0.5
        // units of vertical jitter; an enemy at x=5 chasing a target at x=0 aims at an x between 1
        // and 3.
        _targetPos = pos + new Vector2((pos.x < _StartPos.x ? 1 : -1) * UnityEngine.Random.Range(1f, 3f), UnityEngine.Random.Range(-0.5f, 0.5f));

        _Mono.transform.localScale = new Vector3((pos.x > _StartPos.x ? 1 : -1), 1, 1);
        var normalized = (_targetPos - _StartPos).normalized;
        _DirSpeed = normalized;
        _Timer = 0.35f;
        _Rb2D.AddForce(40 * _DirSpeed, ForceMode2D.Impulse);

        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
        // A raycast on layer 11 along the full hop path counts consecutive blocked hops in
        // _连续移动撞墙次数, and any clear hop resets the count to 0.
        if (Physics2D.Raycast(_StartPos, normalized, Vector2.Distance(_targetPos, _StartPos), 1 << 11))
        {
            _Mono._连续移动撞墙次数++;
        }
        else
        {
            _Mono._连续移动撞墙次数 = 0;
        }

    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer < 0)
        {
            // After 0.35 seconds, the enemy attacks with 45% probability if any hostile unit or
            // the player is in view; otherwise it stands.
            if (_Data._Is视野范围内_敌对单位 && UnityEngine.Random.value < 0.45f)
            {
                _Mono.ChangeState(EnemyStateName_Type.攻击);
            }
            else
            {
                _Mono.ChangeState(EnemyStateName_Type.站立);
            }
        }
    }
}
#endregion
