/*
 * Holds game-wide state as static flags and drives the per-frame loop. While _CanPlay is set,
 * Update adds play time to the save data and autosaves through MyDataManager on a countdown. The
 * player controller is created the first time _PC is read and reused after that. Other methods
 * mostly forward game actions to MyDataManager, the player's data, AudioManager or UIManager.
 * These actions are experience, bells, offerings, meditation, dialogue results and skill unlocks,
 * and some of them are gated by _CanPlay.
 */
using System;
using BELTELIO;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

public class GameManager : BELTELIO_MonoSingleton<GameManager>
{
    /// <summary>
    /// This field and _只读_CanPlay are copied from the static flags at the start of every Update, so
    /// they only show those flags in the Inspector. Editing them has no effect.
    /// </summary>
    public bool _只读_暂停游戏 ;
    public bool _只读_CanPlay;
    
    PlayerController _mPC;

    /// <summary>
    /// The game starts paused and with _CanPlay false, so Update skips play time and autosave, and
    /// F_上香 and F_打坐 return at once, until some other code sets _CanPlay.
    /// </summary>
    [HideInInspector] public static bool _暂停游戏 { get; set; } = true;
    [HideInInspector] public static bool _CanPlay { get; set; } = false;
    [HideInInspector] public static bool _Can上香 = true;
    [HideInInspector] public static bool _Can传送 = true;
    [HideInInspector] public static bool _传送动画结束 = false;
    [HideInInspector] public static bool _开启时间积累 = false;
    
