/*
 * Main-menu panel. Start binds the volume sliders to the audio sources and restores their saved
 * values, then hooks each button to UIManager, AudioManager, PlayerPrefs or application calls. The
 * like and coin buttons share F_三连, which acts only while MyDataManager._已三连 is not approximately
 * 1.2. It sets that value to 1.2, fills the three button icons over one second, then fades them
 * out and fades in the success hint.
 */
using UnityEngine;
using UnityEngine.UI;
using BELTELIO;
using DG.Tweening;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;


public class UI_MainMenu : UIBase
{
    [SerializeField] private CanvasGroup _CG_三连成功文本提示;

    [Header("Animator")]
    public Animator _Ani;
    public Animator _Ani_调息休整;

    [Header("按钮")]
    [SerializeField] UnityEngine.UI.Button _Btn_开始游戏;
    [SerializeField] UnityEngine.UI.Button _Btn_重新开始;
    [SerializeField] UnityEngine.UI.Button _Btn_调息休整;
    [SerializeField] UnityEngine.UI.Button _Btn_退出游戏;
    [SerializeField] UnityEngine.UI.Button _Btn_点赞;
    [SerializeField] UnityEngine.UI.Button _Btn_投币;
    [SerializeField] UnityEngine.UI.Button _Btn_收藏;
    [Header("音量")]
    [SerializeField] UnityEngine.UI.Slider _Slider_音乐;
    [SerializeField] UnityEngine.UI.Slider _Slider_音效;

    void Start()
    {
        // The listeners are added before the saved values are assigned. A saved value that differs
        // from the slider's current value therefore reaches the audio sources through them.
        _Slider_音乐.onValueChanged.AddListener((val) => {
            BELTELIO_MonoSingleton<AudioManager>.Instance._AudioS_BGM.volume = val;
        });
        // One slider sets both the UI and the general sound-effect sources.
        _Slider_音效.onValueChanged.AddListener((val) => {
            BELTELIO_MonoSingleton<AudioManager>.Instance._AudioS_UISFX.volume = val;
            BELTELIO_MonoSingleton<AudioManager>.Instance._AudioS_SFX.volume = val;
        });

        // Uses 1 when nothing has been saved. These keys are written only by the 调息休整 button
        // handler below.
        _Slider_音乐.value = PlayerPrefs.GetFloat("_Slider_音乐", 1);
        _Slider_音效.value = PlayerPrefs.GetFloat("_Slider_音效", 1);

        _Btn_开始游戏.onClick.AddListener(() =>
        {
            BELTELIO_MonoSingleton<UIManager>.Instance.开始游戏();

            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_UISFX_点击();
        });

        _Btn_重新开始.onClick.AddListener(() =>
        {
            BELTELIO_MonoSingleton<UIManager>.Instance.F_重新开始();

            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_UISFX_点击();
        });

        _Btn_调息休整.onClick.AddListener(() =>
        {
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_UISFX_点击();

            _Ani_调息休整.SetTrigger("切换调息休整");

            // Volumes are saved only when this button is pressed, not on every slider change.
            PlayerPrefs.SetFloat("_Slider_音乐", _Slider_音乐.value);
            PlayerPrefs.SetFloat("_Slider_音效", _Slider_音效.value);
            PlayerPrefs.Save();
        });

        _Btn_点赞.onClick.AddListener(() =>
        {
            F_三连();
        });

        _Btn_投币.onClick.AddListener(() =>
        {
            F_三连();
        });

        _Btn_收藏.onClick.AddListener(() =>
        {
            Application.OpenURL("https://video.example/watch/demo");
        });

        _Btn_退出游戏.onClick.AddListener(() =>
        {
            Application.Quit();
        });

        Debug.LogError("GameManager._已三连<<" + BELTELIO_MonoSingleton<MyDataManager>.Instance._已三连.ToString());

        // The hint stays visible at start only when the stored value is already approximately 1.2.
        if (!Mathf.Approximately(BELTELIO_MonoSingleton<MyDataManager>.Instance._已三连, 1.2f))
        {
            _CG_三连成功文本提示.alpha = 0;
        }
    }


    void F_三连()
    {
        

        Debug.LogError("GameManager._已三连<<" + BELTELIO_MonoSingleton<MyDataManager>.Instance._已三连.ToString());

        // Mathf.Approximately handles the float comparison. After the value is set to 1.2, later
        // clicks do nothing.
        if (!Mathf.Approximately(BELTELIO_MonoSingleton<MyDataManager>.Instance._已三连, 1.2f))
        {
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_UISFX_三连();

            BELTELIO_MonoSingleton<MyDataManager>.Instance._已三连 = 1.2f;

            // The Image to fill is taken from each button's first child.
            var 点赞 = _Btn_点赞.transform.GetChild(0).GetComponent<Image>();
            var 投币 = _Btn_投币.transform.GetChild(0).GetComponent<Image>();
            var 收藏 = _Btn_收藏.transform.GetChild(0).GetComponent<Image>();

            点赞.DOFillAmount(1, 1).SetEase(Ease.Linear);
            投币.DOFillAmount(1, 1).SetEase(Ease.Linear);
            // Only the last fill has the callback. All three last one second and start together,
            // so they finish together.
            收藏.DOFillAmount(1, 1).SetEase(Ease.Linear).OnComplete(() =>
            {
                点赞.DOFade(0, 0.5f);
                投币.DOFade(0, 0.5f);
                收藏.DOFade(0, 0.5f);

                _CG_三连成功文本提示.DOFade(1, 0.5f);
            });
        }
    }
}
