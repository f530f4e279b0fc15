/*
 * Boss health bar that passes health changes to an inner health widget and shows the boss name in
 * a text field.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ItemUI_BossHP : ItemUIBase<ItemUI_BossHP>
{
    [SerializeField]
    private Text _Text_Name;
    [SerializeField]
    private ItemUI_生命值 _ItemUI_生命值;

    /// <summary>
    /// 当生命变化的时候调用赋值
    /// </summary>
    public void F_SetVal(float currVal, float maxVal)
    {
        _ItemUI_生命值.F_SetVal(currVal, maxVal);
    }
    public void F_设置名字(string str)
    {
        _Text_Name.text = str;
    }
}
