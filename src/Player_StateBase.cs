/*
 * Base player state for the BELTELIO state machine. It reads the controller, components and shared
 * Player_StateData through _Data, and forwards movement and state changes to the controller. By
 * default a state lasts one second and then changes to 正常移动; subclasses set _Timer and _NextState
 * in their own OnEnter. The input hooks are empty virtuals, so a state ignores any input it does
 * not override. Attack states call F_创建攻击命中回调 to load the move's damage and stamina cost into the
 * shared attack checker.
 */
using UnityEngine;
using BELTELIO;

public class Player_StateBase : BELTELIO_State<Player_StateBase, Player_StateData>
{
    #region 固定属性
    /// <summary>
    /// 从 _Data 返回  _Mono
    /// </summary>
    public PlayerController _Mono => _Data._Mono;
    /// <summary>
    /// 从Data中获得 --玩家组件
    /// </summary>
    public PlayerMono组件 _Mono组件 => _Data._Mono组件;
    /// <summary>
    /// 从Mono中获得 --刚体
    /// </summary> 
    public Rigidbody2D _Rb2D => _Mono组件._Rb2D;
    /// <summary>
    /// 从Mono中获得 --Ani引用
    /// </summary>
    public Animator _Ani => _Mono组件._Ani;
    #endregion
    #region 临时变量
    /// <summary>
    /// 计时器
    /// </summary>
    public float _Timer;
    /// <summary>
    /// 招式参数
    /// </summary>
    public SO_Item_Player_招式系数 _Data_Player_招式系数;
    /// <summary>
    /// 技能参数
    /// </summary>
    public SO_Item_Player_技能 _Data_Player_技能;
    /// <summary>
    /// 下一个状态
    /// </summary>
    public Player_StateName_Type _NextState;

    public bool _Is继续跳跃;
    public bool _Is继续翻滚;
    #endregion

    #region 方法
    public void ChangeToState(Player_StateName_Type state)
    {
        _Mono.ChangeToState(state);
    }

    public void ChangeState(Player_StateName_Type state)
    {
        _Mono.ChangeState(state);
    }

    public bool F_PlayerMove(float speed, bool can转向 = true)
    {
        return _Mono.F_PlayerMove(speed, can转向);
    }

    public void F_玩家转向(float x)
    {
        _Mono.F_玩家转向(x);
    }
    #endregion
    #region 状态设定
    public override void OnEnter()
    {
        _Timer = 1f;
        _NextState = Player_StateName_Type.正常移动;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            ChangeState(_NextState);
        }
    }
    #endregion
    #region 预设输入操作
    //=========预设输入操作
    public virtual void F_创建攻击命中回调()
    {
        F_创建攻击命中回调(_Data_Player_招式系数);
    }
    public virtual void F_创建攻击命中回调(SO_Item_Player_招式系数 Data_Player招式_系数)
    {
        // Damage is the player's attack (already ×10 in 10倍攻击 mode) times the move's coefficient,
        // for example 20 × 1.5 = 30. Stamina is paid here through the _Curr气力 setter, which also
        // restarts the regeneration delay.
        _Mono组件._C_攻击判断._伤害 = _Data._攻击力 * Data_Player招式_系数._伤害系数; //结算伤害
        _Data._Curr气力 -= Data_Player招式_系数._气力消耗;
        _Mono组件._C_攻击判断._攻击命中回调 += F_攻击命中回调;
        _Mono组件._C_攻击判断._僵直伤害 = Data_Player招式_系数._僵直伤害;
    }

    public virtual void F_攻击命中回调()
    {
        // Uses the field _Data_Player_招式系数, not the coefficient passed to the overload. The
        // _Curr蓄力 setter may turn a full bar into a bean.
        _Data._Curr蓄力 += _Data_Player_招式系数._棍势值;
    }



    public virtual void F_喝酒()
    {

    }

    public virtual void F_棍花Down()
    {

    }
    public virtual void F_棍花Up()
    {

    }
    public virtual void F_跳跃()
    {

    }
    public virtual void F_轻攻击()
    {

    }
    public virtual void F_重攻击Down()
    {

    }
    public virtual void F_重攻击Up()
    {

    }
    public virtual void F_翻滚()
    {

    }
    public virtual void F_定身术()
    {

    }
    public virtual void F_隐身()
    {

    }
    public virtual void F_猴子猴孙()
    {

    }
    public virtual void F_化形()
    {

    }
    public virtual void F_精魄()
    {

    }
    public virtual void F_装备AK()
    {
    }
    public virtual void F_受击(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        _Data.BeAttack(atk_生命, atk_僵直, atk_击退力度, atk_Pos,  atk_Is远程);
    }
    #endregion
}
