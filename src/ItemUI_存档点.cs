/*
 * Prompt that hides itself when the interaction key goes down or its button is clicked; the click
 * also calls MyInputManager.F_Key_Down_交互.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUI_存档点 : ItemUIBase<ItemUI_存档点>
{
    public Button _Btn_存档;

    void Start()
    {
        _Btn_存档.onClick.AddListener(F_上香);
        MyInputManager.Instance._Key_Down_交互 += F_隐藏;
    }

    public void F_隐藏()
    {
        MyInputManager.Instance._Key_Down_交互 -= F_隐藏;
        _可见性 = false;
    }

    void OnDestroy()
    {
        MyInputManager.Instance._Key_Down_交互 -= F_隐藏;
    }

    void F_上香()
    {
        _可见性 = false;
        MyInputManager.Instance.F_Key_Down_交互();
    }
}
