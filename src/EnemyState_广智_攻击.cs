using System.Collections;
using UnityEngine;

/// <summary>
/// 广智Boss的攻击，招式和变身广智相同：一半机会横扫、上挑、下劈三连，否则突刺、撑杆跳、大风车之一。
/// 系数与变身时共用玩家的招式系数(伤害 = 攻击力 × _伤害系数)。被定身时招式计时暂停。
/// </summary>
public class EnemyState_广智_攻击 : EnemyState_Boss
{
    private Coroutine _Cor_攻击;
    private float _EnterDrag;
    private Vector2 _攻击方向;

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;
        float r = Random.value;
        _Cor_攻击 = _Mono组件.StartCoroutine(r < 0.5f ? Cor_三连() : r < 0.7f ? Cor_突刺() : r < 0.85f ? Cor_撑杆跳() : Cor_大风车());
    }

    /// <summary>
    /// A move can be cut off by a stagger, so exit restores drag and body collision itself.
    /// </summary>
    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    private void F_设置招式(Eunm_Player_招式 招式)
    {
        var 系数 = MyDataManager.F_Get_Player_招式系数(招式);
        _Mono组件._C_攻击判断._伤害 = _Data._Atk * 系数._伤害系数;
        _Mono组件._C_攻击判断._僵直伤害 = 系数._僵直伤害;
        _Mono组件._C_攻击判断._击退力度 = 系数._击退力度;
    }

    /// <summary> 面向追击目标，返回水平朝向(1 或 -1) </summary>
    private float F_朝向目标()
    {
        Vector2 pos = _Mono.transform.position;
        _攻击方向 = ((Vector2)_Data._Pos_追击目标位置 - pos).normalized;
        float x = _攻击方向.x > 0 ? 1 : -1;
        _Mono.transform.localScale = new Vector3(x, 1, 1);
        return x;
    }

    private IEnumerator Cor_等待(float time)
    {
        float timer = 0;
        while (timer < time)
        {
            if (!_Mono._Is被定) timer += Time.deltaTime;
            yield return null;
        }
    }

    private IEnumerator Cor_三连()
    {
        yield return Cor_一击(Eunm_Player_招式.轻击三连_1, "Player_横扫");
        yield return Cor_一击(Eunm_Player_招式.轻击三连_2, "Player_上挑");
        yield return Cor_一击(Eunm_Player_招式.轻击三连_3, "Player_下劈");
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary> One swing: a push of 12 along the facing 0.1 s in, lasting the clip's length. </summary>
    private IEnumerator Cor_一击(Eunm_Player_招式 招式, string aniName)
    {
        F_设置招式(招式);
        float x = F_朝向目标();
        _Ani.Play(aniName);
        yield return Cor_等待(0.1f);
        _Rb2D.velocity = new Vector2(x * 12, 0);
        yield return Cor_等待(_Data._Dict_Anis_name_time[aniName] - 0.1f);
    }

    private IEnumerator Cor_突刺()
    {
        F_设置招式(Eunm_Player_招式.突刺);
        F_朝向目标();
        _Ani.Play("突刺_0");
        yield return Cor_等待(0.5f);
        _Ani.Play("突刺_1");
        // Drag 0 keeps the dash at full speed; ignoring layers 6 and 3 lets it pass through bodies.
        _Rb2D.drag = 0;
        Physics2D.IgnoreLayerCollision(6, 3);
        _Rb2D.velocity = _攻击方向 * 44;
        yield return Cor_等待(0.16f);
        Physics2D.IgnoreLayerCollision(6, 3, false);
        _Rb2D.drag = _EnterDrag;
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("突刺_2");
        yield return Cor_等待(0.3f);
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary> Three hops of growing speed, 10, 15 and 20, re-aimed each time, then a slam. </summary>
    private IEnumerator Cor_撑杆跳()
    {
        F_设置招式(Eunm_Player_招式.撑杆跳);
        _Ani.Play("撑杆跳");
        float[] speeds = { 10, 15, 20 };
        float[] waits = { 0.2f, 0.25f, 0.17f };
        float x = 1;
        for (int i = 0; i < 3; i++)
        {
            x = F_朝向目标();
            _Rb2D.velocity = new Vector2(x * speeds[i], 0);
            yield return Cor_等待(waits[i]);
        }
        if (_Mono组件._拍地板特效Prefab != null)
        {
            Object.Instantiate(_Mono组件._拍地板特效Prefab, _Mono.transform.position + new Vector3(x * 2.75f, 0, 0), Quaternion.identity);
        }
        yield return Cor_等待(0.35f);
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary> Spins toward the target, setting the velocity again every 0.075 s for 8 steps. </summary>
    private IEnumerator Cor_大风车()
    {
        F_设置招式(Eunm_Player_招式.大风车);
        F_朝向目标();
        _Ani.Play("大风车");
        for (int i = 0; i < 8; i++)
        {
            _Rb2D.velocity = _攻击方向 * 15;
            yield return Cor_等待(0.075f);
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
