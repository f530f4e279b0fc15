/*
 * Attack state for 大呱呱1. On entry it zeroes velocity, saves the drag and starts one of six attack
 * coroutines, chosen uniformly at random. Each coroutine writes damage (_Atk times a per-move
 * coefficient) and knockback into _C_攻击判断. It then plays animations, re-aims at the chase target
 * and launches the body in timed phases before switching to 站立. Phase timers advance only while
 * _Is被定 is false, so a held boss pauses mid-move. OnExit stops any running coroutine and restores
 * the saved drag and the layer 6/3 collision.
 */
using System;
using System.Collections;
using BELTELIO;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyState_大呱呱1_攻击 : EnemyState_Boss
{
    /// <summary>
    /// Read from the MyDataManager singleton when the state object is constructed, so that
    /// singleton must already exist at that point.
    /// </summary>
    protected SO_Item_招式系数_大呱呱1 _系数Data_大呱呱1 = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_Enemy._ItemData_招式系数_大呱呱1;
    protected Vector2 _目标位置, _攻击方向;
    protected Coroutine _Cor_攻击;
    protected float _EnterDrag, _攻击Timer;

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;
        F_攻击();
    }


    public override void OnExit()
    {
        // Stopping the coroutine here prevents a move cut short by a state change from continuing
        // to launch the body or later forcing 站立.
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }

        // Restores the drag saved on entry, which covers a 肉蛋葱鸡 that was interrupted while its
        // drag was 2.
        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    public override void OnUpdate()
    {
    }

    protected virtual void F_攻击()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        _目标位置 = _Data._Pos_追击目标位置;
        // The integer Random.Range excludes 6, so each of the values 0 to 5 selects one move with
        // equal chance, and the default case cannot be reached.
        switch (Random.Range(0, 6))
        {
            case 0:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_三连());
                break;
            case 1:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_舌头突击());
                break;
            case 2:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_跳砸());
                break;
            case 3:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_咆哮());
                break;
            case 4:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_后蹬腿());
                break;
            case 5:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_肉蛋葱鸡());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    
    /// <summary>
    /// Refreshes the target, the unit aim vector and the facing. A target with the same x faces
    /// left, and a target on the boss's own position gives a zero aim vector, so any launch that
    /// follows has zero velocity.
    /// </summary>
    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        var pos = (Vector2)_Mono.transform.position;
        _攻击方向 = (_目标位置 - pos).normalized;
        
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    /// <summary>
    /// Combo: a 0.45 s windup with a re-aim at 0.25 s, then two re-aimed lunges at speed 25, then a
    /// lunge at speed 35 using the 跳砸 values. That is about 2.75 s of unheld time in total.
    /// </summary>
    protected IEnumerator Cor_三连()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data_大呱呱1.巴掌二连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data_大呱呱1.巴掌二连._击退力度;

        _Ani.Play("三连");
        F_更新攻击方向();

        _攻击Timer = 0;
        // Unlike WaitForSeconds, this frame-counted wait stands still while _Is被定 is true, which
        // stretches the move.
        while (_攻击Timer < 0.25f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        F_更新攻击方向();

        _攻击Timer = 0;
        while (_攻击Timer < 0.2f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }


        // Velocity is assigned rather than added; it persists until the next phase overwrites it,
        // apart from whatever the physics body does to it.
        _Rb2D.velocity = _攻击方向 * 25;
        _攻击Timer = 0;
        while (_攻击Timer < 0.65f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 25;
        _攻击Timer = 0;
        while (_攻击Timer < 0.55f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        // The final lunge of the combo swaps to the 跳砸 coefficients instead of the 巴掌二连 ones.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data_大呱呱1.跳砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data_大呱呱1.跳砸._击退力度;

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35;
        _攻击Timer = 0;
        while (_攻击Timer < 1.1f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected IEnumerator Cor_舌头突击()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data_大呱呱1.舌头突击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data_大呱呱1.舌头突击._击退力度;
        _Ani.Play("舌头突击");
        F_更新攻击方向();

        _攻击Timer = 0;
        while (_攻击Timer < 1.2f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected IEnumerator Cor_跳砸()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data_大呱呱1.跳砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data_大呱呱1.跳砸._击退力度;
        _Ani.Play("跳跃");

        // The upper bound is excluded, so there are 3 to 5 hops, each re-aimed and launched at
        // speed 25 for 0.1 s.
        var 跳跃次数 = Random.Range(3, 6);
        for (int i = 0; i < 跳跃次数; i++)
        {
            F_更新攻击方向();
            _攻击Timer = 0;
            _Rb2D.velocity = _攻击方向 * 25;
            while (_攻击Timer < 0.1f)
            {
                if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
                yield return null;
            }
        }

        _Ani.Play("砸地");
        // _攻击Timer is not reset here: it already holds about 0.1 from the last hop, so the slam
        // lasts roughly 0.7 s more.
        while (_攻击Timer < 0.8f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected IEnumerator Cor_咆哮()
    {
        // The sound plays before a 0.1 s WaitForSeconds, which, unlike the phase timers, is not
        // paused by _Is被定.
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_波浪咆哮();

        yield return new WaitForSeconds(0.1f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data_大呱呱1.咆哮._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data_大呱呱1.咆哮._击退力度;
        _Ani.Play("咆哮");
        F_更新攻击方向();

        _攻击Timer = 0;
        while (_攻击Timer < 1.1f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected IEnumerator Cor_后蹬腿()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data_大呱呱1.后蹬腿._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data_大呱呱1.后蹬腿._击退力度;

        // Plays 1 to 3 kicks. Each kick restarts "后蹬腿_0" from time 0 on layer 0 so that repeated
        // kicks replay the clip, re-aims, and launches at speed 35 for 0.83 s.
        var 踢次数 = Random.Range(1, 4);

        for (int i = 0; i < 踢次数; i++)
        {
            _Ani.Play("后蹬腿_0", 0, 0);
            F_更新攻击方向();

            _Rb2D.velocity = _攻击方向 * 35;
            _攻击Timer = 0;
            while (_攻击Timer < 0.83f)
            {
                if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
                yield return null;
            }
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected IEnumerator Cor_肉蛋葱鸡()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data_大呱呱1.肉蛋葱鸡._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data_大呱呱1.肉蛋葱鸡._击退力度;

        _Ani.Play("肉蛋葱鸡_0");
        F_更新攻击方向();

        _攻击Timer = 0;
        // Random windup of 0.6 to 1 s before the dash.
        float time0 = Random.Range(0.6f, 1f);
        while (_攻击Timer < time0)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        // Drag 2 applies during the 0.32 s dash at speed 55. Afterwards drag is set to
        // _Data._StartDrag, and OnExit then writes back the drag saved on entry.
        _Rb2D.drag = 2;
        _Ani.Play("肉蛋葱鸡_1");
        F_更新攻击方向();

        _Rb2D.velocity = _攻击方向 * 55;
        _攻击Timer = 0;
        while (_攻击Timer < 0.32f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        _Rb2D.drag = _Data._StartDrag;
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
