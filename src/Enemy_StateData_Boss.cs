/*
 * Boss state data that uses the dedicated boss HP bar and overrides target removal, the start of
 * chasing and HP bar updates.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// Boss 血条是单独设计的 UI
/// </summary>
public class Enemy_StateData_Boss : Enemy_StateData_Base<EnemyAI_Boss,EnemyState_Boss,Enemy_StateData_Boss>
{
    public ItemUI_BossHP _UI_BossHP;
    public bool _Is飞升;
    
    public Enemy_StateData_Boss(EnemyAI_Boss mono) : base(mono)
    {
        
    }

    public override void F_Remove_Target(Transform tsf)
    {
        // Transforms on layer 3 stay in the target list; any other transform is removed and clears
        // the hostile-in-view flag, and the all-empty check runs in both cases.
        if (tsf.gameObject.layer != 3)
        {
            _List_TriggerEnter_Target.Remove(tsf);
            _Is视野范围内_敌对单位 = false;
        }

        F_判断Target是否全空();
    }

    protected override void F_更新_Is追击中()
    {
        // Once chasing, this method never clears it. Chasing starts when a hostile unit is in
        // view, or when the player is in view and _可以被敌人发现 is true.
        if (_mIs追击中) return;
        
        if (_mIs视野范围内_敌对单位) _Is追击中 = true;
        else if (_mIs视野范围内_Player && BELTELIO_MonoSingleton<GameManager>.Instance._PC._可以被敌人发现) 
            _Is追击中 = true;
    }

    public override void F_获取血条UI()
    {
        _UI_BossHP = BELTELIO_MonoSingleton<UIManager>.Instance.F_Get_ItemUI_BossHP();
        // The bar starts hidden. F_设置UI血量 shows it and refreshes its values, and does nothing
        // until this method has assigned _UI_BossHP.
        _UI_BossHP._可见性 = false;
        _UI_BossHP.F_SetVal(_Curr生命, _MaxHP);
        _UI_BossHP.F_设置名字(_Mono组件._EnemyName.ToString());
    }

    public override void F_设置UI血量(float currHP, float maxHP, bool _可见性 = true)
    {
        if (_UI_BossHP == null)
        {
            return;
        }

        _UI_BossHP._可见性 = _可见性;
        // When hiding, the values are not refreshed, so the bar keeps its last numbers until it is
        // shown again.
        if (_可见性)
        {
            _UI_BossHP.F_SetVal(currHP, maxHP);   
        }
    }
}