    public PlayerController _PC
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed controller as null, so reading
            // _PC after the player object is destroyed loads and instantiates the Player prefab
            // again.
            if (_mPC == null)
            {
                _mPC = Instantiate(
                    Resources.Load<PlayerController>("Player")
                    , transform).Init();
            }
            return _mPC;
        }
        set { _mPC = value; }
    }

    public Transform F_EnemyGetPlayerPos()
    {
        return _PC.transform;
    }

    public PlayerController F_显示玩家()
    {
        return _PC;
    }

    public static bool _10倍攻击;
    public static bool _测试Boss远程攻击;
    public static bool _免疫伤害;
    public static bool _无限气力;
    public static bool _无限酒;
    public static bool _无限豆子;
    public static bool _无敌;


    void Start()
    {
       // With the logger off, every Debug call produces no output, including the error logs below
       // and those in AudioManager.
       Debug.unityLogger.logEnabled=false;
        
        var t0 = DateTime.Now;
        
        var 执行时间 = DateTime.Now - t0;
        Debug.LogError($"执行时间: {执行时间.TotalMilliseconds} 毫秒");
        t0 = DateTime.Now;
        执行时间 = DateTime.Now - t0;
        Debug.LogError($"执行时间: {执行时间.TotalMilliseconds} 毫秒");
    }

    void Update()
    {
         _只读_暂停游戏 = _暂停游戏;
         _只读_CanPlay = _CanPlay;
         // Returning here freezes both play-time accumulation and the autosave countdown while
         // play is not allowed.
         if (!_CanPlay) return;
         
         if (_开启时间积累)
         {
             // Play time is added in seconds from Time.deltaTime, only while _开启时间积累 is set.
             BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._该存档游玩时间+=Time.deltaTime;
         }
         // Example: with the first value of 10, the timer goes below zero after about 10 seconds.
         // On the next frame the else branch saves and resets it to 5, so later saves come roughly
         // every 5 seconds plus a frame.
         if (_SaveTimeTimer >= 0)
         {
             _SaveTimeTimer -= Time.deltaTime;
         }
         else 
         {
             _SaveTimeTimer = 5;
             BELTELIO_MonoSingleton<MyDataManager>.Instance.F_保存数据();
         }
    }
    public float _SaveTimeTimer=10;

    public void F_获得经验(float val)
    {
        _PC._Data.F_增加经验(val);
    }
    
    #region 木鱼、香火
    
    public void F_敲钟(int 铜钟ID)
    {
        Debug.LogError("敲钟");
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_敲钟(铜钟ID);
    }

    #endregion


    /// <summary>
    /// Uses the active map's _MapID, so the offering is recorded against whatever map MapManager
    /// reports as current.
    /// </summary>
    public void F_上香()
    {
        // The offering needs both flags: play going on, and no offering since the last return to play.
        if(!_CanPlay || !_Can上香) return;
        
        // This overload plays the sound and respawns.
        F_上香(BELTELIO_MonoSingleton<MapManager>.Instance.F_得到当前地图()._MapID);
    }
    /// <summary>
    /// Repeats the flag check because this overload can be called directly. After the check it
    /// saves the offering, plays the sound through the UI source, and then hands the respawn to
    /// UIManager.
    /// </summary>
    public void F_上香(int mapID)
    {
        if(!_CanPlay || !_Can上香) return;
        // Cleared before saving, so a repeat call is blocked until play resumes.
        _Can上香 = false;
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_上香(mapID);
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_上香();
        F_重生();
    }
    public void F_重生()
    {
        BELTELIO_MonoSingleton<UIManager>.Instance.F_重生();
    }
    /// <summary>
    /// Adds one to 酒 and 66 to 法力 directly on the player's data, then runs the controller's
    /// drinking action.
    /// </summary>
    public void F_喝假酒()
    {
        _PC._Data._Curr酒++;
        _PC._Data._Curr法力+=66;
        _PC.F_喝酒();
    }

    public void F_打坐(int 打坐点ID,Vector2 pos)
    {
        if(!_CanPlay) return;
        // Only when the data manager accepts this sit point does the player gain exactly the
        // experience still needed for the next level. The player's attributes are then
        // re-initialised with false.
        if (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断并打坐(打坐点ID))
        {
            _PC._Data.F_增加经验(_PC._Data._mMax下一级所需经验);
            _PC._Data.F_初始化属性(false);
        }
        // The sitting move toward pos runs whether or not the check above passed.
        _mPC.F_打坐(pos);
    }
    /// <summary>
    /// Applies at most one unlock, chosen by the callback event, and then always reports the
    /// dialogue as finished. It passes the dialogue type's int value as the key.
    /// </summary>
    public void F_对话结束回调(Enum_对话类型 对话类型,Enum_对话回调事件 对话回调事件) {
        
        Debug.LogError($"对话类型>>{对话类型}----对话回调事件>>{对话回调事件}");
        
    //----解锁---
        if (对话回调事件!=Enum_对话回调事件.无)
        {
            if (对话回调事件==Enum_对话回调事件.解锁_定身术)
            {
                F_解锁_定身术();
            }else if (对话回调事件==Enum_对话回调事件.解锁_聚形散气)
            {
                F_解锁_聚形散气();
            }else if (对话回调事件==Enum_对话回调事件.解锁_化形_广智)
            {
                F_解锁_化形_广智();
            }else if (对话回调事件==Enum_对话回调事件.解锁_身外身法)
            {
                F_解锁_身外身法();
            }else if (对话回调事件==Enum_对话回调事件.解锁_精魄_幽魂)
            {
                F_解锁_精魄_幽魂();
            }else
            {
                
            }
        }
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_完成对话((int)对话类型);
    }

    /// <summary>
    /// Every unlock method follows the same two steps. It sets the matching flag in the save data,
    /// then calls F_设置技能CD with that skill's timer ID and 1.
    /// </summary>
    public void F_解锁_定身术()
    {
        BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_定身术=true;
        _PC._Data.F_设置技能CD(_PC._Data._定身术TimerID,1);
    }  
    public void F_解锁_聚形散气()
    {
        BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_聚形散气=true;
        _PC._Data.F_设置技能CD(_PC._Data._聚形散气TimerID,1);
    }
    public void F_解锁_化形_广智()
    {
        BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_化形_广智=true;
        _PC._Data.F_设置技能CD(_PC._Data._化形TimerID,1);
    }
    public void F_解锁_身外身法()
    {
        BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_身外身法=true;
        _PC._Data.F_设置技能CD(_PC._Data._身外身法TimerID,1);
    }
    public void F_解锁_精魄_幽魂()
    {
        BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_精魄_幽魂=true;
        _PC._Data.F_设置技能CD(_PC._Data._精魄TimerID,1);
    }
}
