/*
 * Adds three lightning moves to the inherited attack state and draws from all nine moves. F_攻击
 * stops any running move, then starts one coroutine on the boss component and keeps its handle, so
 * the inherited OnExit can stop it if the state is left early. Each lightning coroutine sets the
 * shared hit damage and knockback from the phase-two coefficient data and plays a guide animation.
 * It then spawns bolts or strikes that copy that damage, waits on timers that pause while the boss
 * is frozen, and returns to 站立.
 */
using System;
using System.Collections;
using BELTELIO;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyState_大呱呱2_攻击 : EnemyState_大呱呱1_攻击
{
    /// <summary>
    /// The field initializer reads the data manager singleton when this state object is
    /// constructed, so that manager must already exist by then.
    /// </summary>
    protected SO_Item_招式系数_大呱呱2 _系数Data_大呱呱2 = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_Enemy._ItemData_招式系数_大呱呱2;
    
    /// <summary>
    /// Stopping the previous coroutine before storing a new handle keeps an earlier move from
    /// running alongside the new one.
    /// </summary>
    protected override void F_攻击()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        _目标位置 = _Data._Pos_追击目标位置;

        // Nine moves with equal chance: the six phase-1 moves plus three lightning moves.
        switch (Random.Range(0, 9))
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
            case 6:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_口吐闪电());
                break;
            case 7:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_追踪闪电());
                break;
            case 8:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_落雷());
                break;
            default:
                // Random.Range(0, 9) yields only 0 to 8, so this branch is not reached.
                throw new ArgumentOutOfRangeException();
        }
    }
    
    /// <summary>
    /// All 15 bolts spawn in the same frame, followed by 0.75 s of unfrozen recovery. F_更新攻击方向 only
    /// sets facing here, because the ring directions ignore the attack direction.
    /// </summary>
    protected IEnumerator Cor_口吐闪电()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data_大呱呱2.口吐闪电._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data_大呱呱2.口吐闪电._击退力度;
        _Ani.Play("引导_类型_1");
        F_更新攻击方向();
        Debug.LogError(">>>>Cor_口吐闪电");
        
        const int 闪电数量 = 15;
        // Integer division gives 360 / 16 = 22 degrees, so 15 bolts cover 0 to 308 degrees.
        var du = 360 / (闪电数量 + 1);
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_呱呱释放电球();
        
        for (int 第几个 = 0; 第几个 < 闪电数量; 第几个++)
        {
            // Bolts start at the boss's own position, not at the mouth.
            var 小闪电 = UnityEngine.Object.Instantiate(_Mono组件._小闪电Prefab, _Mono组件.transform.position, Quaternion.identity);
            float radians = du * 第几个 * Mathf.Deg2Rad;
            // Sin on x and cos on y means 0 degrees points up, and the angle increases clockwise.
            Vector2 dir = new Vector2(Mathf.Sin(radians), Mathf.Cos(radians));
            // Each bolt receives the damage value set at the top of this move, read at spawn time.
            小闪电.F_Init(dir, _Mono组件._C_攻击判断._伤害);
        }
        _攻击Timer = 0;
        while (_攻击Timer < 0.75f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    
    /// <summary>
    /// A 0.35 s wind-up, then the bolt volley, then 0.25 s of recovery. For example, with a
    /// knockback value of 4.7, 4 bolts fire, and the move takes about 0.35 + 0.4 + 0.25 = 1.0 s of
    /// unfrozen time.
    /// </summary>
    protected IEnumerator Cor_追踪闪电()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data_大呱呱2.追踪闪电._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data_大呱呱2.追踪闪电._击退力度;
     
        _Ani.Play("引导_类型_2");
        F_更新攻击方向();
        Debug.LogError(">>>>Cor_追踪闪电");
        
        _攻击Timer = 0;
        while (_攻击Timer < 0.35f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }

        // The bolt count is the knockback value truncated to an int. Each bolt is re-aimed at the
        // target and spaced 0.1 s apart.
        int 小闪电数量 = (int)_系数Data_大呱呱2.追踪闪电._击退力度;
        for (int i = 0; i < 小闪电数量; i++)
        {
            F_更新攻击方向();
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_呱呱释放电球();
            // Aimed bolts spawn at the mouth transform, so they track the target from there.
            var 小闪电 = UnityEngine.Object.Instantiate(_Mono组件._小闪电Prefab, _Mono组件._Tsf_嘴巴.position, Quaternion.identity);
            小闪电.F_Init(_攻击方向, _Mono组件._C_攻击判断._伤害);
            
            _攻击Timer = 0;
            while (_攻击Timer < 0.1f)
            {
                if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
                yield return null;
            }
        }
        
       
        _攻击Timer = 0;
        while (_攻击Timer < 0.25f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    
    /// <summary>
    /// Strikes land at random spots around the boss, one every 0.06 s, followed by 0.35 s of
    /// recovery.
    /// </summary>
    protected IEnumerator Cor_落雷()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data_大呱呱2.落雷._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data_大呱呱2.落雷._击退力度;
        _Ani.Play("引导_类型_1");
        F_更新攻击方向();
        Debug.LogError(">>>>Cor_落雷");
        // As with the aimed bolts, the count is the knockback value truncated. A value of 6.9
        // gives 6 strikes, and the sound plays at i = 1, 3 and 5.
        int 落雷数量 = (int)_系数Data_大呱呱2.落雷._击退力度;

        // 0 1 - 2 3 - 4 5

        for (int i = 0; i < 落雷数量; i++)
        {
            // The sound plays only on odd indices, once for every pair of strikes.
            if ((i & 0b1) == 1)
            {
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_呱呱电流();
            }
            // The integer Random.Range gives offsets from -18 to 17 on x and -9 to 8 on y around
            // the boss.
            Vector2 落雷位置 = (Vector2)_Mono组件.transform.position + new Vector2(Random.Range(-18, 18), Random.Range(-9, 9));
            var 落雷 = UnityEngine.Object.Instantiate(_Mono组件._落雷Prefab, 落雷位置, Quaternion.identity);
            // Each strike copies the current damage value when it is created.
            落雷._伤害 = _Mono组件._C_攻击判断._伤害;
            
            _攻击Timer = 0;
            while (_攻击Timer < 0.06f)
            {
                if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
                yield return null;
            }
        }
        
        _攻击Timer = 0;
        while (_攻击Timer < 0.35f)
        {
            if (!_Mono._Is被定) _攻击Timer += Time.deltaTime;
            yield return null;
        }
        
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
