/*
 * Three-hit light combo. Each entry, and each buffered press, calls _PlayAtk, which reads the
 * owner's shared _轻攻击序号 to pick the swing: 1 gives 横扫, 2 gives 上挑 and 3 gives 下劈, then it wraps
 * back to 1. It also sets the coefficients and starts a coroutine on 广智's MonoBehaviour. That
 * coroutine sets _Timer to the clip length and opens the owner's combo window. When _Timer runs
 * out, the state either chains another swing or leaves for the buffered state.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using BELTELIO;

public class PlayerState_广智_轻攻击 : PlayerState_广智_Base
{
    /// <summary>
    /// Set to 轻攻击 or 闪避 when another press arrives before the current swing's timer ends.
    /// </summary>
    TypeName_广智 _NextState;

    SO_Item_Player_招式系数 轻击三连_1;
    SO_Item_Player_招式系数 轻击三连_2;
    SO_Item_Player_招式系数 轻击三连_3;
    public float _Speed = 12;
    public override PlayerState_广智_Base Init(PlayerState_广智救我 ps)
    {
        base.Init(ps);
        轻击三连_1 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.轻击三连_1);
        轻击三连_2 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.轻击三连_2);
        轻击三连_3 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.轻击三连_3);
        return this;
    }
    public override void OnEnter()
    {
        // Subscribed on enter and removed in OnExit, so hits charge 蓄力 only while this state is
        // active.
        _Mono组件_广智._C_攻击判断._攻击命中回调 += F_攻击命中回调;

        _NextState = TypeName_广智.正常移动;
        _Timer = 1;
        _PlayAtk();
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            // Holds the timer off until the new swing's coroutine sets it to the clip length a
            // frame later. Without it this branch would fire every frame.
            _Timer = 5;
            if (_NextState == TypeName_广智.轻攻击)
            {
                _PlayAtk();
            }
            else
            {
                F_广智_ChangeState(_NextState);
            }
        }
    }

    public override void OnExit()
    {
        _Mono组件_广智._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }
    public override void F_轻攻击()
    {
        if (_PlayerState_广智._轻攻击序号 > 3)
        {
            return;
        }

        if (_NextState == TypeName_广智.正常移动)
        {
            // A buffered press counts only once per swing and trims 0.1 seconds off the wait.
            _Timer -= 0.1f;
            _NextState = TypeName_广智.轻攻击;
        }
    }

    public override void F_翻滚()
    {
        _NextState = TypeName_广智.闪避;
    }

    private void _PlayAtk()
    {
        if (_PlayerState_广智._轻攻击序号 == 1)
        {
            _PlayerState_广智._轻攻击序号 = 2;
            _PlayerState_广智._Data_Player_招式系数 = 轻击三连_1;
            _Mono组件_广智.StartCoroutine(Cor_横扫());
        }
        else if (_PlayerState_广智._轻攻击序号 == 2)
        {
            _PlayerState_广智._轻攻击序号 = 3;
            _PlayerState_广智._Data_Player_招式系数 = 轻击三连_2;
            _Mono组件_广智.StartCoroutine(Cor_上挑());
        }
        else
        {
            _PlayerState_广智._轻攻击序号 = 1;
            _PlayerState_广智._Data_Player_招式系数 = 轻击三连_3;
            _Mono组件_广智.StartCoroutine(Cor_下劈());
        }
    }

    private void F_攻击命中回调()
    {
        // Each hit adds the current swing's 棍势值 to 蓄力, which 闪避 checks before allowing 大风车 or 撑杆跳.
        _PlayerState_广智._Curr蓄力 += _PlayerState_广智._Data_Player_招式系数._棍势值;
    }

    private Vector2 F_播放动画并计算冲力(string aniName)
    {
        _PlayerState_广智.F_设置攻击();
        _Timer = _PlayerState_广智._Dict_Anis_name_time[aniName];
        // Example: a 0.6 s clip sets _Timer to 0.6 and the combo window to 0.9. A new light attack
        // within 0.3 s of the swing ending therefore continues the sequence instead of restarting
        // at 横扫.
        _PlayerState_广智._广智State_攻击连段_判定Timer = _Timer + 0.3f;
        _Mono组件_广智._Ani.Play(aniName);
        // Reset so that a fresh press during this swing is needed to chain the next one.
        _NextState = TypeName_广智.正常移动;
        return new Vector2((_PlayerState_广智._Data._朝向右边 ? 1 : -1) * _Speed, 0);
    }
    private IEnumerator Cor_横扫()
    {
        _MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        // 保留 当前 朝向 方向
        yield return null;// 至少等一帧

        var currDirVelocity = F_播放动画并计算冲力("Player_横扫");

        yield return new WaitForSeconds(0.1f);
        // The dash lands 0.1 s into the animation, using the facing fixed when the clip started.
        _PlayerState_广智._Rb2D.velocity = currDirVelocity;
    }
    private IEnumerator Cor_上挑()
    {
        _MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        // 保留 当前 朝向 方向
        yield return null;// 至少等一帧

        var currDirVelocity = F_播放动画并计算冲力("Player_上挑");

        yield return new WaitForSeconds(0.1f);
        _PlayerState_广智._Rb2D.velocity = currDirVelocity;
    }

    private IEnumerator Cor_下劈()
    {
        _MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        // 保留 当前 朝向 方向
        yield return null;// 至少等一帧

        var currDirVelocity = F_播放动画并计算冲力("Player_下劈");

        yield return new WaitForSeconds(0.1f);
        _PlayerState_广智._Rb2D.velocity = currDirVelocity;
    }

}
