/*
 * Data for 鼠校尉 that adds a shield value and a health bar able to show it. The constructor picks
 * the bar according to 有盾. When there is a shield, F_显示 refills it to _MaxHP and F_隐藏 hides both
 * bars.
 */
using UnityEngine;

/// <summary>
/// 鼠校尉的AI数据类
/// </summary>
public class Enemy_StateData_鼠校尉 : Enemy_StateData_狼剑客
{
    public float _Curr生命_盾;

    protected ItemUI_EnemyHP_带盾 _UI_HP_带盾;
    bool _有盾 = true;
    public Enemy_StateData_鼠校尉(EnemyAI_鼠校尉 mono, bool 有盾) : base(mono) 
    {
        _有盾 = 有盾;
        if (_有盾)
        {
            _UI_HP_带盾 = UIManager.Instance.F_Get_ItemUI_EnemyHP_带盾();
            _UI_HP = _UI_HP_带盾;



            //动画显示
            _Mono组件._Ani.SetFloat("_有盾", 1);
        }
        else
        {
            // A negative value keeps BeAttack's shield test, which needs a value above 0, from
            // passing.
            _Curr生命_盾 = -100;
            _UI_HP = UIManager.Instance.F_Get_ItemUI_EnemyHP();
        }
    }
    /// <summary>
    /// Overridden as empty; the bar is assigned in the constructor instead.
    /// </summary>
    public override void F_获取血条UI()
    {
        return;
    }
    public override void F_设置UI血量(float currHP, float maxHP, bool _可见性 = true)
    {
        if (_UI_HP == null) return;
        _UI_HP._可见性 = _可见性;
        _UI_HP.F_SetVal(currHP, maxHP);
    }
    public void F_设置UI血量_盾(float currHP, float maxHP, bool _可见性 = true)
    {
        if (_UI_HP == null) return;
        _UI_HP._可见性 = _可见性;
        _UI_HP_带盾.F_SetVal_盾(currHP, maxHP);
    }

    public override void F_显示()
    {
        base.F_显示();
        if (_有盾)
        {
            _Curr生命_盾 = _MaxHP;
            F_设置UI血量(_Curr生命, _MaxHP, false);
            F_设置UI血量_盾(_Curr生命_盾, _MaxHP, false);

            //动画显示
            _Mono组件._Ani.SetFloat("_有盾", 1);
        }
    }
    public override void F_隐藏()
    {
        base.F_隐藏();
        if (_有盾)
        {
            F_设置UI血量(1, 1, false);
            F_设置UI血量_盾(1, 1, false);
            //动画显示
            _Mono组件._Ani.SetFloat("_有盾", 1);
        }
    }



}
