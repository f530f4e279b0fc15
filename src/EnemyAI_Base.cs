/*
 * Generic base for enemy behaviour, typed by the concrete AI, its state class and its state-data
 * class. It owns a state machine that Update ticks only while the enemy can act, and it builds its
 * data object lazily through reflection. It handles incoming hits with damage, a hurt flash,
 * knockback or stagger, and death. Player trigger contacts add and remove targets on the data.
 * Freezing, the pool hooks and a wall-bump counter that sends the enemy home all route through
 * ChangeState, which ignores requests while the enemy is dead or phased.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System;
public abstract class EnemyAI_Base<TAI, TState, TStateData> : MonoBehaviour,IEnemy,IBeAttack,I定身术
    where TAI : EnemyAI_Base<TAI, TState, TStateData>
    where TState : EnemyState_Base<TAI, TState, TStateData>
    where TStateData : Enemy_StateData_Base<TAI, TState, TStateData>
{

    public EnemyStateName_Type 当前状态_仅显示;
    public BELTELIO_FSM<EnemyStateName_Type, TState> _FSM = new BELTELIO_FSM<EnemyStateName_Type, TState>();

    public abstract void Init();
    protected bool _首次更新Data = true;

    protected TStateData _mData;
    protected Coroutine _Cor_受击变色;
    /// <summary>
    /// Built on first read by calling a TStateData constructor that takes exactly one TAI, passing
    /// this. If no such constructor exists, the result is null and an exception names the object
    /// and the type. Because _首次更新Data starts true, the first read always builds a new object even
    /// if _mData was already set.
    /// </summary>
    public virtual TStateData _Data
    {
        get
        {
            if (_首次更新Data || _mData == null)
            {
                _首次更新Data = false;
                Type type = typeof(TStateData);
                var constructor = type.GetConstructor(new Type[] { typeof(TAI) });
                _mData = constructor?.Invoke(new object[] { this }) as TStateData;
                if (_mData == null)
                {
                    throw new Exception($"调用构造失败<<{name}<<{type.Name}>>");
                }
            }
            return _mData;
        }
    }
    public virtual int _阵营 { get => 2; set => Debug.LogError("WTF??????"); }
    public Vector2 _BeAttack_Pos { get; set; }
    public float _BeAttack_击退力度 { get; set; }

    public bool _Is被定 { get; set; }
    protected float _m连续移动撞墙次数;
    /// <summary>
    /// At 7 or more the counter resets to 0, the enemy hides and returns to standing, then is
    /// marked phased while the sprite fades out over 0.75 s; afterwards it moves to _StartPos and
    /// fades back in over 0.5 s. ChangeState is called before _Is虚幻 is set, because ChangeState
    /// ignores requests while phased.
    /// </summary>
    public virtual float _连续移动撞墙次数
    {
        get { return _m连续移动撞墙次数; }
        set
        {
            _m连续移动撞墙次数 = value;
            if (_m连续移动撞墙次数 >= 7)
            {
                _m连续移动撞墙次数 = 0;
                _Data.F_隐藏();
                ChangeState(EnemyStateName_Type.站立);
                _Data._Is虚幻 = true;
                _Data._Mono组件._SR_Model.DOFade(0, 0.75f).OnComplete(() =>
                {
                    _Data._Is虚幻 = false;
                    transform.position = _Data._StartPos;
                    _Data._Mono组件._SR_Model.DOFade(1, 0.5f);
                });
            }
        }
    }
    public virtual bool _能活动
    {
        get
        {
            if (_Data._Is死亡)
            {
                return false;
            }
            if (_Data._Is虚幻)
            {
                return false;
            }
            if (_Is被定)
            {
                return false;
            }
            return true;
        }
    }
    #region Unity
    protected virtual void Awake()
    {
        Init();
    }
    protected virtual void Update()
    {
        if (!_能活动)
        {
            return;
        }
        // While frozen, dead or phased, the current state does not tick at all.
        _FSM.OnUpdate();
    }
    protected virtual void LateUpdate()
    {
        _Data.F_设置UI位置(_Data._Mono组件._Tsf_HP.position);
    }
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            _Data.F_Add_Target(collision.transform);
        }
    }
    protected virtual void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            _Data.F_Remove_Target(collision.transform);
        }
    }
    #endregion
    #region 接口
    public virtual void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        if (_Data._Is死亡)
        {
            return;
        }
        if (_Data._Is虚幻)
        {
            return;
        }
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
        Debug.Log($"<<{name}>>被攻击<<{atk_生命}>>");
        _BeAttack_Pos = atk_Pos;
        _BeAttack_击退力度 = atk_击退力度;
        // Restarting the flash means a quick second hit is not cut short when the first coroutine
        // resets the colour.
        if (_Cor_受击变色 != null)
        {
            StopCoroutine(_Cor_受击变色);
        };
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());
        _Data._Curr生命 -= atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);
        if (_Data._Curr生命 <= 0)
        {
            BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(_Data._击杀经验值);
            ChangeState(EnemyStateName_Type.死亡);
        }
        else
        {
            // Stagger builds up across hits. Crossing the threshold resets it and raises the
            // threshold by _僵直数值增长; for example, max 10 and growth 5 give a first stagger at 10
            // and the next at 15 more.
            _Data._Curr僵直数值 += atk_僵直;
            if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
            {
                _Data._Curr僵直数值 = 0;
                _Data._Max僵直数值 += _Data._僵直数值增长;
                ChangeState(EnemyStateName_Type.受击);
            }
            else
            {
                // Below the stagger threshold, the hit only pushes the enemy horizontally away
                // from the attacker at 0.8 times the knockback force; equal x values push left.
                _Data._Mono组件._Rb2D.velocity = 0.8f * _BeAttack_击退力度 * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0);
            }
        }
    }
    protected IEnumerator Cor_受击变色()
    {
        _Data._Mono组件._SR_Model.color = new Color(1, 0.5f, 0.5f);
        yield return new WaitForSeconds(0.15f);
        _Data._Mono组件._SR_Model.color = new Color(1, 1, 1);
        _Cor_受击变色 = null;
    }
    #endregion
    public virtual void F_定身(float 时间)
    {
        if (_Is被定)
        {
            return;
        }
        if (_Data._Is死亡)
        {
            return;
        }
        if (_Data._Is虚幻)
        {
            return;
        }
        _Is被定 = true;
        _Data._Mono组件._Rb2D.velocity = Vector2.zero;
        _Data._Mono组件._Ani.speed = 0;
        _Data._Mono组件._C_攻击判断.gameObject.SetActive(false);
        _Data._Mono组件._GO_定身术特效.SetActive(true);
        _Data._Mono组件._GO_定身术特效.transform.localScale = transform.localScale;
        // Called by name. A second F_定身 during the freeze returns early, so the duration is not
        // extended.
        Invoke("F_定身结束", 时间);
    }
    public virtual void F_定身结束()
    {
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
        _Data._Mono组件._Ani.speed = 1;
        _Is被定 = false;
        _Data._Mono组件._GO_定身术特效.SetActive(false);
    }
    #region 对象池接口
    public virtual void F_隐藏()
    {
        _Data.F_隐藏();
        gameObject.SetActive(false);
    }

    public virtual void F_显示()
    {
        // A dead enemy stays inactive when the pool asks it to show.
        if (_Data._Is死亡)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        _Data.F_显示();
        ChangeState(EnemyStateName_Type.站立);
    }

    public virtual void F_重置()
    {
        _Data.F_重置死亡状态();
    }
    #endregion
    #region 状态
    public virtual void ChangeState(EnemyStateName_Type state)
    {
        if (_Data._Is死亡)
        {
            return;
        }
        if (_Data._Is虚幻)
        {
            return;
        }
        _FSM.ChangeState(state);
    }
    #endregion
}
