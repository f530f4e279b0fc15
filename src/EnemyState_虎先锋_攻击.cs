/*
 * Drives the tiger boss's attack state. On entry it stops the body, records the drag, clears the
 * guard flag and starts one combo coroutine on the boss's component. Each combo sets the hit box
 * damage to the boss attack times a per-move coefficient from the data asset. It then alternates
 * freeze-aware waits with re-aimed lunges made by setting Rigidbody2D velocity, and ends by
 * switching to 站立. Leaving the state for any reason stops the running combo and restores drag and
 * layer collision, and the guard combo shares _Is铜头铁臂 with EnemyAI_虎先锋, whose BeAttack clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;

/// <summary>
/// Attack state that runs one randomly chosen combo coroutine, which then returns to 站立 itself.
/// </summary>
public class EnemyState_虎先锋_攻击 : EnemyState_Boss
{
    /// <summary>
    /// Typed view of the same boss as _Mono, cast in Init; the cast throws InvalidCastException if
    /// the data's _Mono is another AI type.
    /// </summary>
    private EnemyAI_虎先锋 _Mono_虎先锋;
    private Vector2 _目标位置;         // 攻击目标位置（初始记录）
    private Vector2 _攻击方向;         // 实际发射方向（动态修正）
    /// <summary>
    /// Handle of the running combo, kept so F_攻击 and OnExit can stop it on the boss component that
    /// hosts it.
    /// </summary>
    private Coroutine _Cor_攻击;
    private float _EnterDrag;

    /// <summary>
    /// Field initializer, so MyDataManager.Instance must exist when this state is constructed.
    /// </summary>
    SO_Item_招式系数_虎先锋 _系数Data = MyDataManager.Instance._Data_Enemy._ItemData_招式系数_虎先锋;

    /// <summary>
    /// Shared by every wait loop in every combo; this is sound only while one combo runs at a time,
    /// which F_攻击 enforces by stopping the previous one first.
    /// </summary>
    float _攻击Timer;

    public override EnemyState_Boss Init(Enemy_StateData_Boss data)
    {
         _Mono_虎先锋 = (EnemyAI_虎先锋)data._Mono;
        return base.Init(data);
    }

    public override void OnEnter()
    {
        // Clears leftover chase or knockback motion so the first windup starts from rest.
        _Rb2D.velocity = Vector2.zero;
        // Drag at entry, restored on exit because 突刺拔刀斩 sets it to 0.
        _EnterDrag = _Rb2D.drag;
        // The guard is armed only inside Cor_铜头铁臂, so entry starts with hits doing damage.
        _Mono_虎先锋._Is铜头铁臂 = false;

        F_攻击();
    }

    public override void OnExit()
    {
        // If the state is left mid-guard, clearing the flag here makes later hits deal damage
        // again.
        _Mono_虎先锋._Is铜头铁臂 = false;
        // The coroutine runs on the boss component, not on this state, so without this stop an
        // interrupted combo would keep setting velocity and later force 站立 from whatever state the
        // boss is in.
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        // Undoes the zero drag of an interrupted 突刺拔刀斩; the layer collision below is restored for
        // the same reason.
        _Rb2D.drag = _EnterDrag;

        // 恢复物理交互
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }
    /// <summary>
    /// Empty because all timing lives in the combo coroutines.
    /// </summary>
    public override void OnUpdate(){ }
    void F_攻击()
    {
        if (_Cor_攻击 != null) _Data._Mono组件.StopCoroutine(_Cor_攻击);
        // Recorded once here; each lunge re-reads the target through F_更新攻击方向.
        _目标位置 = _Data._Pos_追击目标位置;
        // Debug switch that forces the ranged volley.
        if (GameManager._测试Boss远程攻击)
        {
            // Returns early so the random pick below is skipped.
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_剑气三连());
            return;
        }

        // Upper bound is exclusive, so there are 8 equally likely combos.
        switch (Random.Range(0, 8))
        {
            case 0: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_农夫三拳()); break;
            case 1: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_拔刀三连()); break;
            case 2: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_拔刀横扫()); break;
            case 3: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_跳砸()); break;
            case 4: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_突刺拔刀斩()); break;
            case 5: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_虎啸()); break;
            // The only case that arms the guard flag.
            case 6: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_铜头铁臂()); break;
            case 7: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_剑气三连()); break;
        }
    }

    /// <summary>
    /// Re-aims at the target's current spot and flips the sprite; called right before each lunge so
    /// every hit tracks.
    /// </summary>
    void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 _位置 = _Mono.transform.position;
        // If the target is exactly on the boss, normalized gives a zero vector, so the lunge has
        // no speed.
        _攻击方向 = (_目标位置 - _位置).normalized;
        // Facing depends only on the sign of x; a zero x counts as facing left.
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    #region 各段攻击协程
    IEnumerator Cor_农夫三拳()
    {
        _Ani.Play("农夫三拳");
        // Example: with _Atk 100 and a coefficient of 1.5 the hit box deals 150; the value stays
        // until the next combo overwrites it.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.农夫三拳._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.农夫三拳._击退力度;
        
        _Rb2D.velocity = Vector2.zero;
        // Total combo length is 0.35 + 0.55 + 0.85 + 0.5 = 2.25s of unfrozen time.
        _攻击Timer = 0;
        // Waits count only unfrozen time; the lunge speeds 25/30/40 grow over the combo.
        while (_攻击Timer < 0.35f)
        {
            // While frozen the timer stops, pausing the combo, but velocity already set is not
            // cleared here.
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        // Velocity is set once per hit; between hits only drag and collisions change it.
        _Rb2D.velocity = _攻击方向 * 25;


        _攻击Timer = 0;
        while (_攻击Timer < 0.55f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 30;


        _攻击Timer = 0;
        while (_攻击Timer < 0.85f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 40;


        _攻击Timer = 0;
        while (_攻击Timer < 0.5f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_剑气三连()
    {
        _Ani.Play("剑气三连");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.剑气三连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.剑气三连._击退力度;

        _Rb2D.velocity = Vector2.zero;
        // One projectile type is chosen per volley and used for all three shots.
        C_弹道 _弹道Prefab = Random.value < .5f ? _Data._Mono组件._C_弹道_血龙卷Prefab : _Data._Mono组件._C_弹道_剑气Prefab;
        _攻击Timer = 0;
        while (_攻击Timer < 0.25f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15;
        // Fired right after re-aiming, so each shot follows the fresh _攻击方向.
        F_发射弓箭(_弹道Prefab);
        
        _攻击Timer = 0;
        while (_攻击Timer < 0.8f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15;
        F_发射弓箭(_弹道Prefab);
        
        _攻击Timer = 0;
        while (_攻击Timer < 0.5f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        // The third step is slightly faster, 18 against 15.
        _Rb2D.velocity = _攻击方向 * 18;
        F_发射弓箭(_弹道Prefab);
        
        _攻击Timer = 0;
        while (_攻击Timer < 0.35f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    void F_发射弓箭(C_弹道 prefab)
    {
        AudioManager.Instance.F_Play_SFX_弓狼射箭();
        // Absolute values let the cap work for either facing and for up or down aim.
        float _x = Mathf.Abs(_攻击方向.x);
        float _y = Mathf.Abs(_攻击方向.y);
        // Caps vertical aim to 0.33 times horizontal. For direction (0.6, 0.8): y becomes 0.198,
        // giving about (0.95, 0.31). A pure vertical aim has x = 0 and gives a zero vector.
        Vector2 _发射方向 = _y < 0.33f * _x ? _攻击方向 : new Vector2(_攻击方向.x, _攻击方向.y / _y * 0.33f * _x).normalized;
        // Spawns at the boss with no rotation; travel direction is given through F_Init.
        C_弹道 _弹道 = Object.Instantiate(prefab, _Mono.transform.position, Quaternion.identity);
        // Projectiles use the damage set for this combo.
        _弹道.F_Init(_发射方向, _Mono组件._C_攻击判断._伤害);
    }

    IEnumerator Cor_拔刀三连()
    {
        _Ani.Play("拔刀三连");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.拔刀三连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.拔刀三连._击退力度;

        _Rb2D.velocity = Vector2.zero;
        _攻击Timer = 0;
        // Total length is 0.35 + 0.63 + 0.9 + 0.7 = 2.58s of unfrozen time.
        while (_攻击Timer < 0.35f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 25;

        _攻击Timer = 0;
        while (_攻击Timer < 0.63f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 25;

        _攻击Timer = 0;
        while (_攻击Timer < 0.9f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 40;
        
        _攻击Timer = 0;
        while (_攻击Timer < 0.7f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_拔刀横扫()
    {
        _Ani.Play("拔刀横扫");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.拔刀横扫._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.拔刀横扫._击退力度;

        _Rb2D.velocity = Vector2.zero;
        _攻击Timer = 0;
        // One long 0.75s windup, one lunge at 40, then 0.325s of recovery, 1.075s in all.
        while (_攻击Timer < 0.75f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 40;
        _攻击Timer = 0;
        while (_攻击Timer < 0.325f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_跳砸()
    {
        _Ani.Play("跳砸");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.跳砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.跳砸._击退力度;

        // Speed is zeroed and then set again at once, so the first hop has no windup.
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 20;
        _攻击Timer = 0;
        // Three hops at 20 re-aimed every 0.17s, then a final one at 25, for 1.02s in all.
        while (_攻击Timer < 0.17f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 20;
        _攻击Timer = 0;
        while (_攻击Timer < 0.17f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 20;
        _攻击Timer = 0;
        while (_攻击Timer < 0.17f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 25;
        _攻击Timer = 0;
        while (_攻击Timer < 0.51f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_突刺拔刀斩()
    {
        _Ani.Play("突刺拔刀斩");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.突刺拔刀斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.突刺拔刀斩._击退力度;
        _Rb2D.velocity = Vector2.zero;
        
        _攻击Timer = 0;
        // Windup before the dash, counted in unfrozen time like every other wait.
        while (_攻击Timer < 0.45f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        // Ignores collisions between layers 6 and 3 globally during the 70-speed dash; drag 0
        // keeps the speed constant. Both are undone here and also in OnExit.
        Physics2D.IgnoreLayerCollision(6, 3, true);
        _Rb2D.drag = 0;
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 70;

        _攻击Timer = 0;
        while (_攻击Timer < 0.33f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        // Restores on the normal end; OnExit restores the same values if the dash is cut short.
        Physics2D.IgnoreLayerCollision(6, 3, false);
        _Rb2D.drag = _EnterDrag;
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_虎啸()
    {
        _Ani.Play("虎啸");
        // The roar sound starts together with the animation, not after the wait.
        AudioManager.Instance.F_Play_SFX_虎先锋咆哮();
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.虎啸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.虎啸._击退力度;

        _Rb2D.velocity = Vector2.zero;
        _攻击Timer = 0;
        // The roar holds still for 1.0s; the punch that follows matches the unhit guard branch.
        while (_攻击Timer < 1.0f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        
        _Ani.Play("直拳");
        _Rb2D.velocity = Vector2.zero;
        _攻击Timer = 0;
        while (_攻击Timer < 0.25f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35;
        
        _攻击Timer = 0;
        while (_攻击Timer < 0.55f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_铜头铁臂()
    {
        _Ani.Play("铜头铁臂");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.铜头铁臂_反击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.铜头铁臂_反击._击退力度;
        _Rb2D.velocity = Vector2.zero;

        // From here a hit that passes BeAttack's death and 虚幻 checks only clears this flag and
        // deals no damage.
        _Mono_虎先锋._Is铜头铁臂 = true;
        // Starts as 1; only the flag check in the loop changes it to 2.
        int 铜头铁臂后招式 = 1;
        _攻击Timer = 0;
        // Guard window of about 1.11s; a hit clears the flag and jumps to the fast counter by
        // forcing the timer past the limit.
        while (_攻击Timer < 1.114514f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            // The check runs even while frozen, so a hit during a freeze still ends the guard.
            if (!_Mono_虎先锋._Is铜头铁臂)
            {
                铜头铁臂后招式 = 2;
                AudioManager.Instance.F_Play_SFX_弹反();
                // 999 exceeds the 1.114514 limit, so the loop exits on its next check one frame
                // later.
                _攻击Timer = 999;
            }
            yield return null;
        }
        // 1: the guard expired unhit, so a normal 0.25s-windup punch. 2: it was struck, so a
        // 0.05s-windup counter punch.
        if (铜头铁臂后招式 == 1)
        {
            // 金属反弹 直拳
            _Ani.Play("直拳");
            _Rb2D.velocity = Vector2.zero;
            _攻击Timer = 0;
            while (_攻击Timer < 0.25f)
            {
                if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
                yield return null;
            }
            F_更新攻击方向();
            // Same speed as the counter branch; only the windup and animation differ.
            _Rb2D.velocity = _攻击方向 * 35;

            _攻击Timer = 0;
            while (_攻击Timer < 0.55f)
            {
                if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
                yield return null;
            }
        }
        else if(铜头铁臂后招式 == 2)
        {
            // 反击 直拳
            _Ani.Play("直拳_快");
            _Rb2D.velocity = Vector2.zero;
            _攻击Timer = 0;
            while (_攻击Timer < 0.05f)
            {
                if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
                yield return null;
            }
            F_更新攻击方向();
            // The counter lunge comes after only 0.05s of windup, against 0.25s when unhit.
            _Rb2D.velocity = _攻击方向 * 35;

            _攻击Timer = 0;
            while (_攻击Timer < 0.55f)
            {
                if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
                yield return null;
            }
        }
        // Both branches end here, after about 0.8s (unhit) or 0.6s (struck) of unfrozen time past
        // the guard.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    #endregion
}
