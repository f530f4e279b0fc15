/*
 * Decoy skill: it spends mana, starts the cooldown, tints the player, spawns a decoy at the
 * player's position and dashes. After a 0.3 s wind-up the player moves freely at speed 10 until
 * the skill duration ends. During the free phase, a light attack chains into 破隐一击 and drinking
 * heals. OnExit clears the tint and the flag and destroys the decoy on any exit.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerState_聚形散气 : Player_StateBase
{
    public PlayerState_聚形散气()
    {
        _Data_Player_技能 = MyDataManager.F_Get_Player_技能(Eunm_Player_技能.聚形散气);
    }
    public override void OnEnter()
    {
        _前摇结束 = false;
        _Data.F_设置技能CD(_Data._聚形散气TimerID,_Data_Player_技能._冷却时间);
        _Data._Curr法力 -= this._Data_Player_技能._法力消耗;
        _Timer = _Data_Player_技能._持续时间;
        _NextState = Player_StateName_Type.正常移动;
        _Mono组件._SR_Model.DOColor(new Color(0.4f, 0.6f, 1, 0.9f), 0.33f);
        _EnterDrag = _Rb2D.drag;
        _Rb2D.drag = 0;
        _Rb2D.velocity = Vector2.zero;
        // Kept so that OnExit can destroy this decoy whichever way the state ends.
        _猴子猴孙_聚形散气 = GameObject.Instantiate(_Mono组件._PlayerAI_猴子猴孙_聚形散气, _Mono.transform.position, Quaternion.identity);
        _Ani.Play("完美闪避");
        if (_Data._Dir == Vector2.zero)
        {
            _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 13, 0);
        }
        else
        {
            _Rb2D.velocity = _Data._Dir * 13;

        }

        _Data._Is聚形散气 = true;
        // The dash keeps its speed of 13 for this wind-up, because drag is 0 and nothing else sets
        // velocity until the wind-up ends.
        _前摇Timer = 0.3f;

        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_完美闪避();
    }


    float _EnterDrag;
    float _前摇Timer;
    bool _前摇结束;
    EnemyAI_猴子猴孙_聚形散气 _猴子猴孙_聚形散气;
    public override void OnExit()
    {
        _Rb2D.drag = _EnterDrag;
        _Mono组件._SR_Model.DOColor(new Color(1, 1, 1, 1), 0.33f);
        _Data._Is聚形散气 = false;
        if (_猴子猴孙_聚形散气 != null)
        {
            _猴子猴孙_聚形散气.F_销毁();
            _猴子猴孙_聚形散气 = null;
        }
    }

    public override void OnUpdate()
    {
        // The overall duration keeps counting during the wind-up and during drinking, so both use
        // up skill time.
        _Timer -= Time.deltaTime;
        if (!_前摇结束)
        {
            _前摇Timer -= Time.deltaTime;
            if (_前摇Timer <= 0)
            {
                _前摇结束 = true;
            }
        }
        else
        {
            if (F_PlayerMove(10f, true))
            {
                _Ani.Play("跑步");
            }
            else
            {
                _Ani.Play("站立");
            }
        }
        if (_Timer <= 0)
        {
            ChangeToState(Player_StateName_Type.正常移动);
        }
    }



    public override void F_轻攻击()
    {
        // Ignored during the wind-up or while drinking.
        if (_前摇结束)
            ChangeToState(Player_StateName_Type.破隐一击);
    }

    public override void F_喝酒()
    {
        if (!_前摇结束)
            return;
        if (_Data._Curr酒 <= 0)
            return;
        
        // Reuses the wind-up timer as a 0.6 s drinking lock in which movement and attacks are
        // ignored.
        _前摇Timer = 0.6f;
        _前摇结束 = false;
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("喝酒");
        _NextState = Player_StateName_Type.正常移动;
        _Data._Curr酒--;
        // Heals by a fraction of max health: max 100 with 葫芦_恢复 0.3 restores 30.
        _Data._Curr生命 += _Data._Max生命 * _Data._葫芦_恢复;

        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_喝酒();

    }
}
