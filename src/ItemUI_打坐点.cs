/*
 * Prompt under the Tips container that hides on the interaction key or its button; the click also
 * calls MyInputManager.F_Key_Down_交互.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class ItemUI_打坐点 : ItemUIBase<ItemUI_打坐点>
{
    public Button _Btn_打坐;

    public Vector2 _Pos;

    void Start()
    {
        _Btn_打坐.onClick.AddListener(F_打坐);
        MyInputManager.Instance._Key_Down_交互 += F_隐藏;
    }

    public void F_隐藏()
    {
        MyInputManager.Instance._Key_Down_交互 -= F_隐藏;
        _可见性 = false;
    }

    void OnDestroy()
    {
        // Removing a handler that is not subscribed does nothing, so this still runs without
        // effect after F_隐藏.
        MyInputManager.Instance._Key_Down_交互 -= F_隐藏;
    }

    void F_打坐()
    {
        _可见性 = false;
        MyInputManager.Instance.F_Key_Down_交互();
    }
}
