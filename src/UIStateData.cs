/*
 * UIStateData holds the UI state machine's data for one UIManager: the previous state, the pending
 * map transfer, the next dialogue type and the respawn flag. Each UI panel is found or created on
 * first access and cached after that.
 */
using System;
using UnityEngine;

/// <summary>
/// UI部分状态机：提供有关所有UI部件的数据
/// </summary>
[Serializable]
public class UIStateData : BELTELIO.IStateData
{
    private UIManager _mMono;
    public Enum_UIState _上一个状态;
    public bool _Exit结束;
    public UIStateData(UIManager mono)
    {
        _mMono = mono;
    }

    public UIManager _Mono
    {
        get
        {
            if (_mMono == null)
            {
                // A missing manager throws here instead of returning null.
                throw new Exception("_mMono为空！");
            }
            return _mMono;
        }
    }
    /// <summary> _mUI_MainMenu </summary>
    UI_MainMenu _mUI_MainMenu;
    /// <summary> _mUI_InGame </summary>
    UI_InGame _mUI_InGame;
    private UI_遮罩 _mUI_遮罩;

    /// <summary>
    /// 是否已经重生
    /// </summary>
    public bool _Is重生;

    public bool _Next_Is_上香点;
    /// <summary>
    /// A value of -1 marks that no map or transfer point has been chosen.
    /// </summary>
    public int _Next_MapID = -1;
    public int _Next_传送点ID = -1;
    public void F_Set_Next_MapInfo(bool next_Is_上香点, int next_MapID, int next_传送点ID)
    {
        _Next_Is_上香点 = next_Is_上香点;
        // With 上香点 true, the IDs keep their previous values: calling (true, 3, 7) on fresh data
        // leaves both at -1.
        if (next_Is_上香点)
        {
            return;
        }
        _Next_MapID = next_MapID;
        _Next_传送点ID = next_传送点ID;
    }

    public Enum_对话类型 _下一个对话类型;

    /// <summary> _UI_MainMenu </summary>
    public UI_MainMenu _UI_MainMenu
    {
        get
        {
            if (_mUI_MainMenu == null)
            {
                // The panel is first searched under the manager's children. Only if none is found
                // is the Resources prefab instantiated as a child, and the result is cached.
                _mUI_MainMenu = _Mono.transform.GetComponentInChildren<UI_MainMenu>();
                if (_mUI_MainMenu == null)
                {
                    _mUI_MainMenu = GameObject.Instantiate(Resources.Load<UI_MainMenu>("UI/UI_MainMenu"), _Mono.transform);
                }
            }
            return _mUI_MainMenu;
        }
    }

    /// <summary> _UI_InGame </summary>
    public UI_InGame _UI_InGame
    {
        get
        {
            if (_mUI_InGame == null)
            {
                _mUI_InGame = _Mono.transform.GetComponentInChildren<UI_InGame>();
                if (_mUI_InGame == null)
                {
                    // The in-game panel is loaded from the UI_InGame_PC prefab path.
                    _mUI_InGame = GameObject.Instantiate(Resources.Load<UI_InGame>("UI/UI_InGame_PC"), _Mono.transform);
                }
            }
            return _mUI_InGame;
        }
    }
    public UI_遮罩 _UI_遮罩
    {
        get
        {
            if (_mUI_遮罩 == null)
            {
                _mUI_遮罩 = _Mono.transform.GetComponentInChildren<UI_遮罩>();
                if (_mUI_遮罩 == null)
                {
                    _mUI_遮罩 = GameObject.Instantiate(Resources.Load<UI_遮罩>("UI/UI_遮罩"), _Mono.transform);
                }
            }
            return _mUI_遮罩;
        }
    }
}
