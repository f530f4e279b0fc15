/*
 * Enemy health bar with a second widget that shows shield values next to the inherited health one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ItemUI_EnemyHP_带盾 : ItemUI_EnemyHP
{
    [SerializeField]
    private ItemUI_生命值 _ItemUI_盾值;
    /// <summary>
    /// 当生命变化的时候调用赋值
    /// </summary>
    public void F_SetVal_盾(float currVal, float maxVal)
    {
        _ItemUI_盾值.F_SetVal(currVal, maxVal);
    }
}
