/*
 * Pause panel that wires the resume and return-to-main buttons to UIManager with a click sound; a
 * third button only plays the sound. It also formats the save's play time.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_Pause : UIBase
{
    public Button _Btn_继续游戏;
    public Button _Btn_调戏休整;
    public Button _Btn_改日再战;

    public Text _Text_游戏时长;
    public void F_显示当前存档时间(float time)
    {
        int m = (int)(time / 60);
        // For 125.5 seconds, m is 2 and s is 5.5, shown as 2分05.50秒.
        float s = time - m * 60;

        _Text_游戏时长.text = string.Format("当前存档游玩时间\n{0}分{1}秒", m, s.ToString("00.00"));
    }
    private void Start()
    {
        _Btn_继续游戏.onClick.AddListener(() =>
        {
            BELTELIO_MonoSingleton<UIManager>.Instance.F_InGame_继续游戏();
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_UISFX_点击();
        });

        _Btn_调戏休整.onClick.AddListener(() =>
        {
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_UISFX_点击();
        });

        _Btn_改日再战.onClick.AddListener(() =>
        {
            BELTELIO_MonoSingleton<UIManager>.Instance.F_InGame_返回主页();
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_UISFX_点击();
        });
    }
}
