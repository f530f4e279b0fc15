/*
 * A meditation point on the interaction base. Its prompt is the in-game meditation item with its
 * position set, and interacting passes this point's ID and position to GameManager.F_打坐.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// 地图上的打坐点：玩家走近时显示打坐提示，按交互键打坐（每个点第一次打坐升一级）。
/// </summary>
public class C_打坐点 : C_交互点<ItemUI_打坐点>
{
    public int _打坐点ID;

    protected override ItemUI_打坐点 F_显示提示(Vector2 pos)
    {
        var 提示 = BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame.F_Get_ItemUI_打坐点();
        提示._Pos = pos;
        return 提示;
    }

    protected override void F_隐藏提示(ItemUI_打坐点 提示) => 提示.F_隐藏();

    protected override void F_交互() => BELTELIO_MonoSingleton<GameManager>.Instance.F_打坐(_打坐点ID, transform.position);
}
