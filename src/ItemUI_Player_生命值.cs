/*
 * Player health bar with two-way trailing: damage drops the solid fill at once while the ghost
 * image, tinted _虚_扣血, trails down; healing raises the ghost at once, tinted _虚_回血, while the
 * solid fill eases up to it.
 */
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.GraphicsBuffer;

public class ItemUI_Player_生命值 : ItemUI_生命值
{
    public Color _虚_扣血;
    public Color _虚_回血;

    private bool _is扣血;

    /// <summary>
    /// Overrides the base Update without calling it, so only one image eases per frame, chosen by
    /// the last F_SetVal.
    /// </summary>
    protected override void Update()
    {
        if (_is扣血)
        {
            _Img_虚.fillAmount = Mathf.Lerp(_Img_虚.fillAmount, _Img_实.fillAmount, Time.deltaTime * 3);
        }
        else
        {
            _Img_实.fillAmount = Mathf.Lerp(_Img_实.fillAmount, _Img_虚.fillAmount, Time.deltaTime * 3);
        }
    }

    public override void F_SetVal(float currVal, float maxVal)
    {
        var fill = currVal / maxVal;

        var fill_实 = _Img_实.fillAmount;

        if (fill >= fill_实)
        {
            _is扣血 = false;
            _Img_虚.color = _虚_回血;
            _Img_虚.fillAmount = fill;
        }
        else
        {
            _is扣血 = true;
            _Img_虚.color = _虚_扣血;
            _Img_实.fillAmount = fill;
        }
    }
}
