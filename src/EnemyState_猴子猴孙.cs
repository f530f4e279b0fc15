/*
 * Five states share one Enemy_StateData_猴子猴孙 and the owning EnemyAI. 站立 wanders around the player
 * and hands off to 追击 when _Is追击中 is set. 追击 re-plans movement toward the chase target and, each
 * time its timer expires, enters 攻击 with 75% probability. 攻击 runs a three-hit coroutine and
 * returns to 站立. 受击 applies knockback for 0.3 s before returning to 站立; 死亡 plays out a fall and
 * blink, then destroys the object. Both movement states count blocked raycasts into _连续移动撞墙次数;
 * four in a row triggers a teleport to the player.
 */
using BELTELIO;
using DG.Tweening;
using UnityEngine;
public class EnemyState_猴子猴孙 : EnemyState_Base<EnemyAI_猴子猴孙, EnemyState_猴子猴孙, Enemy_StateData_猴子猴孙>
{

}
public class EnemyState_猴子猴孙_受击 : EnemyState_猴子猴孙
{
    public override void OnEnter()
    {
        _Ani.Play("受击");
        // Knockback is horizontal, away from the attacker. Attacker at x=2 and self at x=5 gives
        // (3,0), normalized to (1,0), times the stored force. With equal x the normalized vector
        // is zero, so there is no knockback.
        _Rb2D.velocity = new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized * _Mono._BeAttack_击退力度;
        _Mono组件._Player_蓄力特效.gameObject.SetActive(false);
        // The unit turns to face the attacker, since the sign is attacker x minus own x.
        _Mono.F_玩家转向(_Mono._BeAttack_Pos.x - _Mono.transform.position.x);
        // After 0.3 s the unit always returns to 站立, whatever state it was in before the hit.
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
            ChangeState(EnemyStateName_Type.站立);
        }
    }
}
/// <summary>
/// 当行攻击
/// </summary>
public class EnemyState_猴子猴孙_攻击 : EnemyState_猴子猴孙
{
    /// <summary> OnEnter OnEnter </summary>
    public override void OnEnter()
    {
        if (_Cor_动作中向前力 != null) { _Mono.StopCoroutine(_Cor_动作中向前力); }
        // Any combo still running is stopped first, so each entry restarts from the first hit.
        _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力());
    }
    /// <summary> OnExit OnExit </summary>
    public override void OnExit()
    {
        // Stopping the combo on exit means no further impulses fire once 受击 or 死亡 interrupts it.
        if (_Cor_动作中向前力 != null) { _Mono.StopCoroutine(_Cor_动作中向前力); _Cor_动作中向前力 = null; }
    }
    Coroutine _Cor_动作中向前力;
    Vector2 dir;
    private bool F_攻击方向(string aniName)
    {
        // Each hit re-checks vision. If the target is gone, the unit switches to 站立 and the
        // coroutine ends through the false return.
        if (_Data._Is视野范围内_敌对单位 == false)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return false;
        }
        var origin = (Vector2)_Mono.transform.position;
        var target = (Vector2)_Data._Pos_追击目标位置;
        // Facing is recorded here, but the scale is applied only after the windup.
        _Data._朝向右边 = (target.x > origin.x);
        dir = (target - origin).normalized;
        //先播动画
        _Ani.Play(aniName);
        // The clip length from the dictionary is stored in _Timer. OnUpdate decrements it and the
        // coroutine waits on it, so the windup runs inside the clip time.
        _Timer = _Data._Dict_Anis_name_time[aniName];
        return true;
    }
    private System.Collections.IEnumerator Cor_动作中向前力()
    {
        _Rb2D.velocity = Vector2.zero;
        if (!F_攻击方向("轻攻击1"))
        {
            yield break;
        }
        //先短暂停滞
        float time = 0f;
        // The 0.11 s windup advances only while _Is被定 is false, so being frozen lengthens it.
        while (time < 0.11f)
        {
            if (_Mono._Is被定 == false)
            {
                time += Time.deltaTime;
            }
            yield return null;
        }
        // dir is normalized, so the 30-unit impulse is the same at any distance to the target.
        _Rb2D.AddForce(dir * 30f, ForceMode2D.Impulse);
        _Mono.transform.localScale = new Vector3(_Data._朝向右边 ? 1 : -1, 1, 1);
        // This waits until OnUpdate has counted _Timer down to zero.
        while (_Timer > 0)
        {
            yield return null;
        }
        // The second hit re-aims at the current target position.
        if (!F_攻击方向("轻攻击2"))
        {
            yield break;
        }
        //先短暂停滞
        time = 0f;
        while (time < 0.11f)
        {
            if (_Mono._Is被定 == false)
            {
                time += Time.deltaTime;
            }
            yield return null;
        }
        _Rb2D.AddForce(dir * 30f, ForceMode2D.Impulse);
        _Mono.transform.localScale = new Vector3(_Data._朝向右边 ? 1 : -1, 1, 1);
        while (_Timer > 0)
        {
            yield return null;
        }
        // The third hit follows the same re-check, windup and impulse.
        if (!F_攻击方向("轻攻击3"))
        {
            yield break;
        }
        //先短暂停滞
        time = 0f;
        while (time < 0.11f)
        {
            if (_Mono._Is被定 == false)
            {
                time += Time.deltaTime;
            }
            yield return null;
        }
        _Rb2D.AddForce(dir * 30f, ForceMode2D.Impulse);
        _Mono.transform.localScale = new Vector3(_Data._朝向右边 ? 1 : -1, 1, 1);
        while (_Timer > 0)
        {
            yield return null;
        }
        // After all three hits the unit returns to 站立.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    /// <summary> OnUpdate OnUpdate </summary>
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
    }
}
public class EnemyState_猴子猴孙_死亡 : EnemyState_猴子猴孙
{
    public override void OnEnter()
    {
        // The flag is set first so BeAttack ignores any hits during the death sequence.
        _Data._Is死亡 = true;
        // The coroutine handle is not kept; it runs on the unit until the object is destroyed.
        _Mono.StartCoroutine(Cor_死亡());
        Debug.LogError($"{_Mono.name}>>死亡");
    }

