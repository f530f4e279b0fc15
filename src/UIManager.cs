/*
 * Owns a state machine over Enum_UIState. It registers the five UI states at Awake with one shared
 * UIStateData and enters 默认主页 at Start. The public entry points check the current state, store
 * what the next state needs in the shared data (next map, next dialogue, respawn flag, Exit结束),
 * and then change state. The pause key is routed to whichever state is current, so each state
 * decides what a press means.
 */
using System;
using BELTELIO;
using UnityEngine;

/// <summary>
/// UI总管：持有UI状态机（按 Enum_UIState 存放各个 UIState_*），场景开始时进入默认主页。
/// </summary>
public class UIManager : BELTELIO_MonoSingleton<UIManager>
{
    public BELTELIO_FSM<Enum_UIState, UIState_Base> _FSM = new BELTELIO_FSM<Enum_UIState, UIState_Base>();

    UIStateData _mData;
    /// <summary>
    /// Created lazily, so the states registered in Awake and the state-change handler all share
    /// this one instance.
    /// </summary>
    public UIStateData _Data => _mData ??= new UIStateData(this);

    protected override void Awake()
    {
        base.Awake();
        // 上一个状态 = 进入当前状态之前的状态（在旧状态OnExit之后、新状态OnEnter之前记下）
        _FSM.OnStateChange += (last, now) => _Data._上一个状态 = last;
        _FSM.AddState(Enum_UIState.默认主页, new UIState_默认主页().Init(_Data));
        _FSM.AddState(Enum_UIState.切换地图, new UIState_切换地图().Init(_Data));
        _FSM.AddState(Enum_UIState.游戏主界面, new UIState_游戏主界面().Init(_Data));
        _FSM.AddState(Enum_UIState.游戏暂停界面, new UIState_游戏暂停界面().Init(_Data));
        _FSM.AddState(Enum_UIState.对话界面, new UIState_对话界面().Init(_Data));
    }

    void Start()
    {
        // 暂停键：交给当前状态处理（主页=开始游戏，游戏中=暂停，暂停中=继续）
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_暂停 += () => _FSM.currState?.F_InGame_暂停游戏_继续游戏();
        ChangeState(Enum_UIState.默认主页, true);
    }

    /// <summary>
    /// Exit结束=false 时，离开暂停界面会先用遮罩盖住并隐藏上一个地图。
    /// </summary>
    public void ChangeState(Enum_UIState state, bool Exit结束)
    {
        // Stored before the change, so it is already set while the old state exits and the new one
        // enters.
        _Data._Exit结束 = Exit结束;
        _FSM.ChangeState(state);
    }

    /// <summary>
    /// Both checks stop calls made before the first state change from acting.
    /// </summary>
    bool F_当前是(Enum_UIState state) => _FSM.currState != null && _FSM.currStateName == state;

    #region 主页
    public void 开始游戏()
    {
        // Ignored unless the home page is showing, so a start request during play does nothing.
        if (!F_当前是(Enum_UIState.默认主页)) return;
        _Data._Is重生 = true; // 玩家在上香点重置：技能冷却、化形界面
        _Data.F_Set_Next_MapInfo(true, -1, -1);
        ChangeState(Enum_UIState.切换地图, false);
    }

    public void F_重新开始()
    {
        if (!F_当前是(Enum_UIState.默认主页)) return;
        // The save is replaced before the maps are unloaded and before 开始游戏 runs, so the next map
        // load reads the fresh save's shrine map.
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_重新开始();
        BELTELIO_MonoSingleton<MapManager>.Instance.F_卸载所有地图();
        _Data._Is重生 = true; // 玩家按新存档重置
        // 开始游戏 repeats the home-page check and sets _Is重生 again. The check still passes because
        // the state has not changed yet.
        开始游戏();
    }
    #endregion

    #region 游戏中
    public void F_InGame_暂停游戏()
    {
        if (!F_当前是(Enum_UIState.游戏主界面)) return;
        _Data._UI_InGame._InGame_Main.F_暂停游戏();
        ChangeState(Enum_UIState.游戏暂停界面, true);
    }

    public void F_InGame_继续游戏()
    {
        if (!F_当前是(Enum_UIState.游戏暂停界面)) return;
        _Data._UI_InGame._InGame_Main.F_继续游戏();
        ChangeState(Enum_UIState.游戏主界面, true);
    }

    public void F_InGame_返回主页()
    {
        // Passed on to the current state, which decides whether returning home applies there.
        _FSM.currState?.F_InGame_返回主页();
    }

    /// <summary> 回到最后上香的地图并重置玩家 </summary>
    public void F_重生()
    {
        _Data._Is重生 = true;
        _Data.F_Set_Next_MapInfo(true, -1, -1);
        ChangeState(Enum_UIState.切换地图, false);
    }

    public void F_通过传送区域切换场景(int mapID, int 传送点ID)
    {
        // A teleport is refused while GameManager._Can传送 is false or while any other UI state is
        // showing.
        if (!GameManager._Can传送 || !F_当前是(Enum_UIState.游戏主界面)) return;
        _Data.F_Set_Next_MapInfo(false, mapID, 传送点ID);
        ChangeState(Enum_UIState.切换地图, false);
    }

    public void F_触发对话(Enum_对话类型 对话类型)
    {
        _Data._下一个对话类型 = 对话类型;
        ChangeState(Enum_UIState.对话界面, false);
    }

    public void F_显示得胜(Enum_EnemyName name, Action action)
    {
        _Data._UI_InGame._UI_InGame_得胜.F_显示得胜(name, action);
    }
    #endregion

    #region 技能CD
    public void F_UI_定身术CD(float time) => _Data._UI_InGame._InGame_Main.F_UI_定身术CD(time);
    public void F_UI_聚形散气CD(float time) => _Data._UI_InGame._InGame_Main.F_UI_聚形散气CD(time);
    public void F_UI_身外身法CD(float time) => _Data._UI_InGame._InGame_Main.F_UI_身外身法CD(time);
    public void F_UI_化形CD(float time) => _Data._UI_InGame._InGame_Main.F_UI_化形CD(time);
    public void F_UI_精魄CD(float time) => _Data._UI_InGame._InGame_Main.F_UI_精魄CD(time);
    #endregion

    #region Item们的Get方法
    public ItemUI_EnemyHP F_Get_ItemUI_EnemyHP() => _Data._UI_InGame.F_Get_ItemUI_EnemyHP();
    public ItemUI_EnemyHP_带盾 F_Get_ItemUI_EnemyHP_带盾() => _Data._UI_InGame.F_Get_ItemUI_EnemyHP_带盾();
    public ItemUI_BossHP F_Get_ItemUI_BossHP() => _Data._UI_InGame.F_Get_ItemUI_BossHP();
    #endregion
}
