/*
 * Casts the ghost skill: it configures the ghost's attack detector from the player's attack and
 * the skill data, starts the cooldown, then hides the player model while the ghost plays its
 * kowtow. After 1.15 s the coroutine returns to normal movement, and OnExit hides the ghost again
 * and shows the model.
 */
using System.Collections;
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class PlayerState_精魄 : Player_StateBase
{
    public PlayerState_精魄()
    {
        _Data_Player_技能 = MyDataManager.F_Get_Player_技能(Eunm_Player_技能.精魄_幽魂);
    }




    #region 状态函数


    public override void OnEnter()
    {
        _Mono组件._Mono组件_幽魂._C_攻击判断._阵营 = _Mono._阵营;
        // The skill's 法力消耗 value is used as a damage multiplier: attack 10 with a value of 2 gives
        // 20 damage.
        _Mono组件._Mono组件_幽魂._C_攻击判断._伤害 = _Data._攻击力 * _Data_Player_技能._法力消耗;
        _Mono组件._Mono组件_幽魂._C_攻击判断._僵直伤害 = _Data_Player_技能._持续时间;
        _Data.F_设置技能CD(_Data._精魄TimerID, _Data_Player_技能._冷却时间);
        _Data._释放蓄力状态 = true;
        _Rb2D.velocity = Vector2.zero;
        // Stops a leftover run so that only one kowtow sequence drives the ghost at a time.
        if (_Cor_磕头 != null)
            _Mono.StopCoroutine(_Cor_磕头);
        _Cor_磕头 = _Mono.StartCoroutine(Cor_磕头());
    }


    public override void OnExit()
    {
        if (_Cor_磕头 != null)
        {
            _Mono.StopCoroutine(_Cor_磕头);
            _Cor_磕头 = null;
        }
        
        _Data._释放蓄力状态 = false;
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._Mono组件_幽魂._Ani.Play("站立");
        // Done on every exit, so cancelling the state early also removes the ghost and shows the
        // player again.
        _Mono组件._Mono组件_幽魂.gameObject.SetActive(false);

    }
    protected Coroutine _Cor_磕头;
    protected IEnumerator Cor_磕头()
    {
        Vector2 pos = _Mono组件.transform.position;
        GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, pos + new Vector2(0, 1.15f), Quaternion.identity);
       _Mono组件._SR_Model.SetAlpha(0);
        _Mono组件._Mono组件_幽魂.gameObject.SetActive(true);
        _Mono组件._Mono组件_幽魂._Ani.Play("磕头");
        yield return new WaitForSeconds(1.15f);
        // Uses the position captured at the start, so the second puff appears where the first did.
        GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, pos + new Vector2(0, 1.15f), Quaternion.identity);
        // Cleared before the state change so that OnExit does not stop this coroutine while it is
        // still running.
        _Cor_磕头 = null;
        yield return null;
        ChangeState(Player_StateName_Type.正常移动);
    }


    public override void OnUpdate()
    {

    }
    #endregion
}
