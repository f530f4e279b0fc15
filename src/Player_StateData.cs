/*
 * Holds the player's live stats and combat flags, and turns every change into events for the UI.
 * Stat setters clamp values, apply the GameManager cheat switches and raise the matching
 * EventArgs. The charge (蓄力) and bean (豆子) setters call each other, so a full bar becomes a bean
 * and the bar's maximum moves to the next stage. F_初始化属性 loads stats for the current level from
 * MyDataManager's player data. BeAttack routes incoming hits by priority, and the five skill
 * cooldowns are flags that timers keyed by fixed ids set back to true.
 */
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;

[System.Serializable]
public class Player_StateData : IStateData
{
    private PlayerController _mMono;

    /// <summary>
    /// 从Mono中获得 --玩家组件
    /// </summary>
    private PlayerMono组件 _mMono组件;

    #region 基础数值
    [Header("玩家基础数值")]
    /// <summary>
    /// 玩家最大等级
    /// </summary>
    [SerializeField]
    public int _mMax等级;
    /// <summary>
    /// 玩家等级
    /// </summary>
    [SerializeField]
    private int _mCurr等级;
    /// <summary>
    /// 玩家生命
    /// </summary>
    [SerializeField]
    private float _mMax生命;
    [SerializeField]
    private float _mCurr生命;

    /// <summary>
    /// 玩家法力
    /// </summary>
    [SerializeField]
    private float _mMax法力;
    [SerializeField]
    private float _mCurr法力;
    /// <summary>
    /// 玩家气力
    /// </summary>
    [SerializeField]
    private float _mMax气力;
    [SerializeField]
    private float _mCurr气力;
    /// <summary>
    /// Seconds left before stamina starts regenerating. Every write to _Curr气力 sets it back to
    /// _m气力_回转时间, and OnUpdate counts it down.
    /// </summary>
    [SerializeField]
    private float _气力回转timer;

    [SerializeField]
    private float _m攻击力;

    /// <summary>
    /// 玩家蓄力
    /// </summary>
    [SerializeField]
    private float _mMax蓄力;
    [SerializeField]
    private float _mCurr蓄力;

    /// <summary>
    /// Beans held, from 0 up to the cap from F_获取当前豆子上限. It is not serialized and is written only
    /// through _Curr豆子 or F_初始化属性.
    /// </summary>
    private int _mCurr豆子;

    /// <summary>
    /// 保留下一级经验
    /// </summary>
    [SerializeField]
    public float _mMax下一级所需经验;
    /// <summary>
    /// 保留当前级经验
    /// </summary>
    [SerializeField]
    private float _mCurr经验;

    #endregion

    #region 文本数值
    [Header("文本数值")]
    [SerializeField]
    private int _mMax酒;
    [SerializeField]
    private int _mCurr酒;


    /// <summary>
    /// 葫芦数量
    /// </summary>
    [SerializeField]
    private float _m葫芦_数量;
    /// <summary>
    /// 葫芦恢复
    /// </summary>
    [SerializeField]
    private float _m葫芦_恢复;
    /// <summary>
    /// 棍势一段
    /// </summary>
    [SerializeField]
    private float _m棍势_一段;
    /// <summary>
    /// 棍势二段
    /// </summary>
    [SerializeField]
    private float _m棍势_二段;
    /// <summary>
    /// 棍势三段
    /// </summary>
    [SerializeField]
    private float _m棍势_三段;
    /// <summary>
    /// 气力恢复速度
    /// </summary>
    [SerializeField]
    private float _m气力_恢复速度;
    /// <summary>
    /// 气力回转时间
    /// </summary>
    [SerializeField]
    private float _m气力_回转时间;

    /// <summary>
    /// Level thresholds for gaining the second and third bean, loaded in F_初始化属性.
    /// </summary>
    private int _第二豆等级;
    private int _第三豆等级;

    /// <summary>
    /// 当前豆子是否可以释放
    /// </summary>
    public int _释放豆子;

    /// <summary>
    /// 完美闪避释放恢复豆子的方法
    /// </summary>
    public bool _触发完美闪避;
    /// <summary>
    /// 受击且没有免疫的时候才开启受击
    /// </summary>
    public bool _可以受击;

    public bool _释放蓄力状态;

