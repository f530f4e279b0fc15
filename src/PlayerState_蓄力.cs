/*
 * Charges a heavy attack while the player walks slowly: it drains stamina and raises charge each
 * frame, then switches to 释放蓄力 once release is requested. Release can come from letting go of
 * heavy or from running out of stamina. It listens for bean changes to play a sound, and on exit
 * it moves the held beans to 释放豆子 unless 能保留豆子 was set.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.Events;

public class PlayerState_蓄力 : Player_StateBase
{
    public PlayerState_蓄力()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(Eunm_Player_招式.蓄力);
    }

    public override void OnEnter()
    {
        _Mono组件._Player_蓄力特效.gameObject.SetActive(true);
        _Is释放蓄力 = false;

        // The minimum time in charge: even an instant release waits 0.4 s before switching.
        _Timer = 0.4f;
        _Data._能保留豆子 = false;
       BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe( EventArgs_Player_豆子_Change._EventID, F_豆子变化时);
    }

    public void F_豆子变化时(BELTELIO_EventArgs args)
    {
        var curr_args = (EventArgs_Player_豆子_Change)args;
       if(curr_args._当前Val!= 0)
       {
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_蓄力加豆子时();
       }
    }

    public override void OnExit()
    {
         BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe( EventArgs_Player_豆子_Change._EventID, F_豆子变化时);
        _Mono组件._Player_蓄力特效.gameObject.SetActive(false);
        // Runs on every exit, including a roll cancel. The beans are handed to 释放豆子, and the beans
        // and charge are both reset to 0.
        if (!_Data._能保留豆子)
        {
            _Data._释放豆子 = _Data._Curr豆子;
            _Data._Curr豆子 = 0;
            _Data._Curr蓄力 = 0;
        } 

        
    }

    public override void OnUpdate()
    {
        if (F_PlayerMove(6f, true))
        {
            _Ani.Play("跑步");
        }
        else
        {
            _Ani.Play("站立");
        }
        _Timer -= Time.deltaTime;
        if (_Is释放蓄力 && _Timer <= 0)
        {
            ChangeToState(Player_StateName_Type.释放蓄力);
        }

        // Drains at a per-second rate; reaching 0 forces a release.
        _Data._Curr气力 -= _Data_Player_招式系数._气力消耗 * Time.deltaTime;
        if (_Data._Curr气力 <= 0)
        {
            _Is释放蓄力 = true;
        }

        // No charge is added while holding 3 beans. Otherwise charge grows per second, for example
        // by (20 + 5) × deltaTime.
        if (_Data._Curr豆子 != 3)
        {
            _Data._Curr蓄力 += (_Data_Player_招式系数._棍势值 + _Data._蓄力额外速度) * Time.deltaTime;
        }
    }

    private bool _Is释放蓄力;
    public override void F_重攻击Up()
    {
        
        _Is释放蓄力 = true;
    }

    public override void F_翻滚()
    {
        _Mono组件._Player_蓄力特效.gameObject.SetActive(false);
        ChangeState(Player_StateName_Type.翻滚);
    }

}
