/*
 * Boss version of the enemy base. Init guards against running twice, builds the data, resets death
 * state, records the starting drag, lets the subclass register its states and starts in standing;
 * if the meeting dialogue has not fired yet, it blocks play and opens that dialogue after 0.2 s.
 * The first player contact shows the HP bar and switches to battle music once. On defeat, _Boss死亡
 * is raised before the death state. The pool hooks and LateUpdate do nothing here, and OnDestroy
 * removes the HP bar, restores the normal music and destroys the linked move-target and spawner
 * objects.
 */
using UnityEngine;
using BELTELIO;
using DG.Tweening;
public abstract class EnemyAI_Boss : EnemyAI_Base<EnemyAI_Boss, EnemyState_Boss, Enemy_StateData_Boss>, IBoss, IEnemy
{
    protected bool _已经进入初始化;
    /// <summary>
    /// Starts with an empty handler, so raising it needs no null check.
    /// </summary>
    public event System.Action _Boss死亡 = () => { };
    protected bool _已经触发BGM;

    public abstract void F_添加状态();
    public virtual Enum_对话类型 _对话类型_见面 => Enum_对话类型.Null;
    public virtual Enum_对话类型 _对话类型_死亡 => Enum_对话类型.Null;


    #region 初始化
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        Debug.Log($"初始化<<{name}>>开始");
        _已经进入初始化 = true;
        Debug.LogError("-------------------");
        var _ = _Data; //直接一次初始化了
        _Data.F_重置死亡状态();
        _Data.F_显示();
        _Data._StartDrag = _Data._Mono组件._Rb2D.drag;
        F_添加状态();
        ChangeState(EnemyStateName_Type.站立);
        if (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_获取对话是否已经触发(_对话类型_见面) == false)
        {
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(gameObject, this.GetHashCode(), 0.2f, () =>
            {
                GameManager._CanPlay = false;
                BELTELIO_MonoSingleton<UIManager>.Instance.F_触发对话(_对话类型_见面);
                BELTELIO_MonoSingleton<UIManager>.Instance.F_触发对话(_对话类型_见面);//打开第二次
            });
        }
        Debug.Log($"初始化<<{name}>>结束");
    }
    #endregion
    #region Unitt
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            _Data.F_Add_Target(collision.transform);
            _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);
            if (_已经触发BGM == false) //触发Boss音乐
            {
                _已经触发BGM = true;
                F_播放BossBGM();
            }
        }
    }

    #region 接口
    public virtual void F_播放BossBGM()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_云宫迅音_战斗();
    }
    public virtual void F_关闭BossBGM()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_黑神话_悟空();
    }
    protected void F_Action_Boss死亡()
    {
        _Boss死亡();
    }

    /// <summary>
    /// Same hit flow as the base but without the log line, and it raises _Boss死亡 before switching
    /// to the death state.
    /// </summary>
    public override void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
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
        _BeAttack_Pos = atk_Pos;
        _BeAttack_击退力度 = atk_击退力度;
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
            _Boss死亡();
            ChangeState(EnemyStateName_Type.死亡);
        }
        else
        {
            _Data._Curr僵直数值 += atk_僵直;
            if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
            {
                _Data._Curr僵直数值 = 0;
                _Data._Max僵直数值 += _Data._僵直数值增长;
                ChangeState(EnemyStateName_Type.受击);
            }
            else
            {
                _Data._Mono组件._Rb2D.velocity = 0.8f * _BeAttack_击退力度 * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0);
            }
        }
    }
    #endregion
    protected void OnCollisionEnter2D(Collision2D collision)
    {
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
    }
    /// <summary>
    /// While touching the player the boss's own velocity is zeroed every physics step, and the drag
    /// is restored.
    /// </summary>
    protected void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
            _Data._Mono组件._Rb2D.velocity = Vector2.zero;
        }
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
    }
    protected virtual void OnDestroy()
    {
        F_删除血条();
        F_关闭BossBGM();
        if (_Data._Mono组件._Tsf_移动目标 != null)
        {
            Destroy(_Data._Mono组件._Tsf_移动目标.gameObject);
        }
        if (_Data._Mono组件._僵尸生成器 != null)
        {
            Destroy(_Data._Mono组件._僵尸生成器.gameObject);
        }
    }
    public void F_删除血条()
    {
        // The reference is cleared, so a later call, for example from OnDestroy, does nothing.
        if (_Data._UI_BossHP != null)
        {
            Destroy(_Data._UI_BossHP.gameObject);
            _Data._UI_BossHP = null;
        }
    }

    /// <summary>
    /// Empty on purpose: the base pool behaviour of deactivating and re-showing does not apply to
    /// bosses.
    /// </summary>
    public override void F_隐藏()
    {
    }

    public override void F_显示()
    {
    }

    public override void F_重置()
    {
    }

    /// <summary>
    /// Empty override: the base per-frame UI positioning at _Tsf_HP is not done for bosses.
    /// </summary>
    protected override void LateUpdate()
    {

    }
    #endregion
}