    public bool _化形状态;
    /// <summary>
    /// 开启时可以识破对方
    /// </summary>
    public bool _可以识破;
    /// <summary>
    /// 保留被打断的是将豆子保留，待之后再用
    /// </summary>
    public bool _能保留豆子;

    /// <summary>
    /// 判断是否识破
    /// </summary>
    public bool _成功识破;

    public bool _Is死亡;
    public bool _强制退出化形;

    /// <summary>
    /// 判断是否是聚形散气
    /// </summary>
    public bool _Is聚形散气;
    /// <summary>
    /// Dubug用
    /// </summary>
    public Player_StateName_Type 当前状态_仅显示;
    public float _CurrHeight;


    /// <summary>
    /// Unity播放剪辑对应的名字
    /// </summary>
    public Dictionary<string, float> _Dict_AniName_time;
    public Vector2 _Dir;
    /// <summary>
    /// 当前锁定 定身术 目标
    /// </summary>
    public I定身术 _定身目标;

    /// <summary>
    /// Cooldown-ready flags. They start false, are cleared by F_设置技能CD or F_重生技能CD, and are set
    /// back to true by the matching timer callback.
    /// </summary>
    private bool _mIsOk_定身术;
    private bool _mIsOk_聚形散气;
    private bool _mIsOk_身外身法;
    private bool _mIsOk_化形;
    private bool _mIsOk_精魄;
    [HideInInspector]
    /// <summary>
    /// 免疫远程
    /// </summary>
    public bool _Is免疫远程;

    public Player_StateName_Type _State_攻击连段_判定;
    public bool _重攻击衔接切手技;
    public float _State_攻击连段_判定Timer;
    #endregion

    /// <summary>
    /// 广智 生命
    /// </summary>
    public float _广智_生命值 = 200f;
    /// <summary>
    /// 广智 棍势
    /// </summary>
    public float _广智_棍式 = 100f;
    /// <summary>
    ///  广智_攻击力
    /// </summary>
    public float _广智_攻击力 = 10f;

    /// <summary>
    /// 朝向
    /// </summary>
    public bool _朝向右边 = true;

    /// <summary>
    /// 定身术Timer
    /// </summary>
    public int _定身术TimerID = 10001;
    /// <summary>
    /// 聚形散气Timer
    /// </summary>
    public int _聚形散气TimerID = 10002;
    /// <summary>
    /// 身外身法Timer
    /// </summary>
    public int _身外身法TimerID = 10003;
    /// <summary>
    ///  化形Timer
    /// </summary>
    public int _化形TimerID = 10004;
    /// <summary>
    ///  精魄Timer
    /// </summary>
    public int _精魄TimerID = 10005;

    /// <summary>
    /// 玩家是否可以侦测到
    /// </summary>
    public bool _可以被敌人发现
    {
        // The player cannot be detected while 聚形散气 is active or after death.
        get
        {
            if (_Is聚形散气)
                return false;
            if (_Is死亡)
                return false;
            return true;
        }
    }

    /// <summary>
    /// 蓄力的时候额外移动的速度
    /// </summary>
    public float _蓄力额外速度 { get; set; }

    public Player_StateData(PlayerController mono)
    {
        _mMono = mono;

        // This discarded read runs the lazy _Mono组件 getter, so a missing PlayerMono组件 or a null
        // controller throws during construction rather than later.
        _ = _Mono组件 == null;
    }

    public PlayerController _Mono
    {
        get
        {
            if (_mMono == null)
            {
                throw new System.Exception("_mMono为空！");
            }
            return _mMono;
        }
    }

    /// <summary>
    /// 从Mono中获得 --玩家组件
    /// </summary>
    public PlayerMono组件 _Mono组件
    {
        get
        {
            if (_mMono组件 == null)
            {
                // Fetched on first access and cached; later reads return the cached component.
                _mMono组件 = _Mono.GetComponent<PlayerMono组件>();
                if (_mMono组件 == null)
                {
                    throw new System.Exception("没有<<PlayerMono组件>>");
                }
            }
            return _mMono组件;
        }
    }

    /// <summary>
    /// 攻击力
    /// </summary>
    public float _攻击力 => _m攻击力 * (GameManager._10倍攻击 ? 10 : 1);

    /// <summary>
    /// 玩家最大生命
    /// </summary>
    public float _Max生命 => _mMax生命;

    /// <summary>
    /// 回血壶恢复量
    /// </summary>
    public float _葫芦_恢复 => _m葫芦_恢复;

