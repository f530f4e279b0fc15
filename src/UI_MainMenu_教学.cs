/*
 * Tutorial toggle on the main menu. The help button opens or closes the tutorial content with a
 * fade and a scale. The question-mark icon pulses until the button is first clicked, and that
 * first click is stored in PlayerPrefs. The panel also swaps between the keyboard and gamepad
 * images whenever MyInputManager reports input from that device.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_MainMenu_教学 : UIBase
{
    public Button _Btn_教学;
    public CanvasGroup _CG_教学内容;
    bool _IsLook = false;
    public Image _Img_键盘;
    public Image _Img_手柄;
    public Transform _Tsf_问号;

    /// <summary>
    /// 1 means the button was never clicked. It is read in Awake and set to 0 on the first click;
    /// being static, it is shared by all instances.
    /// </summary>
    public static int _没有点击过教学 = 1;
    private void OnEnable()
    {
        // Each enable resets the content to hidden and closed, so _IsLook matches what is on
        // screen.
        _CG_教学内容.alpha = 0;
        _CG_教学内容.blocksRaycasts = false;
        _CG_教学内容.transform.localScale = Vector3.zero;

        _IsLook = false;
    }

    private void Awake()
    {
        _没有点击过教学 = PlayerPrefs.GetInt("没有点击过教学", 1);

        if (_没有点击过教学 == 1)
            _Tsf_问号.DOScale(1.5f, 0.7f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
    }

    void Start()
    {
        _Img_键盘.gameObject.SetActive(true);
        _Img_手柄.gameObject.SetActive(false);

        _Btn_教学.onClick.AddListener(() =>
        {
            if (_没有点击过教学 == 1)
            {
                _没有点击过教学 = 0;
                _Tsf_问号.DOKill();
                _Tsf_问号.localScale = Vector3.one;
                PlayerPrefs.SetInt("没有点击过教学", 0);
                PlayerPrefs.Save();
            }

            if (_IsLook)
            {
                _CG_教学内容.DOFade(0, 0.25f).SetUpdate(true);
                _CG_教学内容.transform.DOScale(0, 0.25f).SetUpdate(true);
            }
            else
            {
                _CG_教学内容.DOFade(1, 0.25f).SetUpdate(true);
                _CG_教学内容.transform.DOScale(1, 0.25f).SetUpdate(true);
            }

            _IsLook = !_IsLook;
        });

        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_Any键盘 += () =>
        {
            _Img_键盘.gameObject.SetActive(true);
            _Img_手柄.gameObject.SetActive(false);
            _Img_键盘.SetAlpha(0);
            _Img_手柄.SetAlpha(1);
            _Img_键盘.DOFade(1, 0.2f).SetUpdate(true);
            _Img_手柄.DOFade(0, 0.2f).SetUpdate(true);
        };

        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_Any手柄 += () =>
        {
            _Img_键盘.gameObject.SetActive(false);
            _Img_手柄.gameObject.SetActive(true);
            _Img_键盘.SetAlpha(1);
            _Img_手柄.SetAlpha(0);
            _Img_键盘.DOFade(0, 0.2f).SetUpdate(true);
            _Img_手柄.DOFade(1, 0.2f).SetUpdate(true);
        };
    }
}
