/*
 * An asset of player tuning values. The move and spell lists are indexed directly by enum value,
 * so their order in the asset must follow the order of the enum declarations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家数值：等级表(下标即等级)、葫芦、棍势、气力恢复、广智变身，以及按枚举下标排列的招式系数和法术。
/// </summary>
public class SO_Data_Player : ScriptableObject
{
    public List<SO_Item_Player_等级数值> _List_等级对应数值 = new List<SO_Item_Player_等级数值>();
    public int _葫芦_数量;
    public float _葫芦_恢复;
    public float _棍势_一段;
    public float _棍势_二段;
    public float _棍势_三段;
    public float _气力_恢复速度;
    public float _气力_回转时间;
    public int _第二豆等级;
    public int _第三豆等级;
    public float _广智_生命值;
    public float _广智_棍势;
    public float _广智_攻击力;
    /// <summary> 下标为 (int)Eunm_Player_招式 </summary>
    public List<SO_Item_Player_招式系数> _List_招式系数 = new List<SO_Item_Player_招式系数>();
    /// <summary> 下标为 (int)Eunm_Player_技能 </summary>
    public List<SO_Item_Player_技能> _List_技能 = new List<SO_Item_Player_技能>();

    /// <summary>
    /// There is no bounds check. An enum value past the end of the list throws
    /// ArgumentOutOfRangeException, so each new enum member needs a matching list entry.
    /// </summary>
    public SO_Item_Player_招式系数 F_Get_Player_招式系数(Eunm_Player_招式 招式) => _List_招式系数[(int)招式];
    public SO_Item_Player_技能 F_Get_Player_技能(Eunm_Player_技能 技能) => _List_技能[(int)技能];
}

[Serializable]
public class SO_Item_Player_等级数值
{
    public float _生命;
    public float _法力;
    public float _气力;
    public float _攻击力;
    public float _蓄力额外速度;
    public float _下一级所需经验;
}

/// <summary>
/// 一个招式的系数。是值类型：没有招式的状态保持全0(例如 _气力消耗 为0 就不做气力检查)。
/// </summary>
[Serializable]
public struct SO_Item_Player_招式系数
{
    /// <summary>
    /// Because this is a struct, the lookup methods return a copy, and changing its fields does not
    /// change the asset.
    /// </summary>
    public float _伤害系数;
    public float _气力消耗;
    public float _僵直伤害;
    public float _棍势值;
    public float _击退力度;
}

/// <summary> 一个法术的数值；值类型，没有法术的状态保持全0 </summary>
[Serializable]
public struct SO_Item_Player_技能
{
    public float _冷却时间;
    public float _法力消耗;
    public float _持续时间;
}
