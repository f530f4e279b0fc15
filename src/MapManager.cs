/*
 * Keeps one instance of each map prefab, loaded from Resources under Map/<id> on first request and
 * reused after that, and keeps only the current map active. F_加载地图 reads the last shrine map from
 * the save and goes through F_加载地图_To_传送点, which hides the previous map, activates the new one and
 * returns a spawn position. F_卸载所有地图 destroys every map so that the next load instantiates fresh
 * copies.
 */
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

/// <summary>
/// 地图总管：按ID加载地图（Resources/Map/&lt;id&gt;）并保留，同一时间只显示一个地图。
/// </summary>
public class MapManager : BELTELIO_MonoSingleton<MapManager>
{
    readonly Dictionary<int, C_地图> _Dic_地图 = new Dictionary<int, C_地图>();
    C_地图 _当前地图;

    public C_地图 F_得到当前地图() => _当前地图;

    /// <summary> 加载最后上香的地图，返回上香点的位置 </summary>
    public Vector2 F_加载地图()
    {
        int mapID = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._上香点_MapID;
        return F_加载地图_To_传送点(mapID, -1, true);
    }

    /// <summary> 切到地图mapID，返回其传送点(或上香点)的位置 </summary>
    public Vector2 F_加载地图_To_传送点(int mapID, int 传送点ID, bool Is上香点)
    {
        var map = F_得到地图(mapID);
        // 先隐藏上一个地图；同一地图也重新显示一次，让地图上的物体刷新
        F_隐藏上一个地图();
        _当前地图 = map;
        map.gameObject.SetActive(true);
        return Is上香点 ? map.F_上香点位置() : map.F_传送点位置(传送点ID);
    }

    public void F_隐藏上一个地图()
    {
        if (_当前地图 != null) _当前地图.gameObject.SetActive(false);
    }

    /// <summary> 重新开始时丢掉已加载的地图，地图从头来过 </summary>
    public void F_卸载所有地图()
    {
        foreach (var map in _Dic_地图.Values)
        {
            if (map != null) Destroy(map.gameObject);
        }
        _Dic_地图.Clear();
        _当前地图 = null;
    }

    C_地图 F_得到地图(int mapID)
    {
        // A cached map that has been destroyed compares equal to null under Unity's object
        // equality, so it is rebuilt here rather than returned.
        if (!_Dic_地图.TryGetValue(mapID, out var map) || map == null)
        {
            map = Instantiate(Resources.Load<C_地图>("Map/" + mapID), transform);
            map.name = "Map_" + mapID;
            map._MapID = mapID;
            map.gameObject.SetActive(false);
            _Dic_地图[mapID] = map;
        }
        return map;
    }
}
