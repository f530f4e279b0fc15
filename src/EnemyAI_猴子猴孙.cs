/*
 * EnemyAI_猴子猴孙 drives a summoned unit that follows a bound PlayerController for a limited time.
 * Init subscribes to the map-switch event and registers five FSM states, all sharing the single
 * _Data object. F_绑定玩家 must come after Init: it shows the unit, stores the player and lifetime,
 * and enters 站立. Update counts the lifetime down and, at zero, spawns smoke and destroys the
 * object; OnDestroy then unsubscribes and removes the move target and health bar. BeAttack lowers
 * HP and routes to 受击 or 死亡. The 聚形散气 subclass ignores hits, never ticks, and stays until F_销毁 or
 * a map switch.
 */
using BELTELIO;
using DG.Tweening;
using UnityEngine;

public class EnemyAI_猴子猴孙 : EnemyAI_Base<EnemyAI_猴子猴孙, EnemyState_猴子猴孙, Enemy_StateData_猴子猴孙>
{
    /// <summary> _已经进入初始化 _已经进入初始化 _已经进入初始化 _已经进入初始化 </summary>
    protected bool _已经进入初始化;
    /// <summary> _阵营 _阵营 _阵营 _阵营 </summary>
    public override int _阵营
    {
        get
        {
            // Reads always yield 1; assignments are never stored.
            return 1;
        }
        set
        {
            Debug.LogError($"WTF??????");
        }
    }
    /// <param name="atk_生命"></param>
    /// <param name="atk_僵直"></param>
    /// <param name="atk_击退力度"></param>
    /// <param name="atk_Pos"></param>
    public override void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        // A dead unit takes no further damage or state change.
        if (_Data._Is死亡) { return; }
        // _Is虚幻 is true during the fade-and-teleport run by the _连续移动撞墙次数 setter, so hits during
        // that fade are ignored.
        if (_Data._Is虚幻) { return; }
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
        Debug.Log($"<<{name}>>被攻击<<{atk_生命}>>");
        // These are stored so the 受击 and 死亡 states can compute knockback direction and force when
        // they enter.
        _BeAttack_Pos = atk_Pos;
        _BeAttack_击退力度 = atk_击退力度;
        //2：不管什么状态，都必须设定为红色
        if (_Cor_受击变色 != null) { StopCoroutine(_Cor_受击变色); }
        // Any running colour coroutine is stopped first, so rapid hits never run two at once.
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());
        _Data._Curr生命 -= atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);
        // Overkill counts as death: 5 HP hit for 8 leaves -3 and enters 死亡.
        if (_Data._Curr生命 <= 0)
        {
            ChangeState(EnemyStateName_Type.死亡);
        }
        else
        {
            ChangeState(EnemyStateName_Type.受击);
        }
    }
    /// <summary> _连续移动撞墙次数 _连续移动撞墙次数 _连续移动撞墙次数 _连续移动撞墙次数 </summary>
    public override float _连续移动撞墙次数 { get => _m连续移动撞墙次数; set { _m连续移动撞墙次数 = value; if (_m连续移动撞墙次数 >= 4) { _m连续移动撞墙次数 = 0; _Data.F_隐藏(); ChangeState(EnemyStateName_Type.站立); _Data._Is虚幻 = true; _Data._Mono组件._SR_Model.DOFade(0, 0.75f).OnComplete(() => { _Data._Is虚幻 = false; transform.position = _Data._PC.transform.position; _Data._Mono组件._SR_Model.DOFade(1, 0.5f); }); Debug.LogError($"撞墙多次，刷新回玩家位置"); } } }
    /// <summary> OnDestroy OnDestroy OnDestroy OnDestroy </summary>
    private void OnDestroy()
    {
        // This pairs with the Subscribe in Init.
        BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_切换地图._EventID, F_On_Event_切换地图);
        //确保移动目标全被删除
        if (_Data._Mono组件._Tsf_移动目标 != null)
        {
            // The move target is a separate object, so it must be destroyed explicitly.
            Destroy(_Data._Mono组件._Tsf_移动目标.gameObject);
        }
        _Data.F_删除血条();
    }
    /// <summary> F_On_Event_切换地图 F_On_Event_切换地图 F_On_Event_切换地图 F_On_Event_切换地图 </summary>
    private void F_On_Event_切换地图(BELTELIO_EventArgs args)
    {
        // Destroying here triggers OnDestroy, which does the cleanup.
        Destroy(gameObject);
    }
    /// <summary>
    /// ai这儿只管初始化数据状态机和初始化参数！<br/>
    /// 初始参数是具体的！而不是声明的逻辑
    /// </summary>
    public override void Init()
    {
        // A second Init logs and returns before subscribing or adding states, so neither the
        // handler nor the states are added twice.
        if (_已经进入初始化)
        {
            Debug.LogError(name + ">>已经初始化！"); return;
        }
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_切换地图._EventID, F_On_Event_切换地图);
        _已经进入初始化 = true;
        // The _Data getter is evaluated and its value discarded, so whatever the getter does runs
        // before the reset below.
        _ = _Data;
        // Besides the base reset, this sets _可以受击 to true and _释放蓄力状态 to false.
        _Data.F_重置死亡状态();
        //：：：AddState的第一个参数是状态EnemyStateName_Type
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_猴子猴孙_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_猴子猴孙_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_猴子猴孙_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_猴子猴孙_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_猴子猴孙_死亡().Init(_Data));
        Debug.LogError($"初始化<<{name}>>结束");
    }
    /// <summary> F_绑定玩家 F_绑定玩家 F_绑定玩家 F_绑定玩家 </summary>
    public void F_绑定玩家(PlayerController pc, float 持续时间)
    {
        _Data.F_显示();
        // _PC must be set before entering 站立, whose OnUpdate reads _Data._PC.transform.
        _Data._PC = pc;
        _持续时间 = 持续时间;
        ChangeState(EnemyStateName_Type.站立);
    }
    /// <summary> _持续时间 _持续时间 _持续时间 _持续时间 </summary>
    private float _持续时间 = 1f;
    /// <summary> Update Update Update Update Update </summary>
    protected override void Update()
    {
        // The lifetime is in seconds and defaults to 1 if F_绑定玩家 is never called.
        _持续时间 -= Time.deltaTime;
        if (_持续时间 <= 0)
        {
            Instantiate(_Data._Mono组件._GO_烟雾特效Prefab, transform.position + new Vector3(0, 1.15f), Quaternion.identity);
            Destroy(gameObject);
            // Returning skips base.Update, so the FSM does not tick on the frame the object is
            // destroyed.
            return;
        }
        base.Update();
    }
    /// <summary> F_PlayerMove F_PlayerMove F_PlayerMove F_PlayerMove </summary>
    public bool F_PlayerMove(Vector2 dir, float speed, bool can转向 = true)
    {
        _Data._Dir = dir;
        // Velocity eases toward speed × dir with t = deltaTime × 20. At 60 fps t ≈ 0.33, closing a
        // third of the gap each frame. At 20 fps or below, Lerp clamps t to 1 and the velocity
        // snaps straight to the target.
        _Data._Mono组件._Rb2D.velocity = Vector2.Lerp(_Data._Mono组件._Rb2D.velocity, speed * _Data._Dir, Time.deltaTime * 20);
        if (can转向)
        {
            // Only the x sign matters here; x == 0 keeps the current facing.
            F_玩家转向(dir.x);
        }
        // The return value reports whether a non-zero direction was requested, not whether the
        // body is still moving while velocity eases to zero.
        if (dir.x == 0 && dir.y == 0) { return false; }
        return true;
    }
    /// <summary> F_玩家转向 F_玩家转向 F_玩家转向 F_玩家转向 </summary>
    public void F_玩家转向(float x)
    {
        // The scale is written only when facing actually flips, so repeated calls with the same
        // sign change nothing.
        if (x > 0 && _Data._朝向右边 == false)
        {
            //朝向右边是真正的向右！
            _Data._朝向右边 = true;
            //右边为了正常
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (x < 0 && _Data._朝向右边)
        {
            //朝向右边是真正的向右！
            _Data._朝向右边 = false;
            //左边为了正常
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    /// <summary>
    /// 下面这两个碰撞函数，负责__敌我列表__与__射线列表__
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        //只有玩家单位和能攻击的东西进去，才调用函数
        if (collision.gameObject.layer == 6)
        {
            // Colliders on layer 6 join the target list; _Pos_追击目标位置 returns the first entry of
            // that list.
            _Data.F_Add_Target(collision.transform);
        }
    }
    /// <summary> OnTriggerExit2D OnTriggerExit2D OnTriggerExit2D OnTriggerExit2D </summary>
    protected override void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 6)
        {
            // Removal mirrors the add above, so leaving the trigger drops the transform from the
            // list.
            _Data.F_Remove_Target(collision.transform);
        }
    }
}
/// <summary>
/// This variant only subscribes to the map-switch event; its hit, update and trigger handlers are
/// all empty.
/// </summary>
public class EnemyAI_猴子猴孙_聚形散气 : EnemyAI_猴子猴孙
{
    /// <summary> BeAttack BeAttack BeAttack BeAttack </summary>
    public override void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
    }
    /// <summary> F_销毁 F_销毁 F_销毁 F_销毁 </summary>
    public void F_销毁()
    {
        // The component is fetched directly because _Data returns null in this class.
        var mono = GetComponent<EnemyMono组件>();
        // The collider is disabled first, so nothing collides with the unit while it fades.
        mono._Co2D_自身碰撞器.enabled = false;
        mono._SR_Model.DOFade(0, 0.5f);
        // The shadow fade is 0.51 s against the model's 0.5 s, so destruction waits until both
        // fades have finished.
        mono._SR_影子.DOFade(0, 0.51f).OnComplete(() => { Destroy(gameObject); });
    }

    /// <summary> _Data _Data _Data _Data </summary>
    public override Enemy_StateData_猴子猴孙 _Data { get => null; }
    /// <summary> OnDestroy OnDestroy OnDestroy OnDestroy OnDestroy </summary>
    private void OnDestroy()
    {
        BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_切换地图._EventID, F_On_Event_切换地图);
    }
    /// <summary> F_On_Event_切换地图 F_On_Event_切换地图 F_On_Event_切换地图 F_On_Event_切换地图 </summary>
    private void F_On_Event_切换地图(BELTELIO_EventArgs args)
    {
        Destroy(gameObject);
    }
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.LogError(name + ">>已经初始化！"); return;
        }
        // Unlike the base Init, no states are registered and no death state is reset.
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_切换地图._EventID, F_On_Event_切换地图);
        Debug.LogError($"初始化<<{name}>>结束");
    }
    /// <summary>
    /// The empty Update skips the lifetime countdown and FSM tick, so the unit persists until F_销毁
    /// or a map switch.
    /// </summary>
    protected override void Update()
    {
    }
    protected override void LateUpdate()
    {
    }
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
    }
    protected override void OnTriggerExit2D(Collider2D collision)
    {
    }
}
