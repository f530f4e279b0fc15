/*
 * Radial spell selector: pressing plays the open animation and releasing plays the close one, then
 * the release direction from the widget's centre picks one of four spells through MyInputManager.
 * The gamepad right trigger drives the same open and close calls with null event data, so it
 * animates but never casts here.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_InGame_Player_法术 : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    public Animator _Ani;
    protected Camera _MainCamera;

    public RectTransform _RTsf;
    private void OnEnable() {
        _Ani.Play("默认");
    }
   
    private void Start() {
        _MainCamera = Camera.main;
        BELTELIO_MonoSingleton<MyInputManager>.Instance._HMLInput.HMLPaly.右扳机.started += _input=>OnPointerDown(null);
        BELTELIO_MonoSingleton<MyInputManager>.Instance._HMLInput.HMLPaly.右扳机.canceled += _input=>OnPointerUp(null);

    }


   

    public void OnPointerDown(PointerEventData eventData) {
        _Ani.SetTrigger("打开");
    }
    public void OnPointerUp(PointerEventData eventData) {
        _Ani.SetTrigger("关闭");

        if (eventData == null) return;// 右键手柄
        Vector2 _中心点 = _RTsf.position;
        Vector2 _松开点 = eventData.position;

        Vector2 _defluxion = _松开点 - _中心点;
        float _defluxionMod = Vector2.Distance(_中心点, _松开点);

        // Only releases between 30 and 230 screen units from the centre count; closer or farther
        // releases cancel.
        if (_defluxionMod<230&&_defluxionMod>30)
        {

            // The larger axis decides: an offset of (100, -40) is horizontal and to the right, so
            // 化形 fires; (20, -150) is vertical and downward.
            if (Mathf.Abs(_defluxion.x)>Mathf.Abs(_defluxion.y))
            {
                if (_defluxion.x>0)
                {
                    Debug.LogError("右");
                    BELTELIO_MonoSingleton<MyInputManager>.Instance.F_Key_Down_化形();

                }
                else
                {
                    Debug.LogError("左");
                    BELTELIO_MonoSingleton<MyInputManager>.Instance.F_Key_Down_定身术();
                }
            }
            else
            {
                if (_defluxion.y>0)
                {
                    Debug.LogError("上");
                    BELTELIO_MonoSingleton<MyInputManager>.Instance.F_Key_Down_隐身();
                }
                else
                {
                    Debug.LogError("下");
                    BELTELIO_MonoSingleton<MyInputManager>.Instance.F_Key_Down_猴子猴孙();
                }
            }
        }
        else
        {
            Debug.LogError("取消释放技能");
        }
    }

}
