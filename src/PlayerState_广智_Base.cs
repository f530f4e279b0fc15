/*
 * Shared base for the 广智 sub-states. Init copies references from the owning PlayerState_广智救我, and
 * every lifecycle and input hook is an empty virtual that subclasses override. The three empty
 * subclasses below are registered in the owner's state machine but add no behaviour.
 */
using DG.Tweening;
using UnityEngine;
using BELTELIO;

public class PlayerState_广智_Base : IState
{
    public EnemyMono组件 _Mono组件_广智;
    public PlayerController _MonoPlayer;
    public PlayerState_广智救我 _PlayerState_广智;
    public float _Timer;

    public virtual PlayerState_广智_Base Init(PlayerState_广智救我 ps)
    {
        _PlayerState_广智 = ps;
        _MonoPlayer = ps._Mono;
        _Mono组件_广智 = ps._Mono组件._Mono组件_广智;

        return this;
    }
    /// <summary>
    /// 请通过这个方法去尝试切换状态
    /// </summary>
    public virtual void F_广智_ChangeState(TypeName_广智 typeName_广智)
    {
        // Delegates to the owner's state machine, so sub-states never switch each other directly.
        _PlayerState_广智.F_广智_ChangeState(typeName_广智);
    }

    public virtual void OnEnter() { }
    public virtual void OnExit() { }
    public virtual void OnUpdate() { }
    public virtual void F_轻攻击() { }
    public virtual void F_重攻击Down() { }
    public virtual void F_翻滚() { }
    public virtual void F_化形() { }
}

public class PlayerState_广智_闪避接重击 : PlayerState_广智_Base
{
}

public class PlayerState_广智_时间结束 : PlayerState_广智_Base
{
}

public class PlayerState_广智_死亡 : PlayerState_广智_Base
{
}
