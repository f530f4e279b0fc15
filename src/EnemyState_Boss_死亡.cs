/*
 * Runs a boss's death. On entry it marks the data as dead, grants the kill experience and shows
 * the victory banner. It then starts a coroutine that knocks the body back, plays the fall, blinks
 * the sprites and destroys the object. The banner callback clears GameManager._CanPlay and
 * triggers the death dialogue only if MyDataManager reports that dialogue as not yet triggered.
 * OnExit and OnUpdate are empty, so the coroutine alone finishes the state.
 */
using System.Collections;
using BELTELIO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

public class EnemyState_Boss_死亡 : EnemyState_Boss
{
    public override void OnEnter()
    {
        _Data._Is死亡 = true;
        BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(_Data._击杀经验值);
        BELTELIO_MonoSingleton<UIManager>.Instance.F_显示得胜(_Mono组件._EnemyName, () =>
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance.F_获取对话是否已经触发(_Data._Mono._对话类型_死亡))
            {
                GameManager._CanPlay = false;
                BELTELIO_MonoSingleton<UIManager>.Instance.F_触发对话(_Data._Mono._对话类型_死亡);
            }
        });
        _Mono.StartCoroutine(Cor_死亡());
    }

    IEnumerator Cor_死亡()
    {
        _Mono组件._Co2D_自身碰撞器.enabled = false;
        _Mono.F_删除血条();

        _Ani.Play("受击");
        // Pushes the body horizontally away from the last hit position at speed 10. For example, a
        // hit from the left (hit x less than own x) gives a velocity of (10, 0). If the x values
        // are equal, the normalized vector is zero and there is no knockback.
        _Rb2D.velocity = new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized * 10;
        // Faces the body toward the hit source: scale x is 1 when the hit came from the right and
        // -1 otherwise.
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1, 1);
        yield return new WaitForSeconds(0.5f);

        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("倒地");
        yield return new WaitForSeconds(2);

        var waitForSeconds = new WaitForSeconds(0.1f);
        // Five hide/show cycles of 0.1 s each blink the model and shadow for 1 s in total; the
        // single WaitForSeconds instance is reused for every wait.
        for (var i = 0; i < 5; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);
            yield return waitForSeconds;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return waitForSeconds;
        }

        yield return null;
        Object.Destroy(_Mono.gameObject);
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
    }
}
