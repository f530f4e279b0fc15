/*
 * Defines the states that drive 沙国王, all sharing a typed handle to the AI so they can read and
 * write its pillar and ground flags. Standing is the hub. When its timer runs out on the ground,
 * it climbs to a random unbroken pillar whenever one is free. Otherwise it attacks if a target is
 * in view, and sometimes hops pillars. Climbing hides the model upward, teleports to the pillar's
 * standing point, lowers the model and returns to standing. The hit state doubles as the stun
 * after a fall, attack throws one or two stones, and death stops listening for 沙二郎's death.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using BELTELIO;

public class EnemyState_沙国王 : EnemyState_Boss
{
    protected EnemyAI_沙国王 _mMono_沙国王;

    public override EnemyState_Boss Init(Enemy_StateData_Boss data)
    {
        // An explicit cast, so it throws if the data's AI is not an EnemyAI_沙国王.
        _mMono_沙国王 = (EnemyAI_沙国王)data._Mono;
        return base.Init(data);
    }
}
public class EnemyState_沙国王_上柱子 : EnemyState_沙国王
{
    Coroutine _Cor_攻击控制;
    Tween tweenY;

    public override void OnEnter()
    {
        // Own collider is off for the whole climb so the boss cannot be hit mid-teleport; this
        // state leaves it off; EnemyAI_沙国王 switches it back on when the boss is on the ground again.
        _Mono组件._Co2D_自身碰撞器.enabled = false;
        _Ani.Play("移动");
        _Cor_攻击控制 = _Mono组件.StartCoroutine(Cor_上柱子());
    }
    public override void OnExit()
    {
        if (_Cor_攻击控制 != null)
        {
            _Mono组件.StopCoroutine(_Cor_攻击控制);
            _Cor_攻击控制 = null;
        }
        if(tweenY != null) tweenY.Kill();
    }

    IEnumerator Cor_上柱子()
    {
        Transform tsf = _Mono组件._SR_Model.transform;
        // The model rises 10 local units in 0.5 s. Each wait is 0.51 s so the tween finishes
        // before the next step.
        tweenY = tsf.DOLocalMoveY(10, .5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.51f);
        tweenY = tsf.DOLocalMoveY(0, .5f).SetEase(Ease.Linear);
        // The body teleports while the model drops back, so the boss seems to land on the pillar.
        // _当前柱子 is set by the standing state before this state is entered.
        _Data._Mono.transform.position = _mMono_沙国王._当前柱子.F_得到站立的位置();
        yield return new WaitForSeconds(.51f);
        tweenY = null;
        ChangeState(EnemyStateName_Type.站立);
    }
}
public class EnemyState_沙国王_受击 : EnemyState_沙国王
{
    public override void OnEnter()
    {
        if (_mMono_沙国王._在地面)
        {
            _Ani.Play("受击");
            // Turns toward the attacker: an attacker to the right gives scale x = 1.
            _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1, 1);
            _Timer = 1.5f;
        }
        else
        {
            _Ani.Play("眩晕");
            _Timer = 4.5f;
            // The flag is raised only after a fall, so the next standing state plays the ground
            // animation and may climb again.
            _mMono_沙国王._在地面 = true;
        }
    }
    public override void OnExit(){}
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}
public class EnemyState_沙国王_攻击 : EnemyState_沙国王
{
    Coroutine _Cor_攻击控制;

    public override void OnEnter()
    {
        _Ani.Play("攻击");
        _Rb2D.velocity = Vector2.zero;
        // _Timer runs even while frozen, so a long freeze can end the state before a throw. OnExit
        // then stops the coroutine.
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
        _Mono.transform.localScale = new Vector3(_Data._Pos_追击目标位置.x > _Mono.transform.position.x ? 1 : -1, 1, 1);
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
    IEnumerator Cor_攻击控制()
    {
        // Half the time it throws two stones, 0.6 s and then 0.12 s later. Otherwise it throws one
        // stone after 0.7 s. These delays only advance while not _Is被定.
        if (Random.value < 0.5f)
        {
            float time = 0;
            // 准备阶段
            while (time < 0.6f)
            {
                if (!_Mono._Is被定) time += Time.deltaTime;
                yield return null;
            }
            F_发射弓箭();
            // 冷却阶段
            time = 0;
            while (time < 0.12f)
            {
                if (!_Mono._Is被定) time += Time.deltaTime;
                yield return null;
            }
            F_发射弓箭();
        }
        else
        {
            float time = 0;
            // 准备阶段
            while (time < 0.7f)
            {
                if (!_Mono._Is被定) time += Time.deltaTime;
                yield return null;
            }
            F_发射弓箭();
        }

    }

    void F_发射弓箭()
    {
        AudioManager.Instance.F_Play_SFX_弓狼射箭();
        C_弹道_石头 石头 = Object.Instantiate(_Mono组件._石头Prefab, _Mono.transform.position, Quaternion.identity);
        石头.F_Init((_Data._Pos_追击目标位置 - _Mono.transform.position).normalized, _Mono._Data._Atk, _Data._Mono);
    }
}
public class EnemyState_沙国王_死亡 : EnemyState_沙国王
{
    public override void OnEnter()
    {
        _Data._Is死亡 = true;
        _Data.F_设置UI血量(1, 1, false);
        _Mono组件.F_死亡(_Mono._BeAttack_Pos);
        ((EnemyAI_沙国王)_Mono).F_注销_沙二郎死亡();
    }
    public override void OnExit() { }
    public override void OnUpdate(){ }
}
public class EnemyState_沙国王_站立 : EnemyState_沙国王
{
    private float _朝向玩家Timer;
    float _期望 = 5f;
    float _Min站立时间 = 1, _Max站立时间 = 5;
    
    public override EnemyState_Boss Init(Enemy_StateData_Boss data)
    {
        // This result is never stored, so _Min站立时间 and _Max站立时间 still set the idle range. With
        // _攻击欲望 = 60: 0.6 * 5 - 1 = 2, inside the 0.75..3.75 clamp.
        var result = Mathf.Clamp(data._攻击欲望 / 100f * _期望 - 1f, 0.75f, 3.75f);
        return base.Init(data);
    }
    public override void OnEnter()
    {
        if (_mMono_沙国王._在地面)
        {
            _Ani.Play("站立");
        }
        else
        {
            _Ani.Play("趴");
        }
        // A random float from 1 to 5 seconds.
        _Timer = Random.Range(_Min站立时间, _Max站立时间);
        _朝向玩家Timer = .5f;
    }
    public override void OnExit() { }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        _朝向玩家Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            // On the ground, climbing wins whenever a pillar is free. Only when none is left does
            // the boss attack or idle on the ground.
            if (_mMono_沙国王._在地面 && F_爬柱子()) return;
            if (_Data._Is视野范围内_敌对单位)
            {
                // On a pillar, there is a 10% chance to hop to another pillar instead of
                // attacking.
                if (Random.value < 0.1 && F_爬柱子()) return;
                ChangeState(EnemyStateName_Type.攻击);
            }
            else
            {
                ChangeState(EnemyStateName_Type.站立);
            }
        }
        else if (_朝向玩家Timer <= 0 && _Data._Is视野范围内_敌对单位)
        {
            _朝向玩家Timer = .5f;
            _Mono.transform.localScale = new Vector3(_Data._Pos_追击目标位置.x > _Mono.transform.position.x ? 1 : -1, 1, 1);
        }
    }
    private bool F_爬柱子()
    {
        Enemy_不济谷柱子 柱子 = F_判断爬柱子();
        if (柱子 != null)
        {
            // Only the pillar now in use keeps F_柱子碎裂 subscribed, so the old one is unhooked
            // first.
            if (_mMono_沙国王._当前柱子 != null)
                _mMono_沙国王._当前柱子._On_碎裂 -= _mMono_沙国王.F_柱子碎裂;
            _mMono_沙国王._当前柱子 = 柱子;
            // Clearing the flag before the climb means a break during the climb also drops and
            // stuns the boss.
            _mMono_沙国王._在地面 = false;
            _mMono_沙国王._当前柱子._On_碎裂 += _mMono_沙国王.F_柱子碎裂;
            ChangeState(EnemyStateName_Type.追击);
            return true;
        }
        return false;
    }
    private Enemy_不济谷柱子 F_判断爬柱子()
    {
        if (_mMono_沙国王._List_不济谷柱子.Count == 0)
        {
            return null;
        }
        // 过滤掉死亡
        List<Enemy_不济谷柱子> list = new List<Enemy_不济谷柱子>();
        // Walks backward so RemoveAt does not skip entries. Broken pillars are removed from the
        // AI's list for good.
        for (int i = _mMono_沙国王._List_不济谷柱子.Count - 1; i >= 0; i--)
        {
            if (_mMono_沙国王._List_不济谷柱子[i]._Is死亡)
            {
                _mMono_沙国王._List_不济谷柱子.RemoveAt(i);
            }
            else
            {
                list.Add(_mMono_沙国王._List_不济谷柱子[i]);
            }
        }
        // Excludes the current pillar, so a hop always changes pillar. If only that pillar
        // remains, the result is null.
        if (_mMono_沙国王._当前柱子 != null) list.Remove(_mMono_沙国王._当前柱子);
        if (list.Count == 0)
        {
            return null;
        }
        // The integer Range excludes its upper bound, so every index in the list can be picked.
        return list[Random.Range(0, list.Count)];
    }
}
