/*
 * Dodge: for 0.255 s 广智 slides at speed 15 with zero drag, ignores hits, and has collisions
 * between layers 6 and 3 turned off, then returns to 正常移动. A light or heavy press during the dodge
 * launches 大风车 or 撑杆跳 once 蓄力 is full.
 */
using DG.Tweening;
using UnityEngine;
using BELTELIO;

public class PlayerState_广智_闪避 : PlayerState_广智_Base
{
    public float _Speed = 15;
    /// <summary>
    /// This state's own saved drag, restored in OnExit and separate from the owner's copy.
    /// </summary>
    float _EnterDrag;
    public override void OnEnter()
    {
        _EnterDrag = _PlayerState_广智._Rb2D.drag;
        _PlayerState_广智._Rb2D.drag = 0;

        _PlayerState_广智._不可受击状态 = true;
        AudioManager.Instance.F_Play_SFX_广智闪避();
        if (_PlayerState_广智._Data._Dir == Vector2.zero)
        {
            _PlayerState_广智._Rb2D.velocity = new Vector2((_PlayerState_广智._Data._朝向右边 ? 1 : -1) * _Speed, 0);
        }
        else
        {
            // A held direction is scaled directly; for example, (0,1) gives (0,15).
            _PlayerState_广智._Rb2D.velocity = _PlayerState_广智._Data._Dir * _Speed;
        }

        _Timer = 0.255f;
        _Mono组件_广智._Ani.Play("闪避");
        Physics2D.IgnoreLayerCollision(6, 3);
    }

    public override void OnExit()
    {
        _PlayerState_广智._不可受击状态 = false;
        _PlayerState_广智._Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            F_广智_ChangeState(TypeName_广智.正常移动);

        }
    }
    public override void F_轻攻击()
    {
        // Without enough 蓄力 the press is ignored and the dodge continues.
        if (!_PlayerState_广智._Can大招)
        {
            return;
        }
        _PlayerState_广智._重击选项 = Enum_广智_重攻击.大风车;
        F_广智_ChangeState(TypeName_广智.重攻击);
    }
    public override void F_重攻击Down()
    {
        if (!_PlayerState_广智._Can大招)
        {
            return;
        }
        _PlayerState_广智._重击选项 = Enum_广智_重攻击.撑杆跳;
        F_广智_ChangeState(TypeName_广智.重攻击);
    }
}
