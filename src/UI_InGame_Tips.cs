/*
 * Fades a text tip in and out over half a second, on unscaled time so the fades run even while
 * time is paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_Tips : UIBase
{
    public CanvasGroup _CG_前路不通;
    public Text _Text_前路不通;
    private void Start()
    {
        _CG_前路不通.blocksRaycasts = false;
        _CG_前路不通.alpha = 0;
    }
    public void F_显示Tips(string str)
    {
        _Text_前路不通.text = str;
        _CG_前路不通.DOFade(1, 0.5f).SetUpdate(true);
    }
    public void F_隐藏Tips()
    {
        _CG_前路不通.DOFade(0, 0.5f).SetUpdate(true);
    }

}
