/*
 * Victory panel: shows the enemy name and save play time, then slows time to a tenth for two real
 * seconds while fading in, freezes time, and waits for any key to restore play, hide the panel and
 * run the callback.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_得胜 : UIBase
{
    public Text _Text_Name;
    public Text _Text_用时;
    private void Start()
    {
        _CG.alpha = 0;
        _CG.blocksRaycasts = false;
    }

    public void F_显示得胜(Enum_EnemyName name, System.Action action)
    {
        _Text_Name.text = name.ToString();
        _Text_用时.gameObject.SetActive(true);
        float t = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._该存档游玩时间;
        // For 75 seconds, m is 1 and s is 15, shown as 用时:1分15.00秒.
        float m = (int)(t / 60);

        float s = t - m * 60;
        _Text_用时.text = string.Format("用时:{0}分{1}秒", m, s.ToString("00.00"));

        StartCoroutine(Cor_显示得胜(action));
    }
    IEnumerator Cor_显示得胜(System.Action action)
    {
        GameManager._CanPlay = false;
        _CG.blocksRaycasts = true;
        Time.timeScale = 0.1F;
        // The fade uses unscaled time so it runs at normal speed while timeScale is 0.1 or 0.
        _CG.DOFade(1, 0.25f).SetUpdate(true);
        yield return new WaitForSecondsRealtime(2f);
        Time.timeScale = 0;
        while (true)
        {
            if (BELTELIO_MonoSingleton<MyInputManager>.Instance._HMLInput.HMLPaly.AnyKeyDown.WasPressedThisFrame())
            {
                GameManager._CanPlay = true;
                Time.timeScale = 1;
                _CG.DOFade(0, 0.25f).SetUpdate(true);
                _CG.blocksRaycasts = false;
                break;
            }
            else
            {
                yield return null;
            }
        }
        action?.Invoke();
    }
}
