/*
 * Credit panel that switches between a row of name buttons and a row of link buttons. It scales
 * one row's X to 0, then scales the other back to 1. Clicking a name shows the link row with only
 * that name's link active, and a left click on no UI element switches back. _IsTween stops swaps
 * from overlapping, and _IsCanSee records whether the link row is showing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// 美术及其他
/// </summary>
public class UI_MainMenu_作者 : UIBase
{
    public Button _Btn_zaltatix;
    public Button _Btn_torvenex;
    public Button _Btn_Link_zaltatix;
    public Button _Btn_Link_torvenex;
    public CanvasGroup _CG_文字Btn;
    public CanvasGroup _CG_跳转Btn;
    public Transform _Tsf_文字Btn;
    public Transform _Tsf_跳转Btn;

    bool _IsTween = false;
    bool _IsCanSee = false;
    float _Speed = 0.2f;

    void Start()
    {
        // Start shows the name group and collapses the link group to zero width with raycasts off.
        _CG_文字Btn.transform.localScale = new Vector3(1, 1, 1);
        _CG_文字Btn.alpha = 1;
        _CG_文字Btn.blocksRaycasts = true;
        _CG_跳转Btn.transform.localScale = new Vector3(0, 1, 1);
        _CG_跳转Btn.alpha = 1;
        _CG_跳转Btn.blocksRaycasts = false;

        _Btn_zaltatix.onClick.AddListener(() =>
        {
            F_显示_Link();
            Debug.LogError("zaltatix");
            _Btn_Link_zaltatix.gameObject.SetActive(true);
            _Btn_Link_torvenex.gameObject.SetActive(false);
        });
        _Btn_torvenex.onClick.AddListener(() =>
        {
            F_显示_Link();
            Debug.LogError("torvenex");
            _Btn_Link_zaltatix.gameObject.SetActive(false);
            _Btn_Link_torvenex.gameObject.SetActive(true);
        });

        _Btn_Link_zaltatix.onClick.AddListener(() =>
        {
            Application.OpenURL("https://profile.example/artist-one");
            Debug.LogError("_Btn_Link_zaltatix");
        });
        _Btn_Link_torvenex.onClick.AddListener(() =>
        {
            Application.OpenURL("https://profile.example/artist-two");
            Debug.LogError("_Btn_Link_torvenex");
        });
    }

    private void Update()
    {
        // Reads the mouse directly through the Input System. A press that lands on no UI element
        // closes the link row.
        if (Mouse.current.leftButton.wasPressedThisFrame)
        {
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                F_隐藏_Link();
            }
        }
    }

    void F_显示_Link()
    {
        if (_IsTween)
            return;

        if (_IsCanSee)
            return;

        // Raycasts on the row being hidden go off before animating, and those on the shown row
        // come on only after both halves finish, so neither row takes clicks during a swap.
        _IsTween = true;
        _CG_文字Btn.blocksRaycasts = false;
        _Tsf_文字Btn.DOScaleX(0, _Speed).SetUpdate(true).OnComplete(() =>
        {
            _Tsf_跳转Btn.DOScaleX(1, _Speed).SetUpdate(true).OnComplete(() =>
            {
                _CG_跳转Btn.blocksRaycasts = true;
                _IsCanSee = true;
                _IsTween = false;
            });
        });
    }

    void F_隐藏_Link()
    {
        if (_IsTween)
            return;

        if (!_IsCanSee)
            return;

        _IsTween = true;
        _CG_跳转Btn.blocksRaycasts = false;
        _Tsf_跳转Btn.DOScaleX(0, _Speed).SetUpdate(true).OnComplete(() =>
        {
            _Tsf_文字Btn.DOScaleX(1, _Speed).SetUpdate(true).OnComplete(() =>
            {
                _CG_文字Btn.blocksRaycasts = true;
                _IsCanSee = false;
                _IsTween = false;
            });
        });
    }

    private void OnDestroy()
    {
        // Kills running scale tweens so their callbacks never run against a destroyed panel.
        _Tsf_文字Btn.DOKill();
        _Tsf_跳转Btn.DOKill();
    }
}
