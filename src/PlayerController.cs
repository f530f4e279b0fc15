/*
 * Runs the player character of a 2D action game through a finite-state machine whose states all
 * share one lazily built Player_StateData. PlayerController creates that data and registers the
 * states in Init, which Start calls once. It then passes each input key event and each incoming
 * hit to whichever state is current. Each state sets animation, velocity, _Timer and _NextState on
 * entry and moves on through ChangeState, which checks stamina cost, or ChangeToState, which
 * forces the switch. Map-change and return-home events reset a living player to 正常移动, and every
 * input handler does nothing while play is paused, blocked or the player is dead.
 */
using System.Collections;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour, IBeAttack
{
    /// <summary>
    /// States are keyed by Player_StateName_Type and filled by F_初始化状态, so a switch to a key that
    /// was never added fails.
    /// </summary>
    public BELTELIO_FSM<Player_StateName_Type, Player_StateBase> _FSM = new BELTELIO_FSM<Player_StateName_Type, Player_StateBase>();

    #region 实现攻击接口
    /// <summary>
    /// Read by PlayerState_受击.OnEnter to push the player away from this point.
    /// </summary>
    public Vector2 _BeAttack_Pos { get; set; }
    public float _BeAttack_击退力度 { get; set; }
    /// <summary>
    /// Set by the 棍花 state on entry and cleared on its exit; the AK and 正常移动 states also clear it
    /// on entry.
    /// </summary>
    public bool _m被反弹;
    public bool _开启反弹弹道 => _m被反弹;
    /// <summary>
    /// Faction is fixed at 1; any assignment is ignored and only logs an error.
    /// </summary>
    public int _阵营 { get => 1; set { Debug.LogError("WTF??????"); } }
    /// <summary>
    /// Immunity only zeroes the health damage, so stagger and knockback still reach the state.
    /// While the player cannot act, the whole hit is dropped. Drag is raised to 5 before the
    /// current state reacts, so any knockback velocity that state sets slows down quickly.
    /// </summary>
    public void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        if (GameManager._免疫伤害) atk_生命 = 0f;
        if (!_能否操作) return;
        _Data._Mono组件._Rb2D.drag = 5f;
        _FSM.currState.F_受击(atk_生命, atk_僵直, atk_击退力度, atk_Pos, atk_Is远程);
    }
    #endregion

    #region 数据

    [SerializeField] Player_StateData _mData;
    public bool _首次更新Data = true;
    /// <summary>
    /// _首次更新Data starts true, so the first read replaces any serialized _mData with a fresh
    /// instance bound to this controller. Setting the flag true again forces a rebuild on the next
    /// read.
    /// </summary>
    public Player_StateData _Data
    {
        get
        {
            if (_首次更新Data || _mData == null)
            {
                _首次更新Data = false;
                _mData = new(this);
            }
            return _mData;
        }
    }
    bool _已经进入初始化;
    bool _已经注册交互;
    public bool _可以被敌人发现 => _Data._可以被敌人发现;
    /// <summary>
    /// Used as the gate for Update, BeAttack and every input handler.
    /// </summary>
    bool _能否操作 => GameManager._CanPlay && !_Data._Is死亡 && !GameManager._暂停游戏;
    #endregion

    /// <summary>
    /// Returns null on a repeat call so that Start registers the player with GameManager only after
    /// the first initialisation. Data setup runs before F_初始化状态 because every state's Init receives
    /// the same _Data.
    /// </summary>
    public PlayerController Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log($"玩家>>已经初始化！");
            return null;
        }
        Debug.Log($"初始化玩家>>>");
        _已经进入初始化 = true;
        _ = _Data;//使数据实例化
        _Data.F_初始化组件();
        _Data.F_初始化属性();
        _Data.F_触发所有事件();
        F_初始化状态();
        Debug.Log($"<<<初始化玩家结束");
        return this;
    }
    void Start()
    {
        // Init returning null converts to false through Unity's object bool, which skips the
        // GameManager registration.
        if (Init())
        {
            //Player还未实例化完，必须放在Start中
            BELTELIO_MonoSingleton<GameManager>.Instance._PC = this;
        }

        // Both events go to one handler, so changing map and going back to the main page reset the
        // player the same way.
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_切换地图._EventID, F_切换场景_PlayerTo正常移动);
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_回到主页._EventID, F_切换场景_PlayerTo正常移动);

    }

    /// <summary>
    /// A dead player is left alone. Otherwise data events fire again, shape-shifting is flagged to
    /// end, and the switch to 正常移动 is forced so that no stamina check can block it.
    /// </summary>
    public void F_切换场景_PlayerTo正常移动(BELTELIO_EventArgs args)
    {
        if (_Data._Is死亡) return;
        _Data.F_触发所有事件();
        _Data._强制退出化形 = true;
        ChangeToState(Player_StateName_Type.正常移动);
    }

    void F_初始化状态()
    {
        _FSM.AddState(Player_StateName_Type.正常移动, new PlayerState_正常移动().Init(_Data));
        _FSM.AddState(Player_StateName_Type.跳跃重击, new PlayerState_跳跃重击().Init(_Data));
        _FSM.AddState(Player_StateName_Type.完美闪避, new PlayerState_完美闪避().Init(_Data));
        _FSM.AddState(Player_StateName_Type.释放蓄力, new PlayerState_释放蓄力().Init(_Data));
        _FSM.AddState(Player_StateName_Type.聚形散气, new PlayerState_聚形散气().Init(_Data));
        // The 猴子猴孙 key is backed by PlayerState_身外身法.
        _FSM.AddState(Player_StateName_Type.猴子猴孙, new PlayerState_身外身法().Init(_Data));
        _FSM.AddState(Player_StateName_Type.广智救我, new PlayerState_广智救我().Init(_Data));
        _FSM.AddState(Player_StateName_Type.破隐一击, new PlayerState_破隐一击().Init(_Data));
        _FSM.AddState(Player_StateName_Type.破棍式, new PlayerState_破棍式().Init(_Data));
        _FSM.AddState(Player_StateName_Type.斩棍式, new PlayerState_斩棍式().Init(_Data));
        _FSM.AddState(Player_StateName_Type.定身术, new PlayerState_定身术().Init(_Data));
        _FSM.AddState(Player_StateName_Type.轻棍1, new PlayerState_轻棍1().Init(_Data));
        _FSM.AddState(Player_StateName_Type.轻棍2, new PlayerState_轻棍2().Init(_Data));
        _FSM.AddState(Player_StateName_Type.轻棍3, new PlayerState_轻棍3().Init(_Data));
        _FSM.AddState(Player_StateName_Type.棍花, new PlayerState_棍花().Init(_Data));
        _FSM.AddState(Player_StateName_Type.跳跃, new PlayerState_跳跃().Init(_Data));
        _FSM.AddState(Player_StateName_Type.受击, new PlayerState_受击().Init(_Data));
        _FSM.AddState(Player_StateName_Type.翻滚, new PlayerState_翻滚().Init(_Data));
        _FSM.AddState(Player_StateName_Type.蓄力, new PlayerState_蓄力().Init(_Data));
        _FSM.AddState(Player_StateName_Type.喝酒, new PlayerState_喝酒().Init(_Data));
        _FSM.AddState(Player_StateName_Type.死亡, new PlayerState_死亡().Init(_Data));
        _FSM.AddState(Player_StateName_Type.打坐, new PlayerState_打坐().Init(_Data));
        _FSM.AddState(Player_StateName_Type.精魄, new PlayerState_精魄().Init(_Data));
    }
    /// <summary>
    /// Moves the Rigidbody2D directly, whereas F_打坐 sets the transform.
    /// </summary>
    public void F_SetPos(Vector2 pos)
    {
        _Data._Mono组件._Rb2D.position = pos;
    }

    void F_触发切换场景()
    {
        // A dead player keeps the death state across a scene switch.
        if (_FSM.currStateName == Player_StateName_Type.死亡) return;
        _Data._能保留豆子 = true;
        ChangeToState(Player_StateName_Type.正常移动);
    }


    public void F_打坐(Vector2 pos)
    {
        transform.position = pos;
        ChangeToState(Player_StateName_Type.打坐);
    }
    /// <summary>
    /// Forced switch with no resource check; used for hits, resets and combo steps.
    /// </summary>
    public void ChangeToState(Player_StateName_Type state) => _FSM.ChangeState(state);//受击时强制切换
    /// <summary>
    /// Refuses a state whose stamina cost is above current stamina. Example: cost 20 and 15 stamina
    /// left plays the exhaustion sound, shows "气力不足!" and falls back to 正常移动. A cost of 0 or less
    /// skips the check.
    /// </summary>
    public void ChangeState(Player_StateName_Type state)//正常切换
    {
        if (_FSM.states.TryGetValue(state, out Player_StateBase newState))
        {
            //以下条件内切换不了
            if (newState._Data_Player_招式系数._气力消耗 > 0 && _Data._Curr气力 < newState._Data_Player_招式系数._气力消耗)
            {
                Debug.LogError($"气力不足，无法切换:" + state.ToString());
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_力竭();
                EventArgs_Player状态提示.Trigger("气力不足!", _Data._Mono组件._TipsUI);
                _FSM.ChangeState(Player_StateName_Type.正常移动);
                return;
            }
            _FSM.ChangeState(state);
        }
        else Debug.LogError($"无法切换到:" + state.ToString());

    }

    /// <summary>
    /// Returning early while the player cannot act also freezes the combo timer and the state
    /// machine during pauses.
    /// </summary>
    void Update()
    {
        if (!_能否操作) return;
        //衔接切手技的计时
        if (_Data._State_攻击连段_判定Timer > 0)
        {
            _Data._State_攻击连段_判定Timer -= Time.deltaTime;
            if (_Data._State_攻击连段_判定Timer <= 0)
            {
                _Data._State_攻击连段_判定 = Player_StateName_Type.轻棍1;
                _Data._重攻击衔接切手技 = false;
            }
        }
        _FSM.OnUpdate();
        _Data.OnUpdate();
    }

    /// <summary>
    /// Vertical input is halved before normalising, so diagonal input (1,1) becomes (1,0.5) and
    /// then about (0.894,0.447). Velocity eases toward speed*_Dir by deltaTime*20 per frame, about
    /// one third at 60 fps. Returns false when there is no input, and _Dir is then the zero vector.
    /// </summary>
    public bool F_PlayerMove(float speed, bool can转向 = true)
    {
        float x = MyInputManager.Horizontal;
        float y = MyInputManager.Vertical / 2f;
        _Data._Dir = new Vector2(x, y).normalized;
        _Data._Mono组件._Rb2D.velocity = Vector2.Lerp(_Data._Mono组件._Rb2D.velocity, speed * _Data._Dir, Time.deltaTime * 20f);
        if (can转向)
            F_玩家转向(x);
        if (x == 0 && y == 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Facing is flipped through localScale.x; an x of 0 keeps the current facing.
    /// </summary>
    public void F_玩家转向(float x)
    {
        if (x > 0 && !_Data._朝向右边)
        {
            _Data._朝向右边 = true;
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (x < 0 && _Data._朝向右边)
        {
            _Data._朝向右边 = false;
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    /// <summary>
    /// Hides the 广智 shape-shift UI, then restores attributes and skill cooldowns before forcing
    /// 正常移动.
    /// </summary>
    public void F_重置状态()
    {
        BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame._InGame_Main.F_化形_广智(false);
        _Data.F_初始化属性();
        _Data.F_触发所有事件();
        _Data.F_重生技能CD();
        ChangeToState(Player_StateName_Type.正常移动);
    }

    #region 交互事件
    /// <summary>
    /// The flag stops a second call from adding each handler twice; F_注销交互事件 removes exactly the
    /// same set.
    /// </summary>
    public void F_注册交互事件()
    {
        if (_已经注册交互) return;
        _已经注册交互 = true;
        MyInputManager.Instance._Key_Down_饮酒 += F_喝酒;
        MyInputManager.Instance._Key_Down_定身术 += F_定身术;
        MyInputManager.Instance._Key_Down_隐身 += F_隐身;
        MyInputManager.Instance._Key_Down_猴子猴孙 += F_猴子猴孙;
        MyInputManager.Instance._Key_Down_化形 += F_化形;
        MyInputManager.Instance._Key_Down_精魄 += F_精魄;
        MyInputManager.Instance._Key_Down_跳跃 += F_跳跃;
        MyInputManager.Instance._Key_Down_轻攻击 += F_轻攻击;
        MyInputManager.Instance._Key_Down_翻滚 += F_翻滚;
        MyInputManager.Instance._Key_Down_棍花 += F_棍花Down;
        MyInputManager.Instance._Key_Up_棍花 += F_棍花Up;
        MyInputManager.Instance._Key_Down_重攻击 += F_重攻击Down;
        MyInputManager.Instance._Key_Up_重攻击 += F_重攻击Up;
        MyInputManager.Instance._Key_Down_AK += F_装备AK;

    }

    public void F_注销交互事件()
    {
        if (!_已经注册交互) return;
        _已经注册交互 = false;
        MyInputManager.Instance._Key_Down_饮酒 -= F_喝酒;
        MyInputManager.Instance._Key_Down_定身术 -= F_定身术;
        MyInputManager.Instance._Key_Down_隐身 -= F_隐身;
        MyInputManager.Instance._Key_Down_猴子猴孙 -= F_猴子猴孙;
        MyInputManager.Instance._Key_Down_化形 -= F_化形;
        MyInputManager.Instance._Key_Down_精魄 -= F_精魄;
        MyInputManager.Instance._Key_Down_跳跃 -= F_跳跃;
        MyInputManager.Instance._Key_Down_轻攻击 -= F_轻攻击;
        MyInputManager.Instance._Key_Down_翻滚 -= F_翻滚;
        MyInputManager.Instance._Key_Down_棍花 -= F_棍花Down;
        MyInputManager.Instance._Key_Up_棍花 -= F_棍花Up;
        MyInputManager.Instance._Key_Down_重攻击 -= F_重攻击Down;
        MyInputManager.Instance._Key_Up_重攻击 -= F_重攻击Up;
        MyInputManager.Instance._Key_Down_AK -= F_装备AK;
    }
    /// <summary>
    /// Each handler below checks _能否操作 and then passes the key to the current state, which decides
    /// whether that input does anything there.
    /// </summary>
    public void F_喝酒()
    {
        if (!_能否操作) return;
        _FSM.currState.F_喝酒();
    }
    public void F_定身术()
    {
        if (!_能否操作) return;
        _FSM.currState.F_定身术();
    }
    public void F_隐身()
    {
        if (!_能否操作) return;
        _FSM.currState.F_隐身();
    }
    public void F_猴子猴孙()
    {
        if (!_能否操作) return;
        _FSM.currState.F_猴子猴孙();
    }
    public void F_化形()
    {
        if (!_能否操作) return;
        _FSM.currState.F_化形();
    }
    public void F_精魄()
    {
        if (!_能否操作) return;
        _FSM.currState.F_精魄();
    }
    public void F_装备AK()
    {
    }
    public void F_跳跃()
    {
        if (!_能否操作) return;
        _FSM.currState.F_跳跃();
    }
    public void F_轻攻击()
    {
        if (!_能否操作) return;
        _FSM.currState.F_轻攻击();
    }
    public void F_翻滚()
    {
        if (!_能否操作) return;
        _FSM.currState.F_翻滚();
    }
    public void F_棍花Down()
    {
        if (!_能否操作) return;
        _FSM.currState.F_棍花Down();
    }
    public void F_棍花Up()
    {
        if (!_能否操作) return;
        _FSM.currState.F_棍花Up();
    }
    public void F_重攻击Down()
    {
        if (!_能否操作) return;
        _FSM.currState.F_重攻击Down();
    }
    public void F_重攻击Up()
    {
        if (!_能否操作) return;
        _FSM.currState.F_重攻击Up();
    }
    #endregion
}

/// <summary>
/// Holds the scene references that the player states reach through _Mono组件, such as body, animator,
/// effects, helper AIs and the AK muzzle points.
/// </summary>
public class PlayerMono组件 : MonoBehaviour
{

    public Transform _Tsf_Model;
    public GameObject _GO_完美闪避残影Prefab;
    public Player_蓄力特效 _Player_蓄力特效;
    public SpriteRenderer _SR_Model;
    public SpriteRenderer _SR_影子;
    public ParticleSystem _PS_识破特效;

    public C_攻击判断 _C_攻击判断;
    public Rigidbody2D _Rb2D;
    public Animator _Ani;

    [Header("Player")]
    public EnemyAI_猴子猴孙 _PlayerAI_猴子猴孙;
    public EnemyAI_猴子猴孙_聚形散气 _PlayerAI_猴子猴孙_聚形散气;
    public GameObject _GO_烟雾特效Prefab;

    public EnemyMono组件 _Mono组件_幽魂;
    public EnemyMono组件 _Mono组件_广智;
    public Transform _TipsUI;
    public C_特效_火花 _特效_火花Prefab;


    [Header("AK")]
    public GameObject _GO_枪焰;
    public C_弹道 _GO_子弹;
    public Transform _Tsf_枪焰;
    public Transform _Tsf_子弹;
    /// <summary>
    /// Seconds between AK shots; 0.03 gives about 33 bullets per second while firing.
    /// </summary>
    public float _子弹间隔CD = 0.03f;

    public void F_Ani_Paly_AudioC_轻击()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_轻攻击();
    }
    public void F_Ani_Paly_AudioC_重击()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_重攻击();
    }
}
/// <summary>
/// While heavy attack is held the player fires continuously and moves slower without turning.
/// Releasing it stops firing, and pressing the AK key again returns to 正常移动.
/// </summary>
public class PlayerState_AK : Player_StateBase
{
    bool _开火;
    public override void OnEnter()
    {
        _Timer = 0f;
        _开火 = false;
        _Mono._m被反弹 = false;
    }

    public override void OnExit()
    {
    }

    /// <summary>
    /// Firing moves at speed 6 with turning disabled, so the gun keeps pointing the same way. Not
    /// firing moves at 8 and turns with input. _Timer only counts down while firing.
    /// </summary>
    public override void OnUpdate()
    {
        if (_开火) //开火
        {
            if (F_PlayerMove(6, false))
            {
                _Ani.Play("AK_移动");
            }
            else
            {
                _Ani.Play("AK_站立");
            }
            _Timer -= Time.deltaTime;
            if (_Timer <= 0f)
            {
                F_开火();
            }
        }
        else //不开火
        {
            if (F_PlayerMove(8, true))
            {
                _Ani.Play("AK_移动");
            }
            else
            {
                _Ani.Play("AK_站立");
            }
        }



    }
    /// <summary>
    /// The muzzle flash copies the player's localScale so it mirrors with facing. Each bullet is
    /// offset up to 0.2 vertically and flies straight along the facing direction.
    /// </summary>
    void F_开火()
    {

        var muzzleFlash = Object.Instantiate(_Mono组件._GO_枪焰, _Mono组件._Tsf_枪焰.position, Quaternion.identity);
        muzzleFlash.transform.localScale = _Mono组件.transform.localScale;
        _Timer = _Mono组件._子弹间隔CD;
        Vector2 bulletPos = _Mono组件._Tsf_子弹.position + new Vector3(0, Random.Range(-0.2f, 0.2f), 0);
        Object.Instantiate(_Mono组件._GO_子弹, bulletPos, Quaternion.identity).F_Init(new Vector2(_Data._朝向右边 ? 1 : -1, 0));

    }

    public override void F_重攻击Down()
    {
        // A zero timer makes the first shot fire on the next update.
        _Timer = 0f;
        _开火 = true;
    }

    public override void F_重攻击Up()
    {
        _开火 = false;
    }

    public override void F_装备AK()
    {
        ChangeState(Player_StateName_Type.正常移动);
    }
    /// <summary>
    /// Empty, so hits in this state do nothing beyond the drag change in BeAttack.
    /// </summary>
    public override void F_受击(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {

    }

}

public class PlayerState_受击 : Player_StateBase
{

    public override void OnEnter()
    {
        _Ani.Play("受击");
        // Knockback is horizontal and points away from the attacker. Example: player x 3, attacker
        // x 5 gives (-1,0) times the knockback force. An attacker at the same x gives zero
        // velocity.
        _Rb2D.velocity = new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized * _Mono._BeAttack_击退力度;
        _Mono组件._Player_蓄力特效.gameObject.SetActive(false);
        // Turns the player to face the attacker, the opposite of the knockback direction.
        F_玩家转向(_Mono._BeAttack_Pos.x - _Mono.transform.position.x);
        _Timer = 0.3f;
        _NextState = Player_StateName_Type.正常移动;

    }

    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
    }

}


public class PlayerState_喝酒 : Player_StateBase
{
    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("喝酒");
        _Timer = 0.6f;
        _NextState = Player_StateName_Type.正常移动;
        // The gourd charge is not checked here; PlayerState_正常移动.F_喝酒 only enters this state while
        // _Curr酒 > 0. Healing is a fraction of max health, e.g. 100 max and 0.3 restore gives +30.
        _Data._Curr酒--;
        _Data._Curr生命 += _Data._Max生命 * _Data._葫芦_恢复;
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_喝酒();
    }

    public override void OnExit()
    {
    }

}


public class PlayerState_完美闪避 : Player_StateBase
{
    float _EnterDrag;
    public override void OnEnter()
    {
        // Drag is saved and set to 0 so the dodge keeps its full speed; OnExit restores it.
        _EnterDrag = _Rb2D.drag;
        _Rb2D.drag = 0f;
        _Rb2D.velocity = Vector2.zero;
        Object.Instantiate(_Mono组件._GO_完美闪避残影Prefab, _Mono.transform.position, Quaternion.identity);
        _Ani.Play("完美闪避");
        // With no input the dodge goes along the facing direction at speed 13, otherwise along the
        // input direction.
        if (_Data._Dir == Vector2.zero)
        {
            _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 13, 0);
        }
        else
        {
            _Rb2D.velocity = _Data._Dir * 13;
        }
        // The negative x makes the player face away from the dodge direction.
        F_玩家转向(-_Rb2D.velocity.x);
        // Hits are ignored until OnExit turns this back on.
        _Data._可以受击 = false;
        _Timer = 0.3f;
        _NextState = Player_StateName_Type.正常移动;
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_完美闪避();
    }

    public override void OnExit()
    {
        _Rb2D.drag = _EnterDrag;
        _Data._可以受击 = true;
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    #region 能使用的输入
    public override void F_跳跃()
    {
        ChangeState(Player_StateName_Type.跳跃);
    }
    public override void F_轻攻击()
    {
        // A light attack from a dodge jumps straight to the third combo hit without the stamina
        // check.
        ChangeToState(Player_StateName_Type.轻棍3);
    }
    public override void F_重攻击Down()
    {
        ChangeState(Player_StateName_Type.蓄力);
    }
    public override void F_翻滚()
    {
        ChangeState(Player_StateName_Type.翻滚);
    }
    #endregion
}
public class PlayerState_定身术 : Player_StateBase
{
    public PlayerState_定身术()
    {
        // Loads this skill's cooldown, mana cost and duration once, when the state is created.
        this._Data_Player_技能 = MyDataManager.F_Get_Player_技能(Eunm_Player_技能.定身术);
    }
    bool _成功释放;
    public override void OnEnter()
    {
        // Cooldown and mana are spent on entry, before it is known whether the cast finishes.
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("定身术");
        _Timer = 0.35f;
        _NextState = Player_StateName_Type.正常移动;

        _成功释放 = false;
        //扣除蓝和冷却时间
        _Data.F_设置技能CD(_Data._定身术TimerID, _Data_Player_技能._冷却时间);
        _Data._Curr法力 -= _Data_Player_技能._法力消耗;
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_定身术();

    }

    public override void OnExit()
    {
        // The freeze only happens if the cast timer ran out; a state left early, for example by a
        // hit, keeps its cost but freezes nothing. The null-conditional covers a target without an
        // I定身术 component.
        if (!_成功释放) return;
        _Data._定身目标?.F_定身(_Data_Player_技能._持续时间);
        _Data._定身目标 = null;//此时施放完成后(已经传参过去)，置空,运行时检查编辑器中字段不变说明施放失败
    }

    /// <summary>
    /// Counts its own timer and marks success just before switching to _NextState.
    /// </summary>
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _成功释放 = true;
            ChangeState(_NextState);
        }
    }
}