    /// <summary>
    /// 技能释放判断
    /// </summary>
    public bool _IsOk_定身术
    {
        get
        {
            // The checks run in order: a locked skill fails silently, a cooling skill shows a 冷却中
            // tip, and too little mana shows a 法力不足 tip. Reading this property can therefore raise
            // UI prompts.
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_定身术)
                return false;
            if (!_mIsOk_定身术)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }
            // The cost comes from the skill's SO data. Mana exactly equal to the cost is enough.
            if (_Curr法力 < MyDataManager.F_Get_Player_技能(Eunm_Player_技能.定身术)._法力消耗)
            {
                EventArgs_Player状态提示.Trigger("法力不足!", _Mono组件._TipsUI);
                return false;
            }

            return true;
        }
    }
    /// <summary>
    /// 技能释放判断
    /// </summary>
    public bool _IsOk_聚形散气
    {
        get
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_聚形散气)
                return false;

            if (!_mIsOk_聚形散气)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }

            if (_Curr法力 < MyDataManager.F_Get_Player_技能(Eunm_Player_技能.聚形散气)._法力消耗)
            {
                EventArgs_Player状态提示.Trigger("法力不足!", _Mono组件._TipsUI);
                return false;
            }

            return true;
        }
    }
    /// <summary>
    /// 技能释放判断
    /// </summary>
    public bool _IsOk_身外身法
    {
        get
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_身外身法)
                return false;

            if (!_mIsOk_身外身法)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }

            if (_Curr法力 < MyDataManager.F_Get_Player_技能(Eunm_Player_技能.身外身法)._法力消耗)
            {
                EventArgs_Player状态提示.Trigger("法力不足!", _Mono组件._TipsUI);
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 技能释放判断
    /// </summary>
    public bool _IsOk_化形
    {
        get
        {
            // 化形 is checked only for unlock and cooldown, with no mana check; 精魄 below works the
            // same way.
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_化形_广智)
                return false;

            if (!_mIsOk_化形)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// 技能释放判断
    /// </summary>
    public bool _IsOk_精魄
    {
        get
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_精魄_幽魂)
                return false;

            if (!_mIsOk_精魄)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 设置所有技能CD
    /// </summary>
    public void F_设置技能CD(int id, float time)
    {
        // The old timer is removed first, so restarting a cooldown replaces it and no earlier
        // callback re-enables the skill early. An id that matches none of the five only removes
        // the timer.
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(id);

        if (id == _定身术TimerID)
        {
            _mIsOk_定身术 = false;
            BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_定身术CD(time);
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, id, time, () => { _mIsOk_定身术 = true; });
        }
        else if (id == _聚形散气TimerID)
        {
            _mIsOk_聚形散气 = false;
            BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_聚形散气CD(time);
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, id, time, () => { _mIsOk_聚形散气 = true; });
        }
        else if (id == _身外身法TimerID)
        {
            _mIsOk_身外身法 = false;
            BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_身外身法CD(time);
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, id, time, () => { _mIsOk_身外身法 = true; });
        }
        else if (id == _化形TimerID)
        {
            _mIsOk_化形 = false;
            BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_化形CD(time);
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, id, time, () => { _mIsOk_化形 = true; });
        }
        else if (id == _精魄TimerID)
        {
            _mIsOk_精魄 = false;
            BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_精魄CD(time);
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, id, time, () => { _mIsOk_精魄 = true; });
        }
    }

    /// <summary>
    /// 设置技能
    /// </summary>
    public void F_重生技能CD()
    {
        // After respawn every skill is locked for one second, and the UI shows that one-second
        // cooldown. Existing timers are removed first so none of them fires early.
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_定身术TimerID);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_聚形散气TimerID);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_身外身法TimerID);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_化形TimerID);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_精魄TimerID);

        _mIsOk_定身术 = false;
        _mIsOk_聚形散气 = false;
        _mIsOk_身外身法 = false;
        _mIsOk_化形 = false;
        _mIsOk_精魄 = false;

        float time = 1;
        BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_定身术CD(time);
        BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_聚形散气CD(time);
        BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_身外身法CD(time);
        BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_化形CD(time);
        BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_精魄CD(time);

        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _定身术TimerID, time, () => { _mIsOk_定身术 = true; });
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _聚形散气TimerID, time, () => { _mIsOk_聚形散气 = true; });
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _身外身法TimerID, time, () => { _mIsOk_身外身法 = true; });
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _化形TimerID, time, () => { _mIsOk_化形 = true; });
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _精魄TimerID, time, () => { _mIsOk_精魄 = true; });
    }

    #region 状态判断
    /// <summary>
    /// 受击处理
    /// </summary>
    public void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        // A ranged hit while immune to ranged attacks costs 5 stamina and spawns a spark at the
        // hit point, aimed from the hit toward the player. Nothing else about the hit applies.
        if (_Is免疫远程 & atk_Is远程)
        {
            _Curr气力 -= 5;
            Debug.LogError("格挡弓箭");
            C_特效_火花 c = GameObject.Instantiate(_Mono组件._特效_火花Prefab, atk_Pos, Quaternion.identity);
            c.F_Init(( (Vector2)_Mono组件.transform.position - atk_Pos).normalized);
            return;
        }

        // Hit position and knockback are stored on the controller before the later branches, so
        // they are set even when the hit is then read, dodged or ignored.
        _Mono._BeAttack_Pos = atk_Pos;
        _Mono._BeAttack_击退力度 = atk_击退力度;

        // Priority order: a successful read (识破) cancels the hit; otherwise a perfect dodge
        // switches state and refunds one bean. Neither path takes damage.
        if (_可以识破)
        {
            _Mono组件._PS_识破特效.Play();
            _成功识破 = true;
            return;
        }
        else if (_触发完美闪避)
        {
            _Mono.ChangeToState(Player_StateName_Type.完美闪避);
            _Curr豆子++;
            //恢复1豆
            return;
        }
        // When 可以受击 is false or the player is transformed, the hit has no further effect here.
        if (_可以受击 && !_化形状态)
        {
            // While releasing a charge the player takes 40% damage and is not staggered, so a 100
            // hit removes 40 health. Only health reaching 0 or less changes state, to 死亡.
            if (_释放蓄力状态)
            {
                _Curr生命 -= atk_生命 * 0.4f;
                if (_Curr生命 <= 0)
                {
                    _Mono.ChangeToState(Player_StateName_Type.死亡);
                }
                return;
            }
            // 聚形散气 likewise cuts damage to 60% and skips the 受击 state.
            if (_Is聚形散气)
            {
                _Curr生命 -= atk_生命 * 0.6f;
                if (_Curr生命 <= 0)
                {
                    _Mono.ChangeToState(Player_StateName_Type.死亡);
                }
                return;
            }

            Debug.LogError(string.Format("玩家被攻击<<{0}", atk_生命));
            _Curr生命 -= atk_生命;
            if (_Curr生命 > 0)
            {
                _Mono.ChangeToState(Player_StateName_Type.受击);
            }
            else
            {
                // Only this full-damage path raises EventArgs_Player_死亡; the reduced-damage paths
                // above only change state.
                _Mono.ChangeToState(Player_StateName_Type.死亡);
                EventArgs_Player_死亡.Trigger();

            }
        }
    }
    #endregion

    #region 数值变更
    /// <summary>
    /// 玩家等级
    /// </summary>
    public int _Curr等级
    {
        get { return _mCurr等级; }
        set
        {
            // The level is clamped to 0..max level and saved to MyDataManager. Stats are then
            // rebuilt with 游戏中升级 true, which refills health, mana and stamina, empties the bar,
            // and keeps experience, wine and beans.
            _mCurr等级 = Mathf.Clamp(value, 0, _mMax等级);
            BELTELIO_MonoSingleton<MyDataManager>.Instance._玩家等级 = _mCurr等级;
            F_初始化属性(true);
            F_触发所有事件();
            EventArgs_Player_等级_Change.Trigger(_mCurr等级);
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_等级();

        }
    }
    /// <summary>
    /// 玩家酒
    /// </summary>
    public int _Curr酒
    {
        get
        {
            // With 无限酒 the getter always reports full wine, while the stored count still changes
            // through the setter.
            if (GameManager._无限酒)
            {
                return _mMax酒;
            }
            return _mCurr酒;
        }
        set
        {
            _mCurr酒 = value;
            _mCurr酒 = Mathf.Clamp(_mCurr酒, 0, _mMax酒);
            EventArgs_Player_酒_Change.Trigger(_mCurr酒, 1, _mMax酒);
        }
    }
    /// <summary>
    /// 玩家生命
    /// </summary>
    public float _Curr生命
    {
        get { return _mCurr生命; }
        set
        {
            // In 无敌 mode every write becomes a full refill, so damage never lowers health.
            if (GameManager._无敌)
            {
                value = _mMax生命;
            }
            _mCurr生命 = value;
            // The lower bound is -0.01, not 0. The low-health event is true while health is under
            // 20% of max; for example 90 of 500 gives 0.18.
            _mCurr生命 = Mathf.Clamp(_mCurr生命, -0.01f, _mMax生命);
            EventArgs_Player状态提示_生命过低.Trigger(_mCurr生命 / _mMax生命 < 0.2f);
            EventArgs_Player_生命_Change.Trigger(_mCurr生命, 1, _mMax生命);
        }
    }
    /// <summary>
    /// 玩家法力值
    /// </summary>
    public float _Curr法力
    {
        get { return _mCurr法力; }
        set
        {
            _mCurr法力 = value;
            _mCurr法力 = Mathf.Clamp(_mCurr法力, -0.01f, _mMax法力);
            EventArgs_Player_法力_Change.Trigger(_mCurr法力, 1, _mMax法力);
        }
    }
    /// <summary>
    /// 玩家气力
    /// </summary>
    public float _Curr气力
    {
        get { return _mCurr气力; }
        set
        {
            // In 无限气力 mode any write refills stamina.
            if (GameManager._无限气力)
            {
                value = _mMax气力;
            }
            _mCurr气力 = value;
            // Any write, even a refill, restarts the regeneration delay.
            _气力回转timer = _m气力_回转时间;
            _mCurr气力 = Mathf.Clamp(_mCurr气力, -0.01f, _mMax气力);

            EventArgs_Player_气力_Change.Trigger(_mCurr气力, 1, _mMax气力);
        }
    }

    /// <summary>
    /// 玩家蓄力
    /// </summary>
    public float _Curr蓄力
    {
        get { return _mCurr蓄力; }
        set
        {
            _mCurr蓄力 = value;
            _mCurr蓄力 = Mathf.Clamp(_mCurr蓄力, -0.01f, _mMax蓄力);
            // A bar within 0.01 of full turns into one bean when beans are below the cap. The bean
            // setter then moves _mMax蓄力 to the next stage. If beans are still below the cap the
            // bar empties; reaching the cap leaves it full. Example with cap 3 and 1 bean: the bar
            // fills, beans become 2, the max becomes 棍势_三段 and the bar resets to 0.
            if (_mCurr蓄力 + 0.01f >= _mMax蓄力)
            {
                // _Curr豆子 reads 2 in 无限豆子 mode, and these comparisons use that value.
                if (_Curr豆子 != F_获取当前豆子上限())
                {
                    _Curr豆子++;
                    if (_Curr豆子 != F_获取当前豆子上限())
                    {
                        _mCurr蓄力 = 0;
                    }
                }
            }
            EventArgs_Player_蓄力_Change.Trigger(_mCurr蓄力, 1, _mMax蓄力);
        }
    }
    /// <summary>
    /// 玩家豆子
    /// </summary>
    public int _Curr豆子
    {
        get
        {
            if (GameManager._无限豆子)
                return 2;
            return _mCurr豆子;
        }
        set
        {
            // Writing the same count does nothing, so no events fire.
            if (_mCurr豆子 == value)
            {
                return;
            }
            int max_豆子 = F_获取当前豆子上限();
            // Spending one bean from a full set first empties the bar through _Curr蓄力, using the
            // old maximum. For example, with cap 2 and 2 beans, writing 1 sets the bar to 0.
            if (max_豆子 == _mCurr豆子)
            {
                if (value == (max_豆子 - 1))
                {
                    _Curr蓄力 = 0;
                }
            }

            _mCurr豆子 = value;
            // The count is clamped to 0..cap, and the bar's maximum follows it: 0 gives 棍势_一段, 1
            // gives 棍势_二段 if the cap is above 1, and 2 gives 棍势_三段 if the cap is above 2.
            // Otherwise the maximum keeps its previous value.
            _mCurr豆子 = Mathf.Clamp(_mCurr豆子, 0, max_豆子);
            if (_mCurr豆子 == 0)
            {
                _mMax蓄力 = _m棍势_一段;
            }
            else if (max_豆子 > 1 && _mCurr豆子 == 1)
            {
                _mMax蓄力 = _m棍势_二段;
            }
            else if (max_豆子 > 2 && _mCurr豆子 == 2)
            {
                _mMax蓄力 = _m棍势_三段;
            }

            // At the cap the bar is shown full at the current maximum.
            if (_mCurr豆子 == max_豆子)
            {

                _mCurr蓄力 = _mMax蓄力;
                EventArgs_Player_蓄力_Change.Trigger(_mCurr蓄力, 1, _mMax蓄力);
            }
            // The event's maximum is always 3, whatever the current cap.
            EventArgs_Player_豆子_Change.Trigger(_mCurr豆子, 1, 3);
        }
    }
    #endregion

    #region
    /// <summary>
    /// 初始化组件
    /// </summary>
    public void F_初始化组件()
    {
        // Player_蓄力特效 subscribes to bean changes here, and the attack checker takes the
        // controller's faction.
        _Mono组件._Player_蓄力特效.F_Init(this);
        _Mono组件._C_攻击判断._阵营 = _Mono._阵营;

        _Dict_AniName_time = new Dictionary<string, float>();
        foreach (AnimationClip clip in _Mono组件._Ani.runtimeAnimatorController.animationClips)
        {
            // Maps each animator clip name to its length in seconds; TryAdd keeps the first clip
            // when names repeat.
            _Dict_AniName_time.TryAdd(clip.name, clip.length);
        }
        // Keeps the debug field 当前状态_仅显示 in step with the state machine.
        _Mono._FSM.OnStateChange += (last, now) => { 当前状态_仅显示 = now;  };
    }
    public void F_初始化属性(bool 游戏中升级 = false)
    {
        // Combat flags return to their start values on every call, level-ups included.
        _释放豆子 = 0;
        _触发完美闪避 = false;
        _可以受击 = true;
        _释放蓄力状态 = false;

        _可以识破 = false;
        _能保留豆子 = false;
        _成功识破 = false;
        _Is死亡 = false;
        _Is聚形散气 = false;

        _重攻击衔接切手技 = false;

        _朝向右边 = true;
        _Mono.transform.localScale = new Vector3(1, 1, 1);

        _State_攻击连段_判定 = Player_StateName_Type.轻棍1;
        _State_攻击连段_判定Timer = 0;


        SO_Data_Player _Data_Player = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_Player;
        // The max level is the last index of the level table, so clamping _mCurr等级 keeps the
        // lookup below in range.
        _mMax等级 = _Data_Player._List_等级对应数值.Count - 1;
        _mCurr等级 = BELTELIO_MonoSingleton<MyDataManager>.Instance._玩家等级;
        _mCurr等级 = Mathf.Clamp(_mCurr等级, 0, _mMax等级);

        _mMax酒 = _Data_Player._葫芦_数量;
        _m葫芦_恢复 = _Data_Player._葫芦_恢复;
        _m棍势_一段 = _Data_Player._棍势_一段;
        _m棍势_二段 = _Data_Player._棍势_二段;
        _m棍势_三段 = _Data_Player._棍势_三段;
        _m气力_恢复速度 = _Data_Player._气力_恢复速度;
        _m气力_回转时间 = _Data_Player._气力_回转时间;
        _第二豆等级 = _Data_Player._第二豆等级;
        _第三豆等级 = _Data_Player._第三豆等级;
        _广智_生命值 = _Data_Player._广智_生命值;
        _广智_棍式 = _Data_Player._广智_棍势;
        _广智_攻击力 = _Data_Player._广智_攻击力;

        SO_Item_Player_等级数值 so = _Data_Player._List_等级对应数值[_mCurr等级];
        // Max health is the level's value times MyDataManager's _已三连. Current health, mana and
        // stamina are set to their maxima.
        _mMax生命 = so._生命 * BELTELIO_MonoSingleton<MyDataManager>.Instance._已三连;
        _mCurr生命 = _mMax生命;
        _mMax法力 = so._法力;
        _mCurr法力 = _mMax法力;
        _mMax气力 = so._气力;
        _mCurr气力 = _mMax气力;
        _m攻击力 = so._攻击力;
        _蓄力额外速度 = so._蓄力额外速度;
        _mMax下一级所需经验 = so._下一级所需经验;


        // A level-up keeps the charge levels, so the bar's maximum follows the next one as _Curr豆子 sets it.
        int 豆子 = 游戏中升级 ? Mathf.Clamp(_mCurr豆子, 0, F_获取当前豆子上限() - 1) : 0;
        // Trace: with a new cap of 3 and 2 beans held, the stage is 棍势_三段. A fresh start always
        // uses 棍势_一段.
        _mMax蓄力 = 豆子 == 0 ? _m棍势_一段 : 豆子 == 1 ? _m棍势_二段 : _m棍势_三段;
        // Backing fields are written directly here, so no change events fire; the level setter
        // sends them afterwards through F_触发所有事件.
        _mCurr蓄力 = 0;

        if (!游戏中升级)
        {
            _mCurr蓄力 = 0;
            _mCurr豆子 = 0;

            // Only a fresh start loads saved experience and refills wine.
            _mCurr经验 = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._Player经验;
            _mCurr酒 = _mMax酒;
            Debug.Log(string.Format("_Player经验<<{0}", BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._Player经验));
            Debug.Log(string.Format("_Player经验<<{0}", _mCurr经验));
        }
    }

    /// <summary>
    /// Pushes every current value to listeners; the transformation bars get fixed values.
    /// </summary>
    public void F_触发所有事件()
    {
        EventArgs_Player_等级_Change.Trigger(_mCurr等级);
        EventArgs_Player_酒_Change.Trigger(_mCurr酒, 1, _mMax酒);
        EventArgs_Player_生命_Change.Trigger(_mCurr生命, 1, _mMax生命);
        EventArgs_Player_法力_Change.Trigger(_mCurr法力, 1, _mMax法力);
        EventArgs_Player_气力_Change.Trigger(_mCurr气力, 1, _mMax气力);
        EventArgs_Player_蓄力_Change.Trigger(_mCurr蓄力, 1, _mMax蓄力);
        EventArgs_Player_豆子_Change.Trigger(_mCurr豆子, 1, 3);
        EventArgs_Player_经验_Change.Trigger(_mCurr经验, 0, _mMax下一级所需经验);
        EventArgs_Player_豆子_Change.Trigger(_mCurr豆子, 1, 3);
        EventArgs_Player状态提示_生命过低.Trigger(_mCurr生命 / _mMax生命 < 0.2f);
        EventArgs_Player_化形_生命_Change.Trigger(1, 1, 1);
        EventArgs_Player_化形_神力_Change.Trigger(1, 1, 1);
        EventArgs_Player_化形_蓄力_Change.Trigger(0, 1, 1);
    }
    private int F_获取当前豆子上限()
    {
        // The third threshold is tested first. For example, with 第二豆等级 3 and 第三豆等级 6, level 4
        // gives 2 and level 7 gives 3.
        if (_Curr等级 >= _第三豆等级)
            return 3;
        else if (_Curr等级 >= _第二豆等级)
        {
            return 2;
        }
        return 1;
    }
    #endregion
    #region 数值变化事件
    public void F_增加经验(float val)
    {
        // No experience is gained at max level.
        if (_Curr等级 == _mMax等级)
        {
            return;
        }
        _mCurr经验 += val;
        // At most one level is gained per call, and the surplus carries over: 80 + 50 with 100
        // needed leaves 30. The level setter reloads stats, so the event below already carries the
        // new level's requirement.
        if (_mCurr经验 >= _mMax下一级所需经验)
        {
            Debug.LogError("======升级======");
            _mCurr经验 -= _mMax下一级所需经验;
            _Curr等级++;
        }
        EventArgs_Player_经验_Change.Trigger(_mCurr经验, val, _mMax下一级所需经验);
        BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._Player经验 = _mCurr经验;
        // Experience is saved on every gain.
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_保存数据();
    }

    public void OnUpdate()
    {
        // Regeneration adds 恢复速度 per second, for example 20 × 0.5 s = 10. It writes the field
        // directly, so the delay timer is not restarted, and the lower bound of 0 lifts the -0.01
        // that the setter allows.
        if (_气力回转timer <= 0)
        {
            if (_mCurr气力 < _mMax气力)
            {
                _mCurr气力 += Time.deltaTime * _m气力_恢复速度;
                _mCurr气力 = Mathf.Clamp(_mCurr气力, 0, _mMax气力);
                EventArgs_Player_气力_Change.Trigger(_mCurr气力, 1, _mMax气力);
            }
        }
        else
        {
            _气力回转timer -= Time.deltaTime;
        }
    }
    #endregion

}
