/*
 * Shows a chapter banner once per save: on the chapter event it checks the chapter's flag in save
 * data, marks it triggered, saves, and runs a fade in, hold and fade out on unscaled time.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_章节提示 : UIBase
{
    public List<Sprite> _List_章节图片;
    public Image _Img_章节图片;

    Sequence DOS;
    public void F_显示章节提示(BELTELIO_EventArgs args)
    {
        // Chapter IDs start at 1, so ID 1 maps to sprite 0; IDs outside the sprite list are
        // ignored.
        int 章节index = ((EventArgs_章节提示)args)._章节ID - 1;
        Debug.LogError($"UI_InGame_章节提示>>EventArgs_章节提示>>{章节index}" );
        if (章节index < _List_章节图片.Count && 章节index >= 0 && !BELTELIO_MonoSingleton<MyDataManager>.Instance._mData_SL._List_章节提示_ID_是否已经触发[章节index])
        {
            StartCoroutine(Cor_章节提示(章节index));

            BELTELIO_MonoSingleton<MyDataManager>.Instance._mData_SL._List_章节提示_ID_是否已经触发[章节index] = true;
            BELTELIO_MonoSingleton<MyDataManager>.Instance.F_保存数据();
        }
    }

    IEnumerator Cor_章节提示(int index)
    {
        // Killing the old sequence and fades first lets a new banner start from the current alpha
        // without competing tweens.
        DOS?.Kill();
        _CG.DOKill();
        yield return null;
        _Img_章节图片.sprite = _List_章节图片[index];
        DOS = DOTween.Sequence().SetUpdate(true);
        DOS.Append(_CG.DOFade(1, 1).SetUpdate(true));
        DOS.AppendInterval(2).SetUpdate(true);
        DOS.Append(_CG.DOFade(0, 2).SetUpdate(true));
    }

    private void Start()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_章节提示._EventID, F_显示章节提示);
    }
}
