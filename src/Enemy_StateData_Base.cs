/*
 * Holds the data that every state of one enemy type shares: stats loaded from the enemy data
 * table, animation clip lengths, the HP bar and the perception of targets. F_Add_Target and
 * F_Remove_Target sort incoming transforms, treating the player, recognized by layer 3, apart from
 * other hostile transforms kept in a list. Reading _Is追击中 recomputes the chase from those flags
 * and, once everything has left view, schedules a timer that ends the chase. _Pos_追击目标位置 picks
 * where to head, and F_显示 and F_隐藏 reset the enemy to its spawn point.
 */
using BELTELIO;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public class Enemy_StateData_Base<TAI, TState, TStateData> : IStateData
   where TAI : EnemyAI_Base<TAI, TState, TStateData>
   where TState : EnemyState_Base<TAI, TState, TStateData>
   where TStateData : Enemy_StateData_Base<TAI, TState, TStateData>
{
    public TAI _Mono;
    protected EnemyMono组件 _mMono组件;
    public float _StartDrag;
    /// <summary>
    /// 最大生命值
    /// </summary>
    public float _MaxHP;
    /// <summary>
    /// 生命值
    /// </summary>
    public float _Curr生命;
    /// <summary>
    /// 攻击力
    /// </summary>
    public float _Atk;
    public float _僵直数值上限;
    public float _僵直数值增长;
    public float _Max僵直数值;
    public float _Curr僵直数值;
    public float _击杀经验值;
    public float _攻击欲望;
    public Vector2 _StartPos;
    protected Vector2 _Pos_脱离视野的最后位置;
    protected bool _mIs视野范围内_敌对单位;
    protected bool _mIs视野范围内_Player;
    protected bool _mIs追击中;
    protected bool _m追击脱离视野目标中;
    protected int _mIs追击中_TimerID;
    public bool _Is死亡;
    public bool _Is虚幻;
    protected ItemUI_EnemyHP _UI_HP;
    protected List<Transform> _List_TriggerEnter_Target = new List<Transform>();
    public Dictionary<string, float> _Dict_Anis_name_time;
    public Enemy_StateData_Base(TAI mono)
    {
        _Mono = mono;
        // Discarding the comparison still runs the property getter, which fetches EnemyMono组件 or
        // throws before drag and stats are read.
        _ = _Mono组件 == null;
        _StartDrag = _Mono组件._Rb2D.drag;
        // F_初始化 uses _Mono._FSM, so the AI's state machine must exist before this constructor
        // runs.
        F_初始化();
    }
    public EnemyMono组件 _Mono组件
    {
        get
        {
            if (_mMono组件 == null)
            {
                _mMono组件 = _Mono.GetComponent<EnemyMono组件>();
                if (_mMono组件 == null)
                {
                    throw new Exception("没有<<EnemyMono组件>>");
                }
            }
            return _mMono组件;
        }
    }
    public bool _Is视野范围内_敌对单位
    {
        // The getter also reports true when only the player is in view, while the setter writes
        // only the hostile flag.
        get => _mIs视野范围内_敌对单位 || _mIs视野范围内_Player; protected set => _mIs视野范围内_敌对单位 = value;
    }
    public bool _Is视野范围内_Player
    {
        get => _mIs视野范围内_Player; protected set => _mIs视野范围内_Player = value;
    }
    /// <summary>
    /// 是否处于追击状态(可追击敌对势力，或者可追击玩家)
    /// 会自动判断怪物当前是否在持续追击
    /// </summary>
    public bool _Is追击中
    {
        get
        {
            F_更新_Is追击中();
            return _mIs追击中;
        }
        protected set
        {
            // Setting the value also clears the pending-loss flag, so a later loss of sight can
            // schedule a new timer.
            _mIs追击中 = value;
            if (_m追击脱离视野目标中)
            {
                _m追击脱离视野目标中 = false;
            }
        }
    }
    public void F_强制清空追击()
    {
        _mIs视野范围内_敌对单位 = false;
        _mIs视野范围内_Player = false;
        _Is追击中 = false;
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_Is追击中_TimerID);
    }
    /// <summary>
    /// Hostile units in view keep the chase going and cancel the timer. The player does the same
    /// only while _可以被敌人发现 is true, and a player in view who cannot be discovered changes nothing.
    /// With nothing in view, an active chase arms one timer of 3 whose callback writes the field
    /// directly, so the pending flag stays set until the setter next runs.
    /// </summary>
    protected virtual void F_更新_Is追击中()
    {
        if (_mIs视野范围内_敌对单位)
        {
            _Is追击中 = true;
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_Is追击中_TimerID);
            return;
        }
        if (_mIs视野范围内_Player)
        {
            if (BELTELIO_MonoSingleton<GameManager>.Instance._PC._可以被敌人发现)
            {
                _Is追击中 = true;
                BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_Is追击中_TimerID);
                return;
            }
        }
        else if (_mIs追击中 && !_m追击脱离视野目标中)
        {
            _m追击脱离视野目标中 = true;
            Debug.LogError($"Enemy>>AddTimer>>ID>>{_Is追击中_TimerID}>>{_Mono.name}");
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _Is追击中_TimerID, 3, () => { _mIs追击中 = false; });
        }
    }
    protected int _Is追击中_TimerID
    {
        get
        {
            // Zero marks the ID as unset, and the object's hash code is then used as the timer ID.
            if (_mIs追击中_TimerID == 0)
            {
                _mIs追击中_TimerID = this.GetHashCode();
            }
            return _mIs追击中_TimerID;
        }
    }
    public void F_Add_Target(Transform tsf)
    {
        // Layer 3 sets only the player flag, and every other layer goes into the target list.
        if (tsf.gameObject.layer == 3)
        {
            _Is视野范围内_Player = true;
        }
        else
        {
            _List_TriggerEnter_Target.TryAdd(tsf);
            _Is视野范围内_敌对单位 = true;
        }
    }
    public virtual void F_Remove_Target(Transform tsf)
    {
        if (tsf.gameObject.layer == 3)
        {
            _Is视野范围内_Player = false;
            // The player's position is remembered on leaving only while the player can be
            // discovered, so the chase later heads there.
            if (BELTELIO_MonoSingleton<GameManager>.Instance._PC._可以被敌人发现)
            {
                _Pos_脱离视野的最后位置 = BELTELIO_MonoSingleton<GameManager>.Instance._PC.transform.position;
            }
        }
        else
        {
            _List_TriggerEnter_Target.Remove(tsf);
        }
        F_判断Target是否全空();
    }
    /// <summary>
    /// 当一个target主动脱离目标时，应该调用该方法进行判定 
    /// </summary>
    public void F_判断Target是否全空()
    {
        //从后往前删除目标空值
        int i = _List_TriggerEnter_Target.Count;
        // Scanning from the end lets RemoveAt drop entries that are null or destroyed, which
        // Unity's == null reports, without skipping the next element.
        while (i > 0)
        {
            i -= 1;
            if (_List_TriggerEnter_Target[i] == null)
            {
                _List_TriggerEnter_Target.RemoveAt(i);
            }
        }
        if (_List_TriggerEnter_Target.Count <= 0)
        {
            _Is视野范围内_敌对单位 = false;
        }
        else
        {
            _Is视野范围内_敌对单位 = true;
        }
    }
    /// <summary>
    /// The target is the first list entry, then a discoverable player in view, and otherwise the
    /// last remembered position; each live pick also overwrites that remembered position.
    /// </summary>
    public virtual Vector3 _Pos_追击目标位置
    {
        get
        {
            F_判断Target是否全空();
            if (_List_TriggerEnter_Target.Count > 0)
            {
                return _Pos_脱离视野的最后位置 = _List_TriggerEnter_Target[0].position;
            }
            else if (_Is视野范围内_Player && BELTELIO_MonoSingleton<GameManager>.Instance._PC._可以被敌人发现)
            {
                return _Pos_脱离视野的最后位置 = BELTELIO_MonoSingleton<GameManager>.Instance._PC.transform.position;
            }
            return _Pos_脱离视野的最后位置;
        }
    }
    #region _伤害判定
    protected void F_初始化()
    {
        //设置数值
        SO_Item_Enemy _EnemyData = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_Enemy.F_GetVal(_Mono组件._EnemyName);
        _MaxHP = _EnemyData._生命值;
        _Atk = _EnemyData._攻击力;
        _僵直数值上限 = _EnemyData._僵直上限;
        _僵直数值增长 = _EnemyData._僵直增幅;
        _Max僵直数值 = _EnemyData._僵直数值;
        _击杀经验值 = _EnemyData._击杀经验值;
        _攻击欲望 = _EnemyData._攻击欲望;

        _Dict_Anis_name_time = new Dictionary<string, float>();
        // Clip lengths are keyed by clip name, and if two clips share a name only the first is
        // kept.
        foreach (AnimationClip item in _Mono组件._Ani.runtimeAnimatorController.animationClips)
        {
            _Dict_Anis_name_time.TryAdd(item.name, item.length);
        }
        F_获取血条UI();

        _Mono组件._C_攻击判断._伤害 = _Atk;
        _Mono组件._C_攻击判断._击退力度 = 10;
        _StartPos = _Mono.transform.position;
        _Mono组件._C_攻击判断._阵营 = _Mono._阵营;
        // Detaching the move-target marker keeps it at the world positions the states set, instead
        // of moving with the enemy.
        _Mono组件._Tsf_移动目标.parent = null;//跟随物体剥离
        _Mono._FSM.OnStateChange += ((last, now) =>
        {
            _Mono.当前状态_仅显示 = now;
        });
    }
    public virtual void F_获取血条UI()
    {
        _UI_HP = BELTELIO_MonoSingleton<UIManager>.Instance.F_Get_ItemUI_EnemyHP();
        _UI_HP.F_SetVal(1, 1);
    }
    /// <summary>
    /// 设置UI的可见性
    /// </summary>
    public virtual void F_设置UI血量(float currHP, float maxHP, bool _可见性 = true)
    {
        // Without an HP bar, both UI setters return without doing anything.
        if (_UI_HP == null)
        {
            return;
        }
        _UI_HP._可见性 = _可见性;
        _UI_HP.F_SetVal(currHP, maxHP);

    }
    public virtual void F_设置UI位置(Vector2 pos)
    {
        if (_UI_HP == null)
        {
            return;
        }
        _UI_HP.F_SetPos(pos);
    }
    #endregion
    #region _显隐管理
    public virtual void F_重置死亡状态()
    {
        _Is死亡 = false;
    }
    /// <summary>
    /// Restores a full-health, unfrozen, opaque enemy at its spawn point, clears targets and chase,
    /// keeps the HP bar hidden and shows the move marker; _Is死亡 is reset separately by F_重置死亡状态.
    /// </summary>
    public virtual void F_显示()
    {
        _Mono._Is被定 = false;
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        _Is虚幻 = false;
        _Curr僵直数值 = 0;//在这里执行，是防止 myUI的更新出现问题
        _Curr生命 = _MaxHP;
        _Mono.transform.position = _StartPos;
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._SR_影子.SetAlpha(1);

        _List_TriggerEnter_Target.Clear();
        F_强制清空追击();
        F_设置UI血量(_Curr生命, _MaxHP,false);
        _Mono组件._Tsf_移动目标.gameObject.SetActive(true);

    }
    /// <summary>
    /// Moves the enemy back to spawn and drops perception and chase, hiding the marker and HP bar,
    /// but leaves health, the collider and _Is死亡 unchanged.
    /// </summary>
    public virtual void F_隐藏()
    {
        _Mono.transform.position = _StartPos;
        _List_TriggerEnter_Target.Clear();
        F_强制清空追击();
        _Mono组件._Tsf_移动目标.gameObject.SetActive(false);
        F_设置UI血量(1, 1, false);
    }
    #endregion


}
