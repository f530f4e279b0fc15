/*
 * Charged heavy attack of the normal form. OnEnter restarts a coroutine that gives three forward
 * impulses, plays 蓄力攻击 for its clip length, and picks one of four coefficient sets by _释放豆子. The
 * hit callback picks a matching camera shake. OnExit removes the callback, clears the flag and
 * effect, and stops the coroutine so no impulse lands after the state ends.
 */
using System.Collections;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class PlayerState_释放蓄力 : Player_StateBase
{
    SO_Item_Player_招式系数 _Data_Player招式_系数_0;
    SO_Item_Player_招式系数 _Data_Player招式_系数_1;
    SO_Item_Player_招式系数 _Data_Player招式_系数_2;
    SO_Item_Player_招式系数 _Data_Player招式_系数_3;

    public PlayerState_释放蓄力()
    {
        _Data_Player招式_系数_0 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.重击_劈棍_0);
        _Data_Player招式_系数_1 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.重击_劈棍_1);
        _Data_Player招式_系数_2 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.重击_劈棍_2);
        _Data_Player招式_系数_3 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.重击_劈棍_3);
    }

    Coroutine _Cor_动作中向前力;
    public override void OnEnter()
    {
        // Stops a coroutine left from a previous entry, so two push sequences never overlap.
        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
        }
        AudioManager.Instance.F_Play_SFX_玩家_蓄力时();
        _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力());

        _Ani.Play("蓄力攻击");
        _Timer = _Data._Dict_AniName_time["蓄力攻击"];
        _NextState = Player_StateName_Type.正常移动;

        _Data._释放蓄力状态 = true;
        // Knockback is fixed at 15 for every charge level.
        _Mono组件._C_攻击判断._击退力度 = 15;
        // Values 1 to 3 select sets 1 to 3; 0 or any other value falls back to set 0.
        if (_Data._释放豆子 == 1)
        {
            _Data_Player_招式系数 = _Data_Player招式_系数_1;
        }
        else if (_Data._释放豆子 == 2)
        {
            _Data_Player_招式系数 = _Data_Player招式_系数_2;
        }
        else if (_Data._释放豆子 == 3)
        {
            _Data_Player_招式系数 = _Data_Player招式_系数_3;
        }
        else
        {
            _Data_Player_招式系数 = _Data_Player招式_系数_0;
        }
        F_创建攻击命中回调();
    }
    public override void F_攻击命中回调()
    {
        if (_Data._释放豆子 == 1)
        {
            // The first shake value rises with the level, from 0.6 at level 0 to 0.9 at level 3.
            BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕震动(0.7f, 0.08f, 13);
        }
        else if (_Data._释放豆子 == 2)
        {
            BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕震动(0.8f, 0.1f, 14);
        }
        else if (_Data._释放豆子 == 3)
        {
            BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕震动(0.9f, 0.12f, 15);
        }
        else
        {
            BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕震动(0.6f, 0.06f, 12);
        }
    }
    public override void OnExit()
    {
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
        _Data._释放蓄力状态 = false;
        _Mono组件._Player_蓄力特效.gameObject.SetActive(false);

        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    IEnumerator Cor_动作中向前力()
    {
        // 停止之前的 速度
        _Rb2D.velocity = Vector2.zero;

        // 立刻 就冲出去
        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * 60, 0), ForceMode2D.Impulse);

        // Impulses are 60, then 40 after 0.4 s, then 80 after a further 0.35 s, each toward the
        // side faced at that moment.
        yield return new WaitForSeconds(0.4f);

        F_玩家转向(MyInputManager.Horizontal);
        // 保留 当前 朝向 方向
        yield return null;// 至少等一帧

        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * 40, 0), ForceMode2D.Impulse);

        yield return new WaitForSeconds(0.35f);

        F_玩家转向(MyInputManager.Horizontal);
        // 保留 当前 朝向 方向
        yield return null;// 至少等一帧

        _Rb2D.AddForce(new Vector2((_Data._朝向右边 ? 1 : -1) * 80, 0), ForceMode2D.Impulse);
    }
}
