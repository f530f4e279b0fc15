/*
 * Outer player state for the 广智 transformation. Init builds a table of clip lengths and an inner
 * state machine of eight sub-states, all sharing this object. Input, per-frame updates and hits
 * are forwarded to the current sub-state, which switches only through F_广智_ChangeState. The form
 * keeps its own 生命, 神力 and 蓄力, and each property raises a UI event on every set. 神力 drains with
 * frame time and attack costs, and F_退出化形 returns the outer machine to 正常移动.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System.Xml.Serialization;
using QFramework;
using BELTELIO;
using Cysharp.Threading.Tasks;

public class PlayerState_广智救我 : Player_StateBase
{
    /// <summary>
    /// Combo window in seconds. When it counts past zero, the light combo restarts at 横扫.
    /// </summary>
    public float _广智State_攻击连段_判定Timer = 0;
    public int _轻攻击序号 = 0;
    BELTELIO_FSM<TypeName_广智, PlayerState_广智_Base> _FSM_广智;

    // 动画 时间
    public Dictionary<string, float> _Dict_Anis_name_time;

    // 状态字段
    private float _mCurr生命;

    // 状态字段
    private float _mCurr神力;

    // 状态字段
    private float _mCurr蓄力;


    float _广智_攻击力;

    float _mMax生命;
    float _mMax神力;
    float _mMax蓄力;
    public bool _释放蓄力状态 = false;
    public bool _不可受击状态 = false;
    /// <summary>
    /// 记录拖拽
    /// </summary>
    public float _EnterDrag;

    public Enum_广智_重攻击 _重击选项;

    public PlayerState_广智救我()
    {
        _Data_Player_技能 = MyDataManager.F_Get_Player_技能(Eunm_Player_技能.化形_广智);
    }

    public override Player_StateBase Init(Player_StateData data)
    {
        base.Init(data);
        _Mono组件._Mono组件_广智._C_攻击判断._阵营 = _Mono._阵营;
        _Mono组件._Mono组件_广智._C_攻击判断._伤害 = 20;

        _Dict_Anis_name_time = new Dictionary<string, float>();
        foreach (var item in _Mono组件._Mono组件_广智._Ani.runtimeAnimatorController.animationClips)
        {
            // When two clips share a name, TryAdd keeps the first instead of throwing.
            _Dict_Anis_name_time.TryAdd(item.name, item.length);
        }

        _FSM_广智 = new BELTELIO_FSM<TypeName_广智, PlayerState_广智_Base>();
        _FSM_广智.AddState(TypeName_广智.正常移动, new PlayerState_广智_正常移动().Init(this));

        _FSM_广智.AddState(TypeName_广智.受击, new PlayerState_广智_受击().Init(this));

        _FSM_广智.AddState(TypeName_广智.轻攻击, new PlayerState_广智_轻攻击().Init(this));

        _FSM_广智.AddState(TypeName_广智.重攻击, new PlayerState_广智_重攻击().Init(this));

        _FSM_广智.AddState(TypeName_广智.闪避, new PlayerState_广智_闪避().Init(this));

        _FSM_广智.AddState(TypeName_广智.闪避接重击, new PlayerState_广智_闪避接重击().Init(this));

        _FSM_广智.AddState(TypeName_广智.时间结束, new PlayerState_广智_时间结束().Init(this));

        _FSM_广智.AddState(TypeName_广智.死亡, new PlayerState_广智_死亡().Init(this));




        _mMax生命 = _Data._广智_生命值;
        // Max 神力 is the skill's duration. With no attacks, a 20-second duration lasts 20 seconds
        // of frame time.
        _mMax神力 = _Data_Player_技能._持续时间;
        _mMax蓄力 = _Data._广智_棍式;
        _广智_攻击力 = _Data._广智_攻击力;
        return this;
    }

    public override void OnEnter()
    {
        BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame._InGame_Main.F_化形_广智(true);
        // Saved so sub-states that zero the drag can restore it; OnExit also puts it back.
        _EnterDrag = _Rb2D.drag;
        _mCurr生命 = _mMax生命;
        _mCurr神力 = _mMax神力;
        _mCurr蓄力 = 0;
        _释放蓄力状态 = false;
        _不可受击状态 = false;
        _Data._强制退出化形 = false;
        _重击选项 = Enum_广智_重攻击.普通;

        _Data.F_设置技能CD(_Data._化形TimerID, 1);
        Vector2 pos = _Mono组件.transform.position;
        Object.Instantiate(_Mono组件._GO_烟雾特效Prefab, pos + new Vector2(0, 1.15f), Quaternion.identity);
        // Hides the normal model and shows 广智 in its place; OnExit reverses both.
        _Mono组件._SR_Model.SetAlpha(0);
        _Mono组件._Mono组件_广智.gameObject.SetActive(true);
        _Mono组件._Mono组件_广智._Ani.Play("站立");

        EventArgs_Player_化形_生命_Change.Trigger(_mCurr生命, 1f, _mMax生命);
        EventArgs_Player_化形_神力_Change.Trigger(_mCurr神力, 1f, _mMax神力);
        EventArgs_Player_化形_蓄力_Change.Trigger(_mCurr蓄力, 1f, _mMax蓄力);
        AudioManager.Instance.F_Play_SFX_玩家_变身广智();
        AudioManager.Instance.F_Play_BGM_广智BGM();

        _轻攻击序号 = 1;
        F_广智_ChangeState(TypeName_广智.正常移动);
    }

    public override void OnExit()
    {
        BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame._InGame_Main.F_化形_广智(false);
        AudioManager.Instance.F_Play_BGM_黑神话_悟空();

        _Data.F_设置技能CD(_Data._化形TimerID, _Data_Player_技能._冷却时间);
        _Rb2D.drag = _EnterDrag;
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._Mono组件_广智.gameObject.SetActive(false);

        // Re-evaluates the low-health hint from the main player's health, since the transformed 生命
        // setter was raising the same event.
        EventArgs_Player状态提示_生命过低.Trigger(_Data._Curr生命 / _Data._Max生命 < 0.2f);


        // Smoke is spawned only on a normal exit, not when _强制退出化形 is set.
        if (_Data._强制退出化形 == false)
        {
            Vector2 pos = _Mono组件.transform.position;
            Object.Instantiate(_Mono组件._GO_烟雾特效Prefab, pos + new Vector2(0, 1.15f), Quaternion.identity);
        }
    }
    public override void OnUpdate()
    {
        _FSM_广智.currState.OnUpdate();
        // Drains one point per second; 正常移动 ends the form when 神力 reaches zero.
        _Curr神力 -= Time.deltaTime;

        if (_广智State_攻击连段_判定Timer > 0)
        {
            _广智State_攻击连段_判定Timer -= Time.deltaTime;
            if (_广智State_攻击连段_判定Timer <= 0)
            {
                _轻攻击序号 = 1;
            }
        }
    }

    public override void F_轻攻击()
    {
        _FSM_广智.currState.F_轻攻击();
    }


    public override void F_重攻击Down()
    {
        _FSM_广智.currState.F_重攻击Down();
    }

    public override void F_翻滚()
    {
        _FSM_广智.currState.F_翻滚();
    }

    public override void F_化形()
    {
        Debug.LogError("尝试释放>>>>>广智救我");
        // Forwards only while the skill reports ready; from 正常移动 the forward ends the
        // transformation.
        if (_Data._IsOk_化形)
        {
            _FSM_广智.currState.F_化形();
        }
        else
        {
            EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
            Debug.LogError("化形 在冷却 或 未解锁");
        }
    }

    /// <summary>
    /// 受击
    /// </summary>
    public override void F_受击(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        if (_不可受击状态)
        {
            return;
        }
        // Stored on the player so the 受击 sub-state can compute knockback and facing.
        _Mono._BeAttack_Pos = atk_Pos;
        _Mono._BeAttack_击退力度 = atk_击退力度;

        // During a charged move, damage is scaled to 40% and no hit-reaction state starts; for
        // example, a 50-point hit removes 20.
        if (_释放蓄力状态)
        {
            _Curr生命 -= atk_生命 * 0.4f;// 广智不再硬直
            if (_Curr生命 <= 0)
            {
                F_退出化形();
            }
        }
        else
        {
            _Curr生命 -= atk_生命;
            if (_Curr生命 <= 0)
            {
                F_退出化形();
                // Leaving the form first means the 受击 switch below is skipped.
                return;
            }
            F_广智_ChangeState(TypeName_广智.受击);
        }
    }



    public void F_设置攻击()
    {
        // Damage is base attack times the move's multiplier; for example, 30 × 1.5 gives 45. The
        // move's 气力消耗 is also taken from 神力, so attacks shorten the form.
        _Mono组件._Mono组件_广智._C_攻击判断._伤害 = _广智_攻击力 * _Data_Player_招式系数._伤害系数;
        _Mono组件._Mono组件_广智._C_攻击判断._僵直伤害 = _Data_Player_招式系数._僵直伤害;
        _Mono组件._Mono组件_广智._C_攻击判断._击退力度 = _Data_Player_招式系数._击退力度;
        _Curr神力 -= _Data_Player_招式系数._气力消耗;
    }

    // 广智相关方法
    /// <summary>
    /// 请通过这个方法去尝试切换状态
    /// </summary>
    public virtual void F_广智_ChangeState(TypeName_广智 typeName_广智)
    {
        _FSM_广智.ChangeState(typeName_广智);
    }

    public float _Curr生命
    {
        get => _mCurr生命;
        set
        {
            _mCurr生命 = value;
            // Every change re-evaluates the low-health hint at below 20% of max; for example, 19
            // of 100 triggers it.
            EventArgs_Player状态提示_生命过低.Trigger(_mCurr生命 / _mMax生命 < 0.2f);

            EventArgs_Player_化形_生命_Change.Trigger(_mCurr生命, 1f, _mMax生命);
        }
    }

    public float _Curr神力
    {
        get => _mCurr神力;
        set
        {
            _mCurr神力 = value;
            EventArgs_Player_化形_神力_Change.Trigger(_mCurr神力, 1f, _mMax神力);
        }
    }
    public float _Curr蓄力
    {
        get => _mCurr蓄力;
        set
        {
            _mCurr蓄力 = value;
            EventArgs_Player_化形_蓄力_Change.Trigger(_mCurr蓄力, 1f, _mMax蓄力);
        }
    }


    public bool _Can大招
    {
        get
        {
            // The 0.2 tolerance lets a nearly full bar count: with a max of 100, 99.8 is enough.
            return _mCurr蓄力 >= _mMax蓄力 - 0.2f;
        }
    }
    public void F_退出化形()
    {
        // Leaves the form by switching the outer state machine to 正常移动.
        ChangeState(Player_StateName_Type.正常移动);
    }


}