public class PlayerState_打坐 : Player_StateBase
{
    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("打坐");
        // Meditation lasts 1.35 s, then returns to 正常移动 through the stamina-checked switch.
        _Timer = 1.35f;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            ChangeState(Player_StateName_Type.正常移动);
        }
    }
}

public class PlayerState_斩棍式 : Player_StateBase
{
    public PlayerState_斩棍式()
    {
        // Stamina cost and other move coefficients come from data, so ChangeState can refuse this
        // move.
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.斩棍式);
    }

    Coroutine _Cor_动作中向前力;
    public override void OnEnter()
    {
        // Faces the held direction before the lunge is computed from _朝向右边.
        F_玩家转向(MyInputManager.Horizontal);
        _Ani.Play("斩棍式");
        _Data._释放蓄力状态 = true;
        _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力());
        // Duration is taken from a lookup keyed by animation name.
        _Timer = _Data._Dict_AniName_time["斩棍式"];
        _NextState = Player_StateName_Type.正常移动;
        _Mono组件._C_攻击判断._击退力度 = 6f;
        F_创建攻击命中回调();
    }
    public override void F_攻击命中回调()
    {

    }

    public override void OnExit()
    {
        // Removes the hit callback and stops the lunge coroutine so no more impulses reach the
        // next state.
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
        _Data._释放蓄力状态 = false;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }


    /// <summary>
    /// Three forward impulses of 30, 40 and 20, 0.3 s and then 0.1 s apart. Facing is read again
    /// before each one.
    /// </summary>
    IEnumerator Cor_动作中向前力()
    {
        _Rb2D.velocity = Vector2.zero;
        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * 30, 0f), ForceMode2D.Impulse);
        yield return new WaitForSeconds(0.3f);
        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * 40, 0f), ForceMode2D.Impulse);
        yield return new WaitForSeconds(0.1f);
        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * 20, 0f), ForceMode2D.Impulse);
    }

}
public class PlayerState_棍花 : Player_StateBase
{
    public PlayerState_棍花()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.棍花);
    }
    /// <summary>
    /// While spinning the staff the player is immune to ranged attacks and the reflect flag is on;
    /// OnExit clears both.
    /// </summary>
    public override void OnEnter()
    {
        F_创建攻击命中回调();
        _Data._Is免疫远程 = true;
        _Mono._m被反弹 = true;
    }

    public override void OnExit()
    {
        _Mono._m被反弹 = false;
        _Data._Is免疫远程 = false;
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }

    public override void OnUpdate()
    {
        if (F_PlayerMove(4))
        {
            _Ani.Play("移动棍花");
        }
        else
        {
            _Ani.Play("棍花");
        }
        // Stamina drains at 棍势值 per second; e.g. 10 at 60 fps takes about 0.17 per frame. Below 2
        // the spin ends on its own.
        _Data._Curr气力 -= _Data_Player_招式系数._棍势值 * Time.deltaTime;
        if (_Data._Curr气力 <= 2)
        {
            ChangeState(Player_StateName_Type.正常移动);
        }
    }
    public override void F_棍花Up()
    {
        ChangeState(Player_StateName_Type.正常移动);
    }
}

