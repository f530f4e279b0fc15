/*
 * Idle and move state for the transformed form. Each frame it moves the player, picks the
 * animation, and ends the transformation once 神力 reaches zero. Attack and dodge inputs switch
 * state only while 神力 is above zero.
 */
using DG.Tweening;
using UnityEngine;
using BELTELIO;

public class PlayerState_广智_正常移动 : PlayerState_广智_Base
{
    public override void OnEnter()
    {
    }
    
    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        // Plays 移动 when the move call returns true and 站立 when it returns false.
        if (_MonoPlayer.F_PlayerMove(8, true))
        {
            _Mono组件_广智._Ani.Play("移动");
        }
        else
        {
            _Mono组件_广智._Ani.Play("站立");
        }

        // 如果神力为0
        // 退出化形
        if (_PlayerState_广智._Curr神力 <= 0)
        {
            F_化形();
        }
    }

    public override void F_化形()
    {
        _PlayerState_广智.F_退出化形();
    }

    public override void F_轻攻击()
    {
        if (_PlayerState_广智._Curr神力 <= 0)
        {
            return;
        }

        F_广智_ChangeState(TypeName_广智.轻攻击);
    }

    public override void F_重攻击Down()
    {
        if (_PlayerState_广智._Curr神力 <= 0)
        {
            return;
        }

        F_广智_ChangeState(TypeName_广智.重攻击);
    }

    public override void F_翻滚()
    {
        if (_PlayerState_广智._Curr神力 <= 0)
        {
            return;
        }

        F_广智_ChangeState(TypeName_广智.闪避);
    }
}
