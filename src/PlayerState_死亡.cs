/*
 * Plays the player's death on a coroutine: a hop away from the last hit, a collapse, a blink-out,
 * then a respawn request to GameManager. OnExit stops the coroutine if it is still running and
 * undoes the body type and sprite changes, so leaving early still restores the player.
 */
using System.Collections;
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class PlayerState_死亡 : Player_StateBase
{

    Color _color_影子;
    public override void OnEnter()
    {
        //禁用受击才能防止二次触发接受伤害
        _Data._Is死亡 = true;
        GameManager._CanPlay = false;
        // Saved so that OnExit can return the shadow to its own colour, while the model is reset
        // to opaque white.
        _color_影子 = _Mono组件._SR_影子.color;
        _Cor_死亡 = _Mono.StartCoroutine(Cor_死亡());
    }
    Coroutine _Cor_死亡;
    IEnumerator Cor_死亡()
    {
        _Ani.Play("死亡前跳跃");
        // Knocks the player away from _BeAttack_Pos at speed 30, horizontally.
        _Rb2D.velocity = (((Vector2)_Mono.transform.position) - _Mono._BeAttack_Pos).WithY(0).normalized * 30f;
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x?1:-1,1,1);
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_死亡();
        yield return new WaitForSeconds(0.5f);

        // A Static body stays in place until OnExit sets it back to Dynamic.
        _Rb2D.bodyType = RigidbodyType2D.Static;
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("倒地");

        yield return new WaitForSeconds(0.75f);
        var wait = new WaitForSeconds(0.1f);
        // Five hide/show cycles of 0.2 s each, then 0.1 s hidden, so the sequence lasts 0.5 + 0.75
        // + 1.0 + 0.1 = 2.35 s.
        for (int i = 0; i < 5; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);
            yield return wait;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return wait;
        }
        _Mono组件._SR_Model.SetAlpha(0);
        _Mono组件._SR_影子.SetAlpha(0);
        yield return wait;
        // Cleared first so that an OnExit raised from inside F_重生 finds no handle and does not
        // stop this running coroutine.
        _Cor_死亡 = null;
        BELTELIO_MonoSingleton<GameManager>.Instance.F_重生();
    }



    public override void OnExit()
    {
        if (_Cor_死亡 != null)
            _Mono.StopCoroutine(_Cor_死亡);
        _Mono组件._SR_Model.DOKill();
        _Mono组件._SR_影子.DOKill();
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Mono组件._SR_Model.color = new Color(1, 1, 1, 1);
        _Mono组件._SR_影子.color = _color_影子;
    }

    public override void OnUpdate()
    {
    }
}