public class PlayerState_正常移动 : Player_StateBase
{
    public override void OnEnter()
    {
        _Timer = 0.3f;
        _Mono._m被反弹 = false;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        if (F_PlayerMove(10))
        {
            _Ani.Play("跑步");
        }
        else
        {
            _Ani.Play("站立");
        }
    }
    #region 能使用的输入
    public override void F_喝酒()
    {
        if (_Data._Curr酒 > 0)
            ChangeState(Player_StateName_Type.喝酒);
    }
    public override void F_棍花Down()
    {
        ChangeState(Player_StateName_Type.棍花);
    }
    public override void F_棍花Up()
    {
    }
    public override void F_跳跃()
    {
        ChangeState(Player_StateName_Type.跳跃);
    }
    public override void F_轻攻击()
    {
        // Forced switch to the current combo step, which Update resets to 轻棍1 when the combo
        // window expires.
        ChangeToState(_Data._State_攻击连段_判定);
    }
    public override void F_重攻击Down()
    {
        // With at least one bean and the follow-up window open, heavy attack becomes 破棍式 and uses
        // one bean. Otherwise it starts charging through the stamina-checked switch.
        if (_Data._Curr豆子 >= 1 && _Data._重攻击衔接切手技)
        {
            ChangeToState(Player_StateName_Type.破棍式);
            _Data._Curr豆子--;
        }
        else ChangeState(Player_StateName_Type.蓄力);
    }
    public override void F_重攻击Up()
    {
    }
    public override void F_翻滚()
    {
        ChangeState(Player_StateName_Type.翻滚);
    }
    public override void F_定身术()
    {
        Debug.Log($"尝试释放>>>>>定身术");
        if (_Data._IsOk_定身术)
        {
            // Searches a 30 by 12 box centred on the player on the Enemy layer and keeps the
            // nearest collider. Example: enemies at distances 8 and 5 choose the one at 5. An
            // empty result aborts before any cost is paid.
            var cols = Physics2D.OverlapBoxAll(_Mono.transform.position, new Vector2(30, 12), 0f, LayerMask.GetMask("Enemy"));
            if (cols.Length == 0)
            {
                Debug.LogWarning("范围内无目标");
                return;
            }
            Vector2 startPos = _Mono.transform.position;
            var target = cols[0];
            float distance = Vector2.Distance(startPos, target.transform.position);//到Player的距离
            for (int i = 1; i < cols.Length; i++)//获取距离Player最近的敌人
            {
                float tempDistance = Vector2.Distance(startPos, cols[i].transform.position);
                if (tempDistance < distance)
                {
                    distance = tempDistance;
                    target = cols[i];
                }
            }

            // Can be null if the enemy has no I定身术 component; the state is still entered and its
            // cost spent.
            _Data._定身目标 = target.GetComponentInParent<I定身术>();
            Debug.Log($"F_定身术>>{_Data._定身目标}>>3");
            ChangeState(Player_StateName_Type.定身术);
            Debug.Log(target.name);
        }
        else
        {
            Debug.LogWarning("定身术在冷却 或 未解锁");
        }
    }
    public override void F_隐身()
    {
        Debug.Log($"尝试释放>>>>>隐身");
        if (_Data._IsOk_聚形散气)
        {
            ChangeState(Player_StateName_Type.聚形散气);
        }
        else
        {
            Debug.LogWarning("聚形散气 在冷却 或 未解锁");
        }
    }
    public override void F_猴子猴孙()
    {
        Debug.Log($"尝试释放>>>>>猴子猴孙");
        if (_Data._IsOk_身外身法)
        {
            ChangeState(Player_StateName_Type.猴子猴孙);
        }
        else
        {
            Debug.LogWarning("身外身法 在冷却 或 未解锁");
        }
    }
    public override void F_化形()
    {
        Debug.Log($"尝试释放>>>>>广智救我");
        if (_Data._IsOk_化形)
        {
            ChangeState(Player_StateName_Type.广智救我);
        }
        else
        {
            Debug.LogWarning("化形 在冷却 或 未解锁");
        }
    }
    public override void F_精魄()
    {
        Debug.Log($"尝试释放>>>>>精魄");
        if (_Data._IsOk_精魄)
        {
            ChangeState(Player_StateName_Type.精魄);
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_精魄();
        }
        else
        {
            Debug.LogWarning("精魄 在冷却 或 未解锁");
        }
    }
    public override void F_装备AK()
    {
        ChangeState(Player_StateName_Type.AK);
    }
    #endregion
}
