/*
 * A map root. Enabling or disabling it shows or hides every IEnemy below it, inactive ones
 * included. It also answers the incense-point and teleport-point positions, falling back to its
 * own position when either is missing.
 */
using UnityEngine;

/// <summary>
/// 一张地图（预制体的根）：地图ID、上香点与传送点。
/// </summary>
public class C_地图 : MonoBehaviour
{
    public int _MapID;
    public C_上香点 _上香点;

    /// <summary> 地图显示时显示其上的敌人与可破坏物(满血回到原位，已死的仍隐藏)，隐藏时一并隐藏 </summary>
    void OnEnable() { foreach (var e in GetComponentsInChildren<IEnemy>(true)) e.F_显示(); }
    void OnDisable() { foreach (var e in GetComponentsInChildren<IEnemy>(true)) e.F_隐藏(); }

    /// <summary> 没有上香点时就是地图自身的位置 </summary>
    public Vector2 F_上香点位置() => _上香点 != null ? _上香点.transform.position : transform.position;

    /// <summary> 按ID找地图上的传送点，找不到时就是地图自身的位置 </summary>
    public Vector2 F_传送点位置(int 传送点ID)
    {
        // true includes inactive children; the first point with a matching ID wins.
        foreach (var 传送点 in GetComponentsInChildren<C_传送点>(true))
        {
            if (传送点._传送点ID == 传送点ID) return 传送点.transform.position;
        }
        return transform.position;
    }
}
