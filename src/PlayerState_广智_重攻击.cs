/*
 * Heavy attack with three variants, picked by the owner's _重击选项. 普通 gives the 突刺 thrust, while 撑杆跳
 * and 大风车 are set by 闪避 when 蓄力 is full and spend all 蓄力. Each variant loads its coefficients,
 * applies them through F_设置攻击, and runs a coroutine on 广智's MonoBehaviour that ends by returning
 * to 正常移动. OnExit undoes what the coroutines change, so an early exit leaves no stale drag,
 * collision or option.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using BELTELIO;

public class PlayerState_广智_重攻击 : PlayerState_广智_Base
{
    SO_Item_Player_招式系数 突刺;
    SO_Item_Player_招式系数 撑杆跳;
    SO_Item_Player_招式系数 大风车;
    public override PlayerState_广智_Base Init(PlayerState_广智救我 ps)
    {
        base.Init(ps);
        突刺 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.突刺);
        撑杆跳 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.撑杆跳);
        大风车 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.大风车);
        return this;
    }
    public override void OnEnter()
    {
        // While set, the owner's F_受击 takes 40% damage and skips the hit-reaction state.
        _PlayerState_广智._释放蓄力状态 = true;
        if (_PlayerState_广智._重击选项 == Enum_广智_重攻击.普通)
        {
            _PlayerState_广智._Data_Player_招式系数 = 突刺;
            _PlayerState_广智.F_设置攻击();
            _Mono组件_广智.StartCoroutine(Cor_突刺());
        }
        else if (_PlayerState_广智._重击选项 == Enum_广智_重攻击.撑杆跳)
        {
            _PlayerState_广智._Data_Player_招式系数 = 撑杆跳;
            _PlayerState_广智.F_设置攻击();
            _PlayerState_广智._Curr蓄力 = 0;
            _Mono组件_广智.StartCoroutine(Cor_撑杆跳());
        }
        else if (_PlayerState_广智._重击选项 == Enum_广智_重攻击.大风车)
        {
            _PlayerState_广智._Data_Player_招式系数 = 大风车;
            _PlayerState_广智.F_设置攻击();
            _PlayerState_广智._Curr蓄力 = 0;
            _Mono组件_广智.StartCoroutine(Cor_大风车());
        }
    }

    IEnumerator Cor_突刺()
    {
        _Mono组件_广智._Ani.Play("突刺_0");
        // 如果 没按 上下左右
        Vector2 currDir;
        // With no directional input the thrust uses the facing side; for example, facing left
        // gives (-1,0).
        if (_PlayerState_广智._Data._Dir == Vector2.zero)
        {
            currDir = new Vector2(_PlayerState_广智._Data._朝向右边 ? 1 : -1, 0);
        }
        else
        {
            currDir = _PlayerState_广智._Data._Dir;
        }

        yield return new WaitForSeconds(0.5f);
        _Mono组件_广智._Ani.Play("突刺_1");

        // Zero drag keeps the 44-unit dash at full speed for its window. Drag is restored from the
        // value saved when the form was entered.
        _PlayerState_广智._Rb2D.drag = 0;
        // 忽略玩家与 怪物碰撞
        Physics2D.IgnoreLayerCollision(6, 3);
        _PlayerState_广智._Rb2D.velocity = currDir * 44;

        yield return new WaitForSeconds(0.15888f);// 8帧
        Physics2D.IgnoreLayerCollision(6, 3, false);
        _PlayerState_广智._Rb2D.drag = _PlayerState_广智._EnterDrag;
        _Mono组件_广智._Ani.Play("突刺_2");

        yield return new WaitForSeconds(0.3f);
        F_广智_ChangeState(TypeName_广智.正常移动);
    }
    IEnumerator Cor_撑杆跳()
    {
        _Mono组件_广智._Ani.Play("撑杆跳");

        Vector2 currDir = new Vector2(_PlayerState_广智._Data._朝向右边 ? 1 : -1, 0);
        // 保留 当前 朝向 方向
        yield return null;// 至少等一帧
        // Three pushes of 10, 15 and 20, each after re-reading horizontal input, so the player can
        // turn between hops.
        _PlayerState_广智._Rb2D.velocity = currDir * 10;

        yield return new WaitForSeconds(0.2f);
        _MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        currDir = new Vector2(_PlayerState_广智._Data._朝向右边 ? 1 : -1, 0);
        // 保留 当前 朝向 方向
        yield return null;// 至少等一帧
        _PlayerState_广智._Rb2D.velocity = currDir * 15;


        yield return new WaitForSeconds(0.25f);
        _MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        currDir = new Vector2(_PlayerState_广智._Data._朝向右边 ? 1 : -1, 0);
        // 保留 当前 朝向 方向
        yield return null;// 至少等一帧
        _PlayerState_广智._Rb2D.velocity = currDir * 20;


        //拍地板
        yield return new WaitForSeconds(0.17f);
        // The effect spawns 2.75 units ahead on the side the player faces.
        Object.Instantiate(_Mono组件_广智._拍地板特效Prefab, _Mono组件_广智.transform.position + new Vector3((_PlayerState_广智._Data._朝向右边 ? 1 : -1) * 2.75f, 0, 0), Quaternion.identity);


        // 落地
        yield return new WaitForSeconds(0.35f);
        F_广智_ChangeState(TypeName_广智.正常移动);
    }
    IEnumerator Cor_大风车()
    {
        _Mono组件_广智._Ani.Play("大风车");

        // 如果 没按 上下左右
        Vector2 currDir;
        if (_PlayerState_广智._Data._Dir == Vector2.zero)
        {
            currDir = new Vector2(_PlayerState_广智._Data._朝向右边 ? 1 : -1, 0);
        }
        else
        {
            currDir = _PlayerState_广智._Data._Dir;
        }

        // Speed is reapplied every 0.075 s over eight steps, about 0.6 s in all, so any loss
        // between steps is undone.
        for (int i = 0; i < 8; i++)
        {

            _PlayerState_广智._Rb2D.velocity = currDir * 15;
            yield return new WaitForSeconds(0.075f);
        }

        F_广智_ChangeState(TypeName_广智.正常移动);
    }




    public override void OnExit()
    {
        // Resets to 普通 so the next plain heavy press gives 突刺 again.
        _PlayerState_广智._重击选项 = Enum_广智_重攻击.普通;
        _PlayerState_广智._释放蓄力状态 = false;
        Physics2D.IgnoreLayerCollision(6, 3, false);
        // Stops any coroutine still running on 广智's MonoBehaviour, so an interrupted move cannot
        // later change velocity or switch state.
        _Mono组件_广智.StopAllCoroutines();
        _PlayerState_广智._Rb2D.drag = _PlayerState_广智._EnterDrag;
    }
    public override void OnUpdate()
    {
    }

}
