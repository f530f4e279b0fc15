/*
 * Loads four data assets from Resources at Awake and owns the save record, which is read as JSON
 * from a file in persistentDataPath or created fresh when that file is absent. Each progress
 * method below changes the record and then writes the whole file, and the record is written once
 * more on quit. _已三连 is kept in PlayerPrefs instead, so F_重新开始 does not reset it.
 */
using System.IO;
using BELTELIO;
using UnityEngine;

/// <summary>
/// 数据总管：加载各数据对象，存档(PlayerItemDataInfo)以JSON存在 persistentDataPath，场景开始时读回。
/// </summary>
public class MyDataManager : BELTELIO_MonoSingleton<MyDataManager>
{
    public SO_Data_Player _Data_Player;
    public SO_Data_Enemy _Data_Enemy;
    public SO_Data_对话 _Data_对话;
    public SO_Data_Audio _Data_Audio;

    /// <summary> 当前存档 </summary>
    public PlayerItemDataInfo _mData_SL;
    /// <summary>
    /// The record is loaded on first access, even when that access comes before Awake has set the
    /// field.
    /// </summary>
    public PlayerItemDataInfo _Data_SL => _mData_SL ??= F_读取数据();

    static string _存档路径 => Path.Combine(Application.persistentDataPath, "PlayerItemDataInfo.json");

    protected override void Awake()
    {
        base.Awake();
        _Data_Player = Resources.Load<SO_Data_Player>("Data/SO_Data_Player");
        _Data_Enemy = Resources.Load<SO_Data_Enemy>("Data/SO_Data_Enemy");
        _Data_对话 = Resources.Load<SO_Data_对话>("Data/SO_Data_对话");
        _Data_Audio = Resources.Load<SO_Data_Audio>("Data/SO_Data_Audio");
        _mData_SL = F_读取数据();
    }

    void OnApplicationQuit() => F_保存数据();

    #region 存档
    /// <summary> 没有存档文件就是新存档 </summary>
    PlayerItemDataInfo F_读取数据() => File.Exists(_存档路径)
        ? JsonUtility.FromJson<PlayerItemDataInfo>(File.ReadAllText(_存档路径))
        : new PlayerItemDataInfo();

    public void F_保存数据()
    {
        // Goes through _Data_SL, so the record is loaded or created first if the field is still
        // null.
        File.WriteAllText(_存档路径, JsonUtility.ToJson(_Data_SL));
    }

    /// <summary> 换成一个全新的存档 </summary>
    public void F_重新开始()
    {
        _mData_SL = new PlayerItemDataInfo();
        F_保存数据();
    }
    #endregion

    #region 存档内容
    public int _玩家等级
    {
        get => _Data_SL._玩家等级;
        set => _Data_SL._玩家等级 = value;
    }

    /// <summary> 三连后为1.2（最大生命的倍数），不随存档重来，存在 PlayerPrefs </summary>
    public float _已三连
    {
        // Gives 1 when the key was never set, which leaves max health unscaled.
        get => PlayerPrefs.GetFloat("_已三连", 1);
        set
        {
            PlayerPrefs.SetFloat("_已三连", value);
            PlayerPrefs.Save();
        }
    }

    public void F_上香(int mapID)
    {
        _Data_SL._上香点_MapID = mapID;
        F_保存数据();
    }

    /// <summary> 每个打坐点只有第一次打坐返回true </summary>
    public bool F_判断并打坐(int 打坐点ID)
    {
        if (_Data_SL._List_已打坐点ID.Contains(打坐点ID)) return false;
        _Data_SL._List_已打坐点ID.Add(打坐点ID);
        F_保存数据();
        return true;
    }

    public void F_敲钟(int 铜钟ID)
    {
        var 钟 = _Data_SL._钟1;
        // Negative IDs are ignored. A larger ID first grows the list with false entries: ID 4 on
        // the default three-entry list adds two falses and then sets index 4.
        if (铜钟ID < 0) return;
        while (钟.Count <= 铜钟ID) 钟.Add(false);
        钟[铜钟ID] = true;
        F_保存数据();
    }

    public void F_完成对话(int 对话类型)
    {
        // A type that is already listed is not added again, but the file is written either way.
        if (!_Data_SL._List_已触发对话.Contains(对话类型)) _Data_SL._List_已触发对话.Add(对话类型);
        F_保存数据();
    }

    /// <summary> Null（没有对话）算作已经触发过 </summary>
    public bool F_获取对话是否已经触发(Enum_对话类型 对话类型)
    {
        return 对话类型 == Enum_对话类型.Null || _Data_SL._List_已触发对话.Contains((int)对话类型);
    }
    #endregion

    public static SO_Item_Player_招式系数 F_Get_Player_招式系数(Eunm_Player_招式 招式) => Instance._Data_Player.F_Get_Player_招式系数(招式);
    public static SO_Item_Player_技能 F_Get_Player_技能(Eunm_Player_技能 技能) => Instance._Data_Player.F_Get_Player_技能(技能);
}
