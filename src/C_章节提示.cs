/*
 * Raises the chapter-hint event with its chapter ID each time this component is enabled.
 */
using UnityEngine;

/// <summary>
/// 地图上的章节提示：地图显示时提示它所在的章节；每个章节只提示一次（UI_InGame_章节提示 记入存档）。
/// </summary>
public class C_章节提示 : MonoBehaviour
{
    public int _章节ID;

    void OnEnable() => EventArgs_章节提示.Trigger(_章节ID);
}
