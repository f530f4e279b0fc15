/*
 * An asset with one stat entry per enemy type and move-coefficient groups for four bosses.
 * F_GetVal scans the list in order and returns the first entry whose name matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 敌人数值(每种敌人一条)和几个Boss的招式系数 </summary>
public class SO_Data_Enemy : ScriptableObject
{
    public List<SO_Item_Enemy> _List_Enemy = new List<SO_Item_Enemy>();
    public SO_Item_招式系数_大呱呱1 _ItemData_招式系数_大呱呱1;
    public SO_Item_招式系数_大呱呱2 _ItemData_招式系数_大呱呱2;
    public SO_Item_招式系数_虎先锋 _ItemData_招式系数_虎先锋;
    public SO_Item_招式系数_金池 _ItemData_招式系数_金池;

    public SO_Item_Enemy F_GetVal(Enum_EnemyName name)
    {
        foreach (var item in _List_Enemy)
        {
            if (item._EnemyName == name) return item;
        }
        // An unknown name logs an error and falls back to the first entry rather than returning
        // null. If the list is empty, this index throws.
        Debug.LogError($"没有敌人数值>>{name}");
        return _List_Enemy[0];
    }
}

[Serializable]
public class SO_Item_Enemy
{
    public Enum_EnemyName _EnemyName;
    public float _生命值;
    public float _攻击力;
    public float _僵直上限;
    public float _僵直增幅;
    /// <summary> 初始僵直阈值 </summary>
    public float _僵直数值;
    public float _击杀经验值;
    /// <summary> 0-100，越高出手越快 </summary>
    public float _攻击欲望;
}

/// <summary> Boss一招：伤害 = 攻击力 × _伤害系数 </summary>
[Serializable]
public class SO_Item_Enemy_招式系数
{
    /// <summary>
    /// Starts at 1, so a new entry deals the enemy's plain 攻击力: 攻击力 20 × 1 = 20.
    /// </summary>
    public float _伤害系数 = 1;
    public float _击退力度;
}

[Serializable]
public class SO_Item_招式系数_大呱呱1
{
    public SO_Item_Enemy_招式系数 巴掌二连, 跳砸, 舌头突击, 咆哮, 后蹬腿, 肉蛋葱鸡;
}

/// <summary> 追踪闪电、落雷的 _击退力度 也是发出的数量 </summary>
[Serializable]
public class SO_Item_招式系数_大呱呱2
{
    public SO_Item_Enemy_招式系数 口吐闪电, 追踪闪电, 落雷;
}

[Serializable]
public class SO_Item_招式系数_虎先锋
{
    public SO_Item_Enemy_招式系数 农夫三拳, 拔刀三连, 拔刀横扫, 跳砸, 突刺拔刀斩, 虎啸, 铜头铁臂_反击, 剑气三连;
}

[Serializable]
public class SO_Item_招式系数_金池
{
    public SO_Item_Enemy_招式系数 震荡波_四连, 龟派气功_释放, 双峰贯耳, 扫地, 磕头, 震荡波_一段;
}
