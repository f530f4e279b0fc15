/*
 * Runs a zombie raised in the ascension phase. Once F_SetTaget gives it a target, it is pushed
 * toward that target each physics step. It ends by coming within 1.5 units or by being hit; either
 * way the death callback runs once, guarded by _Is死亡, and only reaching the target heals the boss.
 * Each zombie destroys itself when a map-switch event arrives.
 */
using DG.Tweening;
using BELTELIO;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_金池_僵尸 : MonoBehaviour, IBeAttack, I定身术
{
    private Action _死亡回调;
    public float _Speed = 3f;
    //-----------------------组件----------------------------------------//
    public GameObject _GO_定身术特效;
    [HideInInspector] public Rigidbody2D _Rb2D;
    [HideInInspector] public Animator _Ani;
    [HideInInspector] public Collider2D _Co2D_自身碰撞器;
    [HideInInspector] public bool _Is死亡;
    [HideInInspector] public SpriteRenderer _SR_Model;
    [HideInInspector] public SpriteRenderer _SR_影子;
    public bool _Is被定 { get; set; }

    //受击方向
    public Vector2 _BeAttack_Pos { get; set; }

    public float _BeAttack_击退力度 { get; set; }

    /// <summary>
    /// The faction is fixed at 2, and assigning it only logs an error.
    /// </summary>
    public int _阵营 { get => 2; set => Debug.LogError("114514?????"); }
    private Transform _Tsf_Target;
    private EnemyAI_幽魂_金池 _金池长老;

    private void Start()
    {
        _Co2D_自身碰撞器 = GetComponent<Collider2D>();
        _Rb2D = GetComponent<Rigidbody2D>();
        _Ani = GetComponent<Animator>();
        _SR_Model = transform.Find("Model").GetComponent<SpriteRenderer>();
        _SR_影子 = transform.Find("影子").GetComponent<SpriteRenderer>();
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_切换地图._EventID, F_On_Event_切换地图);
    }

    public void F_On_Event_切换地图(BELTELIO_EventArgs args)
    {
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_切换地图._EventID, F_On_Event_切换地图);
    }

    private void FixedUpdate()
    {
        if (_Tsf_Target == null)
        {
            return;
        }
        if (_Is死亡)
        {
            return;
        }
        if (_Is被定)
        {
            return;
        }
        Vector2 dir = (_Tsf_Target.position - transform.position).normalized;
        // Force is added every step rather than velocity being set, so the resulting speed depends
        // on the body's mass and drag.
        _Rb2D.AddForce(dir * _Speed);
        transform.localScale = new Vector3(_Tsf_Target.position.x > transform.position.x ? 1 : -1, 1, 1);
        if (Vector2.Distance(_Tsf_Target.position, transform.position) < 1.5f)
        {
            _Is死亡 = true;
            _死亡回调?.Invoke();
            _SR_Model.DOFade(0, 2f);
            _SR_影子.DOFade(0, 2f);
            // The boss is healed only when the target carries EnemyAI_幽魂_金池; otherwise the lookup
            // in F_SetTaget left this null.
            _金池长老?.F_接触僵尸_回复生命();
            Invoke(nameof(F_销毁), 3f);
        }
    }

    private void F_销毁()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Any hit kills the zombie regardless of damage. The guard keeps a second hit from running the
    /// callback again.
    /// </summary>
    public void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        if (_Is死亡)
        {
            return;
        }
        _Is死亡 = true;
        _BeAttack_Pos = atk_Pos;
        _死亡回调?.Invoke();
        StartCoroutine(Cor_死亡());
    }

    /// <summary>
    /// The collider turns off and the zombie is thrown 15 units per second horizontally away from
    /// the attacker for 0.5 seconds, then the death clip plays. It fades over 2 seconds starting
    /// 2.5 seconds later and is removed 2.5 seconds after that, 5.5 seconds in all.
    /// </summary>
    IEnumerator Cor_死亡()
    {
        _Co2D_自身碰撞器.enabled = false;
        _Ani.Play("受击");
        _Rb2D.velocity = 15 * new Vector2(transform.position.x - _BeAttack_Pos.x, 0).normalized;
        transform.localScale = new Vector3(_BeAttack_Pos.x > transform.position.x ? 1 : -1, 1, 1);
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_小妖死亡();
        yield return new WaitForSeconds(0.5f);
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("死亡");
        yield return new WaitForSeconds(2.5f);
        _SR_Model.DOFade(0, 2f);
        _SR_影子.DOFade(0, 2f);
        yield return new WaitForSeconds(2.5f);
        Destroy(gameObject);
    }

    /// <summary>
    /// The spawner calls this right after instantiation, before Start runs. The target is also
    /// where the boss component is looked up.
    /// </summary>
    public void F_SetTaget(Transform tsf, Action 死亡回调)
    {
        _Tsf_Target = tsf;
        _金池长老 = tsf.GetComponent<EnemyAI_幽魂_金池>();
        _死亡回调 = 死亡回调;
    }

    public void F_定身(float 时间)
    {
        // As for the other enemies, a freeze while frozen is ignored, so the first one's timer ends it.
        if (_Is被定) return;
        _Is被定 = true;
        _Rb2D.velocity = Vector2.zero;
        _Ani.speed = 0;
        _GO_定身术特效.SetActive(true);
        _GO_定身术特效.transform.localScale = transform.localScale;
        Invoke(nameof(F_定身结束), 时间);
    }
    public void F_定身结束()
    {
        _Ani.speed = 1;
        _Is被定 = false;
        _GO_定身术特效.SetActive(false);
    }
}
