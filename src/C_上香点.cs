/*
 * An incense point built on the shared interaction base. On approach it takes the save-point
 * prompt from the in-game UI, and on interact it calls GameManager.F_上香 with a map ID.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// 地图上的上香点（存档点）：玩家走近时显示上香提示，按交互键上香（存档并重生）。
/// </summary>
public class C_上香点 : C_交互点<ItemUI_存档点>
{
    protected override ItemUI_存档点 F_显示提示(Vector2 pos) => BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame.F_Get_ItemUI_存档点();

    protected override void F_隐藏提示(ItemUI_存档点 提示) => 提示.F_隐藏();

    protected override void F_交互()
    {
        var map = GetComponentInParent<C_地图>();
        // Uses the enclosing map's ID, falling back to the current map's ID when the point sits
        // under no C_地图.
        BELTELIO_MonoSingleton<GameManager>.Instance.F_上香(map != null ? map._MapID : BELTELIO_MonoSingleton<MapManager>.Instance.F_得到当前地图()._MapID);
    }
}
