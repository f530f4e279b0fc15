/*
 * Adds an ascension phase to the ghost boss and plays an entrance sound that fades out when the
 * player dies or the boss is destroyed. The first hit that brings health to half or below switches
 * to that phase. During it, hits and freezes are ignored through _Data._Is飞升, and the zombies it
 * raises heal the boss by calling F_接触僵尸_回复生命.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using static EnemyState_Boss;

public class EnemyAI_幽魂_金池 : EnemyAI_幽魂
{
    private AudioSource _AudioS_金池长老入场;
    private bool _已经飞升;
    private bool _音效已经销毁;

    public override Enum_对话类型 _对话类型_见面 => Enum_对话类型.Null;
    public override Enum_对话类型 _对话类型_死亡 => Enum_对话类型.击败金池长老后;

    /// <summary>
    /// The ascension state is added beside the base states. The entrance sound starts here, and the
    /// player-death event is hooked so it can fade the sound.
    /// </summary>
    public override void F_添加状态()
    {
        base.F_添加状态();
        _FSM.states.Add(EnemyStateName_Type.飞升, new EnemyState_金池_飞升().Init(_Data));
        _已经飞升 = false;
        _AudioS_金池长老入场 = BELTELIO_MonoSingleton<AudioManager>.Instance.F_GO_Play_SFX_金池长老入场();
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_Player_死亡._EventID, F_销毁音效);
    }

    /// <summary>
    /// Takes event args or null. The flag makes later calls do nothing, and the Unity null check
    /// skips a source that is already gone. Volume fades linearly to zero over 3 seconds, then the
    /// sound object is destroyed.
    /// </summary>
    private void F_销毁音效(BELTELIO_EventArgs args)
    {
        if (_音效已经销毁)
        {
            return;
        }
        if (!_AudioS_金池长老入场)
        {
            return;
        }
        _音效已经销毁 = true;
        _AudioS_金池长老入场.DOFade(0f, 3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(_AudioS_金池长老入场.gameObject);
        });
    }

    protected override void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_Player_死亡._EventID, F_销毁音效);
        F_销毁音效(null);
        base.OnDestroy();
    }

    public override void F_定身(float 时间)
    {
        if (_Data._Is飞升)
        {
            return;
        }
        base.F_定身(时间);
    }

    public override void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        if (_Data._Is飞升)
        {
            return;
        }
        if (_Data._Is死亡)
        {
            return;
        }
        if (_Data._Is虚幻)
        {
            return;
        }
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
        Debug.LogWarning($"<<{name}>>被攻击<<{atk_生命}>>");
        _BeAttack_Pos = atk_Pos;
        _BeAttack_击退力度 = atk_击退力度;
        if (_Cor_受击变色 != null)
        {
            StopCoroutine(_Cor_受击变色);
        }
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());
        _Data._Curr生命 -= atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);
        // With 1000 max HP, the first hit that leaves 500 or less switches to ascension and
        // returns, so death and stagger are not checked for that hit.
        if (!_已经飞升)
        {
            if (_Data._Curr生命 <= _Data._MaxHP / 2)
            {
                _已经飞升 = true;
                ChangeState(EnemyStateName_Type.飞升);
                return;
            }
        }
        if (_Data._Curr生命 <= 0)
        {
            BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(_Data._击杀经验值);
            F_Action_Boss死亡();
            ChangeState(EnemyStateName_Type.死亡);
        }
        else
        {
            // Reaching the stagger limit resets it and raises the limit by _僵直数值增长, so each later
            // stagger needs more. Below the limit, the boss is pushed horizontally away from the
            // hit.
            _Data._Curr僵直数值 += atk_僵直;
            if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
            {
                _Data._Curr僵直数值 = 0;
                _Data._Max僵直数值 += _Data._僵直数值增长;
                ChangeState(EnemyStateName_Type.受击);
            }
            else
            {
                _Data._Mono组件._Rb2D.velocity = 1.1f * _BeAttack_击退力度 * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0);
            }
        }
    }

    public void F_接触僵尸_回复生命()
    {
        // Each zombie that reaches the boss heals 7.5% of max HP, for example 75 HP on a 1000 HP
        // boss, up to the maximum.
        _Data._Curr生命 = Mathf.Clamp(_Data._Curr生命 + _Data._MaxHP * 0.075f, 0, _Data._MaxHP);
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);
    }
}
