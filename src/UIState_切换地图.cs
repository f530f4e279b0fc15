/*
 * Map-change state. Entering freezes the game (pause flags, timeScale 0, paused audio) and fades
 * the _UI_遮罩 overlay in; when the fade completes, it switches to 游戏主界面. Leaving fades the overlay
 * out and loads either the starting map, with the menu swapped for the in-game panels, or the
 * target map and teleport point. It then places the player at the returned position, resets the
 * player once if _Is重生 was set, registers interaction and raises EventArgs_切换地图.
 */
using Cinemachine;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;

public class UIState_切换地图 : UIState_Base
{
    public override void OnEnter()
    {
        GameManager._暂停游戏 = true;
        GameManager._CanPlay = false;
        Time.timeScale = 0;
        AudioListener.pause = true;

        Debug.LogError($"UIState_切换地图<<OnEnter");
        _Data._UI_遮罩._CG.blocksRaycasts = true;
        _Data._UI_遮罩._CG.alpha = 0;
        // SetUpdate(true) makes the fade run on unscaled time, so it still plays while timeScale
        // is 0.
        _Data._UI_遮罩._CG.DOFade(1, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true).OnComplete(() =>
        {
            _Data._Mono.ChangeState(Enum_UIState.游戏主界面, false);
        });
    }

    public override void OnExit()
    {
        _Data._UI_遮罩.DOKill();
        _Data._UI_遮罩._CG.blocksRaycasts = false;
        _Data._UI_遮罩._CG.DOFade(0, 0.5f).SetEase(Ease.InCubic).SetUpdate(true);

        Vector2 pos;
        if (_Data._Next_Is_上香点)
        {
            if (_Data._上一个状态 == Enum_UIState.默认主页)
            {
                _Data._UI_MainMenu._可见性 = false;
                _Data._UI_InGame._可见性 = true;
                _Data._UI_InGame.F_隐藏所有子面板();
                _Data._UI_InGame._InGame_Main._可见性 = true;
                _Data._UI_InGame._InGame_Main.F_设置技能的显示();
            }

            //开始游戏
            pos = BELTELIO_MonoSingleton<MapManager>.Instance.F_加载地图();
        }
        else
        {
            pos = BELTELIO_MonoSingleton<MapManager>.Instance.F_加载地图_To_传送点(_Data._Next_MapID, _Data._Next_传送点ID, false);
        }

        var player = BELTELIO_MonoSingleton<GameManager>.Instance.F_显示玩家();

        player.F_SetPos(pos);
        if (_Data._Is重生)
        {
            // The flag is cleared before the reset, so a single respawn request resets the player
            // only once.
            _Data._Is重生 = false;
            player.F_重置状态();
        }

        player.F_注册交互事件();

        EventArgs_切换地图.Trigger();
    }
}
