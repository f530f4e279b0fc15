// 游戏里用到的枚举。敌人状态名是 EnemyState_Boss 的嵌套枚举：有的文件写 EnemyState_Boss.EnemyStateName_Type、
// 有的写 using static EnemyState_Boss，其余文件经下面这行全局引入，都到同一个枚举。
global using static EnemyState_Boss;

public partial class EnemyState_Boss
{
    public enum EnemyStateName_Type { 站立, 散步, 追击, 攻击, 受击, 死亡, 飞升 }
}

// 游戏设置枚举的命名空间(目前枚举都在全局，各文件不带 using 直接用)
namespace B_GameSettingData_Enum { }

public enum Player_StateName_Type
{
    /// <summary>
    /// 蓄力 and 释放蓄力 are separate states: charging switches to 释放蓄力 once the heavy button is released
    /// or stamina runs out, and only after at least 0.4 s.
    /// </summary>
    正常移动, 轻棍1, 轻棍2, 轻棍3, 棍花, 跳跃, 跳跃重击, 翻滚, 完美闪避, 蓄力, 释放蓄力, 破棍式, 斩棍式,
    /// <summary>
    /// 聚形散气 returns to 正常移动 when its duration ends; a light attack after its 0.3 s lock switches to
    /// 破隐一击 instead.
    /// </summary>
    受击, 喝酒, 死亡, 打坐, 定身术, 聚形散气, 破隐一击, 猴子猴孙, 广智救我, 精魄, AK
}

public enum Enum_UIState { 默认主页, 切换地图, 游戏主界面, 游戏暂停界面, 对话界面 }

/// <summary> 对话类型；(int)值记在存档的已触发对话里 </summary>
public enum Enum_对话类型 { Null, 广智前置对话, 击败广智对话, 击败幽魂, 击败金池长老后, 虎先锋前置对话, 通过第二章对话_临时 }

public enum Enum_对话回调事件 { 无, 解锁_定身术, 解锁_聚形散气, 解锁_身外身法, 解锁_化形_广智, 解锁_精魄_幽魂 }

/// <summary> 说话的人；也是对话框图片列表的下标 </summary>
public enum Enum_对话框 { 旁白, 天命人, 广智, 虎先锋 }

public enum Enum_EnemyName
{
    狼剑客, 狼弓手, 鼠校尉, 鼠弩手, 小呱呱, 猴子猴孙, 不济谷柱子, 幽魂, 金池长老, 广智, 虎先锋, 大呱呱1, 大呱呱2, 沙国王
}

/// <summary>
/// NULL is the zero value, so an unassigned field holds it.
/// </summary>
public enum Enum_BGM { NULL, 黑神话_悟空, 云宫迅音, 主题曲, 陕北说书 }

public enum Enum_广智_重攻击 { 普通, 撑杆跳, 大风车 }

/// <summary>
/// 受击 always returns to 正常移动 after a fixed 0.3 s.
/// </summary>
public enum TypeName_广智 { 正常移动, 轻攻击, 重攻击, 闪避, 闪避接重击, 受击, 时间结束, 死亡 }

/// <summary> 玩家招式；也是 SO_Data_Player._List_招式系数 的下标 </summary>
public enum Eunm_Player_招式
{
    /// <summary>
    /// Since members are list indexes, inserting one mid-list shifts every later index.
    /// </summary>
    轻击_0, 轻击_1, 轻击_2, 轻击_3, 重击_劈棍_0, 重击_劈棍_1, 重击_劈棍_2, 重击_劈棍_3, 蓄力, 跳跃, 跳跃_重击, 闪避,
    棍花, 破棍式, 斩棍式, 破隐一击, 轻击三连_1, 轻击三连_2, 轻击三连_3, 突刺, 撑杆跳, 大风车
}

/// <summary> 玩家法术；也是 SO_Data_Player._List_技能 的下标 </summary>
public enum Eunm_Player_技能 { 定身术, 聚形散气, 身外身法, 化形_广智, 精魄_幽魂 }
