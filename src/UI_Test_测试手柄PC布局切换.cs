/*
 * Switches the spirit and spell hint animators between keyboard and gamepad layouts, starting on
 * keyboard and following whichever device MyInputManager last reports a key from.
 */
using BELTELIO;
using UnityEngine;



public class UI_Test_测试手柄PC布局切换 : MonoBehaviour
{
    //精魄:
    public Animator _Ani_精魄;
    //法术:
    public Animator _Ani_法术;
    void Start()
    {
        //初始化
        _Ani_精魄.Play("键盘布局_精魄");
        _Ani_法术.Play("键盘布局_法术");

        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_Any键盘 += () =>
        {
            _Ani_精魄.Play("键盘布局_精魄");
            _Ani_法术.Play("键盘布局_法术");
        };

        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_Any手柄 += () =>
        {
            _Ani_精魄.Play("手柄布局_精魄");
            _Ani_法术.Play("默认");
        };
    }

}
