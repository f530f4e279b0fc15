/*
 * Enemy health bar that passes current and maximum health to an inner health widget.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ItemUI_EnemyHP : ItemUIBase<ItemUI_EnemyHP>
{
    [SerializeField]
    private ItemUI_生命值 _ItemUI_生命值;
    /// <summary>
    /// 当生命变化的时候调用赋值
    /// </summary>
    public void F_SetVal(float currVal, float maxVal)
    {
        _ItemUI_生命值.F_SetVal(currVal, maxVal);
    }
}
