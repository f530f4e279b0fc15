/*
 * Drives two effects on one canvas group, fed by event subscriptions made in Start: a tip event
 * sets the text and the player transform to follow and replays a pop-in, hold and shrink sequence,
 * while a low-health event sets a flag that makes LateUpdate flicker the alpha until the flag
 * clears and the group fades out.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_Main_状态提示 : MonoBehaviour
{
    private Camera _MainCamera;

    public CanvasGroup _CG;
    public RectTransform _Rect_Tips;
    public Text _Text_Tips;

    Transform _Tsf_PlayerUI;




    bool _第一次 = true;
    public bool _mIs过低;
    public bool _Is过低
    {
        set
        {
            // The first assignment acts even when the value matches the field, so the initial
            // state is applied once; later calls act only on a change.
            if (_第一次 || _mIs过低 != value)
            {
                _第一次 = false;
                _mIs过低 = value;
                if (_mIs过低) timer = -1;
                else
                {
                    _CG.DOFade(0, 0.7f);
                }
            }
        }
    }
    float timer;
    float _目标Alpha;
    float _闪烁间隔 = 0.5f;
    private void Awake()
    {
        _MainCamera = Camera.main;
    }

    private void Start()
    {
        _Rect_Tips.localScale = Vector3.zero;

        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_Player状态提示._EventID, F_显示玩家状态提示);
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_Player状态提示_生命过低._EventID, F_显示玩家状态提示_生命过低);
    }
    private void LateUpdate()
    {
        if (_Tsf_PlayerUI) _Rect_Tips.position = _MainCamera.WorldToScreenPoint(_Tsf_PlayerUI.position);

        if (_mIs过低)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                timer = _闪烁间隔;
                // Below 0.5 it aims bright, otherwise dim: alpha 0.2 picks 0.7 to 1, alpha 0.8
                // picks 0 to 0.3, a new target every half second.
                _目标Alpha = _CG.alpha < 0.5f ? Random.Range(0.7f, 1f) : Random.Range(0, 0.3f);
            }

            _CG.alpha = Mathf.Lerp(_CG.alpha, _目标Alpha, 5 * Time.deltaTime);
        }
    }
    Sequence sequence;
    public void F_显示玩家状态提示(BELTELIO_EventArgs args)
    {
        EventArgs_Player状态提示 解析args = (EventArgs_Player状态提示)args;
        string s = 解析args._Tips;
        _Tsf_PlayerUI = 解析args._Tsf_PlayerUI;
        sequence?.Kill();
        _Rect_Tips.DOKill();
        _Rect_Tips.localScale = Vector3.one * 0.3f;

        _Text_Tips.text = s;
        sequence = DOTween.Sequence();
        sequence.Append(_Rect_Tips.DOScale(1, 0.2f)).
            AppendInterval(0.75f).
            Append(_Rect_Tips.DOScale(0, 0.2f));
    }
    public void F_显示玩家状态提示_生命过低(BELTELIO_EventArgs args)
    {
        _Is过低 = ((EventArgs_Player状态提示_生命过低)args)._Is过低;
    }
}
