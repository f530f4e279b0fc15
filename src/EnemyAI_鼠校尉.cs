/*
 * An enemy AI that reuses the 狼剑客 states but swaps in Enemy_StateData_鼠校尉 as its data. BeAttack
 * sends a frontal hit into the shield value and any other hit into health, poise and knockback,
 * and changes state to 受击 or 死亡 as the values run out.
 */
using UnityEngine;

/// <summary>
/// 鼠校尉的AI
/// </summary>
public class EnemyAI_鼠校尉 : EnemyAI_狼剑客
{
    /// <summary>
    /// Passed to the data constructor. When it is false the data sets the shield to -100, so the
    /// shield branch in BeAttack is never taken.
    /// </summary>
    [SerializeField] bool _有盾 = true;

    protected Enemy_StateData_鼠校尉 _mData_鼠校尉;

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        _ = _Data;
        _FSM.AddState(EnemyStateName_Type.站立, (new EnemyState_狼剑客_站立()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, (new EnemyState_狼剑客_散步()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, (new EnemyState_狼剑客_追击()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, (new EnemyState_狼剑客_攻击()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, (new EnemyState_狼剑客_受击()).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, (new EnemyState_狼剑客_死亡()).Init(_Data));

    }
    public override Enemy_StateData_狼剑客 _Data 
    { 
        get 
        {
            // Stores one new object in both _mData and _mData_鼠校尉, so _Data_鼠校尉 stays null until
            // this getter has run once, which Init ensures.
            if (_首次更新Data || _mData == null)
            {
                _首次更新Data = false;
                _mData_鼠校尉 = new Enemy_StateData_鼠校尉(this, _有盾);
                _mData = _mData_鼠校尉;
            }
            return _mData; 
        }
    }
    public Enemy_StateData_鼠校尉 _Data_鼠校尉 { get { return _mData_鼠校尉; } }

    public override void BeAttack(float atk_生命, float atk_僵直, float atk_击退力度, Vector2 atk_Pos, bool atk_Is远程 = false)
    {
        //屏蔽敌方攻击
        //===========
        if (_Data._Is死亡) return;
        if (_Data._Is虚幻) return;

        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;

        Debug.Log($"<<{name}>>被攻击<<{atk_生命}>>");
        _BeAttack_Pos = atk_Pos;
        _BeAttack_击退力度 = atk_击退力度;

        Debug.LogError("==============="+_Data_鼠校尉._Curr生命_盾);
        //护盾吸收伤害
        bool _isRight = _Data._Mono组件.transform.localScale.x > 0;
        bool _isEnemyRight = (atk_Pos.x > _Data._Mono组件.transform.position.x);
        if (_Data_鼠校尉._Curr生命_盾 > 0 && _isRight == _isEnemyRight)
        {
            Debug.LogError("护盾吸收伤害");
            // Overflow damage is not carried into health: a shield of 5 hit for 20 ends at -15 and
            // _Curr生命 is unchanged.
            _Data_鼠校尉._Curr生命_盾 -= atk_生命;
            _Data_鼠校尉.F_设置UI血量_盾(_Data_鼠校尉._Curr生命_盾, _Data._MaxHP, true);

            if (_Data_鼠校尉._Curr生命_盾 <= 0)
            {
                //隐藏盾
                _Data_鼠校尉._Mono组件._Ani.SetFloat("_有盾", 0);
                ChangeState(EnemyStateName_Type.受击);
            }
        }
        else
        {
            //受击晃身
            if (_Cor_受击变色 != null) StopCoroutine(_Cor_受击变色);
            _Cor_受击变色 = StartCoroutine(Cor_受击变色());


            //我的逻辑
            _Data._Curr生命 -= atk_生命;

            //====回调====
            _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);

            //血量到0，进入死亡状态
            if (_Data._Curr生命 <= 0)
            {
                GameManager.Instance.F_获得经验(_Data._击杀经验值);
                ChangeState(EnemyStateName_Type.死亡);
            }
            else
            {
                // Poise builds up across hits: with a maximum of 30 and a current value of 25, a
                // hit of 10 gives 35, so poise resets to 0, the maximum grows by _僵直数值增长 and the
                // state becomes 受击.
                _Data._Curr僵直数值 += atk_僵直;
                //僵直消耗完毕
                if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
                {
                    _Data._Curr僵直数值 = 0;
                    _Data._Max僵直数值 += _Data._僵直数值增长;
                    ChangeState(EnemyStateName_Type.受击);
                }
                else
                {
                    //击退
                    _Data._Mono组件._Rb2D.velocity = ((0.8f) * _BeAttack_击退力度) * new Vector2((transform.position.x > _BeAttack_Pos.x ? 1 : -1), 0);
                }
            }
        }
        
    }



}
