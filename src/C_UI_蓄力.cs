/*
 * Shows charge on a fill image as currVal divided by maxVal, and shows the bean count by fading a
 * row of images in or out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BELTELIO;
using DG.Tweening;
public class C_UI_蓄力 : MonoBehaviour
{
    [SerializeField]
    private Image _Img_实;

    [SerializeField]
    private List<Image> _List_豆子图片;

    public GameObject _豆子锁1;
    public GameObject _豆子锁2;

    public void F_SetVal(float currVal, float maxVal)
    {
        _Img_实.fillAmount = currVal/ maxVal;
    }

    public void F_Set豆子(int val)
    {
        int i = 0;
        // The loop index carries over between the two loops. The first val images fade in and
        // every later one fades out, each over 0.3 s.
        for (; i < val; i++)
        {
            _List_豆子图片[i].DOFade(1,0.3f);
        }
        for (; i < _List_豆子图片.Count; i++)
        {
            _List_豆子图片[i].DOFade(0, 0.3f);
        }
    }
}
