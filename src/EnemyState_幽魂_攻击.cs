/*
 * Drives the ghost boss's attack state as a chain of coroutines. On entry there is a 15% chance of
 * a four-hit shockwave; otherwise it runs a combo of 3 to 5 moves, each picked at random from
 * five. Every combo move ends by calling F_判断是否有后续, which starts the next move or returns to
 * standing. _Cor_攻击 holds the latest coroutine so that OnExit can stop whichever move is running.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;
using static EnemyState_Boss;

public class EnemyState_幽魂_攻击 : EnemyState_Boss
{
    /// <summary>
    /// Damage and knockback multipliers for each move, read from the data manager when the state
    /// object is created.
    /// </summary>
    private SO_Item_招式系数_金池 _系数Data = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_Enemy._ItemData_招式系数_金池;

    private Coroutine _Cor_攻击;
    private Vector2Int _Ran连击次数 = new Vector2Int(3, 6);
    private int _连击次数;
    private int _Max连击次数;
    private float _攻击Timer;

    public override void OnEnter()
    {
        F_攻击();
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Mono.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
    }

    public override void OnUpdate()
    {

    }

    private void F_攻击()
    {
        if (Random.value < 0.15f)
        {
            _Cor_攻击 = _Mono.StartCoroutine(Cor_震荡波四连());
            return;
        }
        _连击次数 = 0;
        // Random.Range with ints excludes the upper bound, so the combo length is 3, 4 or 5.
        _Max连击次数 = Random.Range(_Ran连击次数.x, _Ran连击次数.y);
        F_连击();
    }

    private void F_连击()
    {
        _连击次数++;
        // This is worked out before the move starts. With a length of 3, moves one and two chain
        // onward and move three returns to standing.
        var 有后续 = _连击次数 < _Max连击次数;
        _Ani.Play("New State");
        // The default arm cannot be reached, because Random.Range(0, 5) only yields 0 to 4.
        _Cor_攻击 = Random.Range(0, 5) switch
        {
            0 => _Mono.StartCoroutine(Cor_龟派气功(有后续)),
            1 => _Mono.StartCoroutine(Cor_双峰贯耳(有后续)),
            2 => _Mono.StartCoroutine(Cor_扫地(有后续)),
            3 => _Mono.StartCoroutine(Cor_磕头(有后续)),
            4 => _Mono.StartCoroutine(Cor_震荡波_一段(有后续)),
            _ => throw new System.Exception("为什么回报错？"),
        };
    }

    private void F_判断是否有后续(bool 有后续)
    {
        if (有后续)
        {
            F_连击();
        }
        else
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }

    /// <summary>
    /// Faces the chase target and sets velocity straight at it at 4 times 冲力. A value of 10 gives a
    /// lunge of 40 units per second, and 0 halts the boss in place.
    /// </summary>
    private void F_攻击朝向和冲力(float 冲力)
    {
        Vector2 自己位置 = _Mono.transform.position;
        var 目标位置 = (Vector2)_Data._Pos_追击目标位置;
        bool right = 目标位置.x > 自己位置.x;
        _Rb2D.velocity = Vector2.zero;
        _Rb2D.velocity = 4 * 冲力 * (目标位置 - 自己位置).normalized;
        _Mono.transform.localScale = new Vector3(right ? 1 : -1, 1, 1);
    }

    /// <summary>
    /// After the four-hit clip, half the time the boss finishes with a single charged blast that
    /// chains no further.
    /// </summary>
    private IEnumerator Cor_震荡波四连()
    {
        yield return null;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.震荡波_四连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.震荡波_四连._击退力度;
        _Timer = _Data._Dict_Anis_name_time["震荡波_四连"];
        _Ani.Play("震荡波_四连");
        _攻击Timer = 0;
        // The timer only advances while the boss is not frozen, so a freeze stretches the move
        // instead of cutting it short. Every move below uses the same loop.
        while (_攻击Timer < _Timer)
        {
            if (!_Mono._Is被定)
            {
                _攻击Timer += Time.deltaTime;
            }
            yield return null;
        }
        if (Random.value > 0.5f)
        {
            _Cor_攻击 = _Mono.StartCoroutine(Cor_龟派气功(false));
        }
        else
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }

    private IEnumerator Cor_龟派气功(bool 有后续)
    {
        yield return null;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.龟派气功_释放._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.龟派气功_释放._击退力度;
        F_攻击朝向和冲力(0);

        // The charge lasts a random 0.3 to 2 seconds and the release 0.8 to 1.2 seconds, instead
        // of the clip length from _Dict_Anis_name_time that the other moves use.
        _Timer = Random.Range(0.3f, 2f);
        _Ani.Play("龟派气功_蓄力");
        _攻击Timer = 0;
        while (_攻击Timer < _Timer)
        {
            if (!_Mono._Is被定)
            {
                _攻击Timer += Time.deltaTime;
            }
            yield return null;
        }
        _Timer = Random.Range(0.8f, 1.2f);
        _Ani.Play("龟派气功_释放");
        _攻击Timer = 0;
        while (_攻击Timer < _Timer)
        {
            if (!_Mono._Is被定)
            {
                _攻击Timer += Time.deltaTime;
            }
            yield return null;
        }
        F_判断是否有后续(有后续);
    }

    private IEnumerator Cor_双峰贯耳(bool 有后续)
    {
        yield return null;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.双峰贯耳._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.双峰贯耳._击退力度;
        // Moves that lunge pass 10. The two shockwave moves and the blast pass 0 to stand still.
        F_攻击朝向和冲力(10f);
        _Timer = _Data._Dict_Anis_name_time["双峰贯耳"];
        _Ani.Play("双峰贯耳");
        _攻击Timer = 0;
        while (_攻击Timer < _Timer)
        {
            if (!_Mono._Is被定)
            {
                _攻击Timer += Time.deltaTime;
            }
            yield return null;
        }
        F_判断是否有后续(有后续);
    }

    private IEnumerator Cor_扫地(bool 有后续)
    {
        yield return null;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.扫地._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.扫地._击退力度;
        F_攻击朝向和冲力(10f);
        _Timer = _Data._Dict_Anis_name_time["扫地"];
        _Ani.Play("扫地");
        _攻击Timer = 0;
        while (_攻击Timer < _Timer)
        {
            if (!_Mono._Is被定)
            {
                _攻击Timer += Time.deltaTime;
            }
            yield return null;
        }
        F_判断是否有后续(有后续);
    }

    private IEnumerator Cor_磕头(bool 有后续)
    {
        yield return null;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.磕头._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.磕头._击退力度;
        F_攻击朝向和冲力(10f);
        _Timer = _Data._Dict_Anis_name_time["磕头"];
        _Ani.Play("磕头");
        _攻击Timer = 0;
        while (_攻击Timer < _Timer)
        {
            if (!_Mono._Is被定)
            {
                _攻击Timer += Time.deltaTime;
            }
            yield return null;
        }
        F_判断是否有后续(有后续);
    }

    private IEnumerator Cor_震荡波_一段(bool 有后续)
    {
        yield return null;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * _系数Data.震荡波_一段._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = _系数Data.震荡波_一段._击退力度;
        F_攻击朝向和冲力(0f);
        _Timer = _Data._Dict_Anis_name_time["震荡波_一段"];
        _Ani.Play("震荡波_一段");
        _攻击Timer = 0;
        while (_攻击Timer < _Timer)
        {
            if (!_Mono._Is被定)
            {
                _攻击Timer += Time.deltaTime;
            }
            yield return null;
        }
        F_判断是否有后续(有后续);
    }
}
