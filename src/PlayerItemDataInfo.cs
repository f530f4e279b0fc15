/*
 * Holds the save state that MyDataManager writes and reads as JSON through JsonUtility. The field
 * initializers give the values of a new game.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 存档。新存档：从第一张地图(101)的上香点开始，没有解锁法术，三口钟都没敲，章节提示都没看过。
/// </summary>
[Serializable]
public class PlayerItemDataInfo
{
    public int _上香点_MapID = 101;
    public int _玩家等级;
    public float _Player经验;
    public float _该存档游玩时间;
    public bool _解锁_定身术;
    public bool _解锁_聚形散气;
    public bool _解锁_身外身法;
    public bool _解锁_化形_广智;
    public bool _解锁_精魄_幽魂;
    /// <summary> 三口铜钟是否敲过(下标 = 铜钟ID-1)；全敲过旧观音禅院的门才开 </summary>
    public List<bool> _钟1 = new List<bool> { false, false, false };
    public List<bool> _List_章节提示_ID_是否已经触发 = new List<bool> { false, false, false };
    /// <summary>
    /// MyDataManager.F_判断并打坐 adds each ID only once.
    /// </summary>
    public List<int> _List_已打坐点ID = new List<int>();
    /// <summary> 已完成对话的 (int)Enum_对话类型 </summary>
    public List<int> _List_已触发对话 = new List<int>();
}
