using BELTELIO;
using System;
using UnityEngine;

/// <summary>
/// 快捷战斗敌人状态机数据！快捷战斗敌人状态机数据！
/// </summary>
[Serializable]
public class Enemy_StateData_猴子猴孙 : Enemy_StateData_Base<EnemyAI_猴子猴孙, EnemyState_猴子猴孙, Enemy_StateData_猴子猴孙>
{
    /// <summary> _mMono _mMono _mMono _mMono </summary>
    protected EnemyAI_猴子猴孙 _mMono;
    public Enemy_StateData_猴子猴孙(EnemyAI_猴子猴孙 mono) : base(mono)
    {
        _mMono = mono;
    }
    /// <summary> _Mono _Mono _Mono _Mono </summary>
    public EnemyAI_猴子猴孙 _Mono
    {
        get
        {
            if (_mMono == null)
            {
                throw new Exception("_mMono为空！");
            }
            return _mMono;
        }
    }
    /// <summary> F_删除血条 F_删除血条 F_删除血条 F_删除血条 F_删除血条 F_删除血条 </summary>
    public void F_删除血条()
    {
        if (_UI_HP != null)
        {
            GameObject.Destroy(_UI_HP.gameObject);
        }
    }
    /// <summary> 待对象池建立后使用重置 </summary>
    public override void F_重置死亡状态()
    {
        base.F_重置死亡状态();
        _可以受击 = true;
        _释放蓄力状态 = false;
    }
    /// <summary> _PC _PC 玩家 _PC _PC </summary>
    public PlayerController _PC;
    /// <summary> _PC _PC 玩家 _PC _PC </summary>
    public Transform _Tsf_PC;
    /// <summary> 追击目标位置 </summary>
    public override Vector3 _Pos_追击目标位置
    {
        get
        {
            // Empties the list of stale targets first, so index 0 is a live one; with no targets
            // it returns the last position seen.
            F_判断Target是否全空();
            if (_List_TriggerEnter_Target.Count > 0)
            {
                return _List_TriggerEnter_Target[0].position;
            }
            return _Pos_脱离视野的最后位置;
        }
    }

    /// <summary> _Dir 移动方向 </summary>
    public Vector2 _Dir;
    public bool _可以受击;
    public bool _释放蓄力状态;
    /// <summary>
    /// 游戏开始时朝向右方，所以默认为true
    /// </summary>
    public bool _朝向右边 = true;
}