    private System.Collections.IEnumerator Cor_死亡()
    {
        _Ani.Play("死亡前跳跃");
        // The unit jumps back horizontally at speed 30, away from the attacker.
        _Rb2D.velocity = 30 * (new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized);
        // The unit faces the attacker: an attacker on the right gives scale 1.
        _Mono.transform.localScale = new Vector3((_Mono._BeAttack_Pos.x > _Mono.transform.position.x) ? 1 : -1, 1, 1);
        yield return new WaitForSeconds(0.5f);
        // Switching to kinematic stops physics from moving the fallen body.
        _Rb2D.bodyType = RigidbodyType2D.Kinematic;
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("倒地");
        yield return new WaitForSeconds(0.75f);
        // One WaitForSeconds instance is reused for every blink step.
        var waitForSeconds = new WaitForSeconds(0.1f);

        // Five blink cycles of 0.2 s take 1.0 s. Total time from death to destroy is 0.5 + 0.75 +
        // 1.0 + 0.1 = 2.35 s.
        for (int i = 0; i < 5; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);
            yield return waitForSeconds;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return waitForSeconds;
        }
        _Mono组件._SR_Model.SetAlpha(0);
        _Mono组件._SR_影子.SetAlpha(0);
        yield return waitForSeconds;
        // Destroying the object runs EnemyAI's OnDestroy cleanup.
        GameObject.Destroy(_Mono.gameObject);
    }
    /// <summary> OnExit OnUpdate </summary>
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
    }
}
public class EnemyState_猴子猴孙_站立 : EnemyState_猴子猴孙
{
    public float _跟随距离 = 4f;
    public override void OnEnter()
    {
        _Data._Dir = Vector2.zero;
        // The first re-plan happens after a random 0.5–0.8 s.
        _Timer = Random.Range(0.5f, 0.8f);
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        // The chase flag is checked every frame, before the timer.
        if (_Data._Is追击中)
        {
            ChangeState(EnemyStateName_Type.追击);
            return;
        }
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Timer = Random.Range(0.5f, 1f);
            var origin = (Vector2)_Mono.transform.position;
            var target = (Vector2)_Data._PC.transform.position;
            var targetDir = (target - origin).normalized;
            var targetDis = Vector2.Distance(origin, target);
            // Beyond 4 units the unit heads out. movePos − target equals targetDestination, so the
            // random 1–3 length is normalized away and only its direction counts.
            if (targetDis > _跟随距离)
            {
                Vector2 targetDestination = targetDir * Random.Range(1f, 3f);
                targetDestination.Rotate(Random.Range(-80f, 80f));
                var movePos = target + targetDestination;
                _Data._Dir = (movePos - target).normalized;
            }
            else
            {
                // Within the follow distance the unit stops.
                _Data._Dir = Vector2.zero;
            }
            // The ray runs from the unit toward the player with mask 2048, which is layer 11 only.
            // A hit adds 1 to the counter and a clear line resets it; the fourth consecutive hit
            // hides the unit, fades it out over 0.75 s, moves it to the player and fades it back
            // in.
            if (Physics2D.Raycast(origin, targetDir, targetDis, 2048).collider)
            {
                _Mono._连续移动撞墙次数 += 1;
            }
            else
            {
                _Mono._连续移动撞墙次数 = 0;
            }
        }
        // The run or idle animation follows whether a direction is set, not the actual velocity.
        if (_Mono.F_PlayerMove(_Data._Dir, 10))
        {
            _Ani.Play("跑步");
        }
        else
        {
            _Ani.Play("站立");
        }
    }
}
public class EnemyState_猴子猴孙_追击 : EnemyState_猴子猴孙
{
    public float _跟随距离 = 3f;
    public override void OnEnter()
    {
        _Timer = Random.Range(0.5f, 0.8f);
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        // Losing sight clears the chase and returns the unit to 站立, before the timer is checked.
        if (_Data._Is视野范围内_敌对单位 == false)
        {
            _Data.F_强制清空追击();
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return;
        }

        if (_Timer <= 0)
        {
            // Each time the timer expires there is a 75% chance to attack; otherwise the unit
            // re-plans and rolls again after 0.4–0.7 s.
            if (_Data._Is视野范围内_敌对单位 && Random.value < 0.75)
            {
                _Mono.ChangeState(EnemyStateName_Type.攻击);
                return;
            }
            _Timer = Random.Range(0.4f, 0.7f);
            var origin = (Vector2)_Mono.transform.position;
            // This is the first trigger target, or else the last position seen before the target
            // left view.
            var target = (Vector2)_Data._Pos_追击目标位置;
            var targetDir = (target - origin).normalized;
            var targetDis = Vector2.Distance(origin, target);
            if (targetDis > _跟随距离)
            {
                Vector2 targetDestination = targetDir * Random.Range(1f, 2.5f);
                targetDestination.Rotate(Random.Range(-80f, 80f));
                var movePos = target + targetDestination;
                _Data._Dir = (movePos - target).normalized;
            }
            else
            {
                _Data._Dir = Vector2.zero;
            }
            // This uses the same blocked-line counter and teleport rule as 站立.
            if (Physics2D.Raycast(origin, targetDir, targetDis, 2048).collider)
            {
                _Mono._连续移动撞墙次数 += 1;
            }
            else
            {
                _Mono._连续移动撞墙次数 = 0;
            }
        }
        if (_Mono.F_PlayerMove(_Data._Dir, 10))
        {
            _Ani.Play("跑步");
        }
        else
        {
            _Ani.Play("站立");
        }
    }

}
