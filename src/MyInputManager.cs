/*
 * Turns the HMLInput actions into C# events. At Awake, each action's started phase is wired to an
 * F_Key_Down_* method, and for 棍花 and 重攻击 the canceled phase is also wired to F_Key_Up_*. After
 * that, all actions are enabled. The public F_Key_* methods only raise the matching event, so
 * callers without a device get the same events as a key press. The movement axes combine the
 * action's vector with the optional on-screen joystick, and each axis is clamped separately.
 */
using System;
using BELTELIO;
using UnityEngine;

/// <summary>
/// 输入总管：把 HMLInput 的动作转成 _Key_Down_*/_Key_Up_* 事件（触屏按钮调用同名的 F_Key_* 方法）；
/// 移动轴来自移动键、手柄左摇杆或屏幕摇杆。按键表见 HMLInput.cs。
/// </summary>
public class MyInputManager : BELTELIO_MonoSingleton<MyInputManager>
{
    [NonSerialized] public HMLInput _HMLInput = new HMLInput();
    /// <summary> 屏幕摇杆，由游戏界面运行时设置 </summary>
    [NonSerialized] public FloatingJoystick _FloatingJoystick;

    public event Action _Key_Down_饮酒, _Key_Down_定身术, _Key_Down_隐身, _Key_Down_猴子猴孙, _Key_Down_化形, _Key_Down_精魄,
        _Key_Down_跳跃, _Key_Down_轻攻击, _Key_Down_翻滚, _Key_Down_棍花, _Key_Down_重攻击, _Key_Down_AK, _Key_Down_交互, _Key_Down_暂停,
        _Key_Down_Any键盘, _Key_Down_Any手柄;
    public event Action _Key_Up_棍花, _Key_Up_重攻击;

    /// <summary> 水平轴 -1..1：移动键/左摇杆与屏幕摇杆叠加 </summary>
    public static float Horizontal => Mathf.Clamp(Instance.F_移动().x, -1, 1);
    /// <summary> 垂直轴 -1..1 </summary>
    public static float Vertical => Mathf.Clamp(Instance.F_移动().y, -1, 1);

    Vector2 F_移动()
    {
        Vector2 val = _HMLInput.HMLPaly.移动.ReadValue<Vector2>();
        // The joystick is added rather than substituted, so one axis can exceed 1 before
        // Horizontal or Vertical clamps it: holding D (x = 1) with joystick x = 0.5 gives 1.5,
        // which is clamped to 1. Each axis is clamped on its own, so a diagonal can still reach
        // (1, 1).
        if (_FloatingJoystick != null) val += _FloatingJoystick.Direction;
        return val;
    }

    protected override void Awake()
    {
        base.Awake();
        var p = _HMLInput.HMLPaly;
        p.饮酒.started += _ => F_Key_Down_饮酒();
        p.定身术.started += _ => F_Key_Down_定身术();
        p.隐身.started += _ => F_Key_Down_隐身();
        p.猴子猴孙.started += _ => F_Key_Down_猴子猴孙();
        p.化形.started += _ => F_Key_Down_化形();
        p.精魄.started += _ => F_Key_Down_精魄();
        p.跳跃.started += _ => F_Key_Down_跳跃();
        p.轻攻击.started += _ => F_Key_Down_轻攻击();
        p.翻滚.started += _ => F_Key_Down_翻滚();
        p.棍花.started += _ => F_Key_Down_棍花();
        // canceled is the release of the button. Only 棍花 and 重攻击 get up events, since their holds
        // must end on release.
        p.棍花.canceled += _ => F_Key_Up_棍花();
        p.重攻击.started += _ => F_Key_Down_重攻击();
        p.重攻击.canceled += _ => F_Key_Up_重攻击();
        p.AK.started += _ => F_Key_Down_AK();
        p.交互.started += _ => F_Key_Down_交互();
        p.暂停.started += _ => F_Key_Down_暂停();
        p.Any键盘.started += _ => F_Key_Down_Any键盘();
        p.Any手柄.started += _ => F_Key_Down_Any手柄();
        _HMLInput.Enable();
    }

    /// <summary>
    /// Nothing happens when no handler is subscribed.
    /// </summary>
    public void F_Key_Down_饮酒() => _Key_Down_饮酒?.Invoke();
    public void F_Key_Down_定身术() => _Key_Down_定身术?.Invoke();
    public void F_Key_Down_隐身() => _Key_Down_隐身?.Invoke();
    public void F_Key_Down_猴子猴孙() => _Key_Down_猴子猴孙?.Invoke();
    public void F_Key_Down_化形() => _Key_Down_化形?.Invoke();
    public void F_Key_Down_精魄() => _Key_Down_精魄?.Invoke();
    public void F_Key_Down_跳跃() => _Key_Down_跳跃?.Invoke();
    public void F_Key_Down_轻攻击() => _Key_Down_轻攻击?.Invoke();
    public void F_Key_Down_翻滚() => _Key_Down_翻滚?.Invoke();
    public void F_Key_Down_棍花() => _Key_Down_棍花?.Invoke();
    public void F_Key_Up_棍花() => _Key_Up_棍花?.Invoke();
    public void F_Key_Down_重攻击() => _Key_Down_重攻击?.Invoke();
    public void F_Key_Up_重攻击() => _Key_Up_重攻击?.Invoke();
    public void F_Key_Down_AK() => _Key_Down_AK?.Invoke();
    public void F_Key_Down_交互() => _Key_Down_交互?.Invoke();
    public void F_Key_Down_暂停() => _Key_Down_暂停?.Invoke();
    public void F_Key_Down_Any键盘() => _Key_Down_Any键盘?.Invoke();
    public void F_Key_Down_Any手柄() => _Key_Down_Any手柄?.Invoke();
}
