// 按键表（键盘 / 手柄）
// | 动作 (HMLPaly.*) | 键盘                     | 手柄                 | 作用                          |
// |------------------|--------------------------|----------------------|-------------------------------|
// | 移动             | W A S D 或方向键         | 左摇杆 (leftStick)   | 移动                          |
// | 轻攻击           | J                        | X (buttonWest)       | 轻棍连段                      |
// | 重攻击           | K（按住蓄力，松开释放）  | Y (buttonNorth)      | 重棍 / 蓄力                   |
// | 跳跃             | Space                    | A (buttonSouth)      | 跳跃                          |
// | 翻滚             | L 或 左Shift             | B (buttonEast)       | 翻滚 / 闪避                   |
// | 棍花             | U（按住）                | RB (rightShoulder)   | 棍花（可弹反飞行物）          |
// | 饮酒             | R                        | LB (leftShoulder)    | 喝葫芦                        |
// | 精魄             | F                        | LT (leftTrigger)     | 精魄                          |
// | 定身术           | 1                        | 十字键 左            | 法术：定身术                  |
// | 隐身             | 2                        | 十字键 上            | 法术：聚形散气                |
// | 猴子猴孙         | 3                        | 十字键 下            | 法术：身外身法                |
// | 化形             | 4                        | 十字键 右            | 法术：化形                    |
// | 右扳机           | Q                        | RT (rightTrigger)    | 打开法术轮盘（按住）          |
// | 交互             | E                        | Select               | 上香 / 打坐                   |
// | 暂停             | Esc 或 P                 | Start                | 主页开始 / 暂停 / 继续        |
// | AK               | G                        | —                    | 装备AK                        |
// | AnyKeyDown       | 任意键                   | 任意按键             | 跳过对话、得胜画面            |
// | Any键盘 / Any手柄 | 任意键                   | 任意按键             | 切换显示的按键布局            |
using UnityEngine.InputSystem;

/// <summary>
/// 输入动作表（生成代码的样式）：HMLPaly 一组动作，每个动作绑定键盘与手柄。
/// </summary>
public class HMLInput
{
    public HMLPalyActions HMLPaly { get; } = new HMLPalyActions();

    public void Enable() => HMLPaly.Enable();

    public class HMLPalyActions
    {
        static readonly string[] _手柄所有按键 =
        {
            "<Gamepad>/buttonSouth", "<Gamepad>/buttonNorth", "<Gamepad>/buttonEast", "<Gamepad>/buttonWest",
            "<Gamepad>/leftShoulder", "<Gamepad>/rightShoulder", "<Gamepad>/leftTrigger", "<Gamepad>/rightTrigger",
            "<Gamepad>/start", "<Gamepad>/select", "<Gamepad>/dpad/up", "<Gamepad>/dpad/down", "<Gamepad>/dpad/left", "<Gamepad>/dpad/right",
        };

        public InputAction 移动 = F_移动();
        public InputAction 轻攻击 = F_按钮("轻攻击", "<Keyboard>/j", "<Gamepad>/buttonWest");
        public InputAction 重攻击 = F_按钮("重攻击", "<Keyboard>/k", "<Gamepad>/buttonNorth");
        public InputAction 跳跃 = F_按钮("跳跃", "<Keyboard>/space", "<Gamepad>/buttonSouth");
        public InputAction 翻滚 = F_按钮("翻滚", "<Keyboard>/l", "<Keyboard>/leftShift", "<Gamepad>/buttonEast");
        public InputAction 棍花 = F_按钮("棍花", "<Keyboard>/u", "<Gamepad>/rightShoulder");
        public InputAction 饮酒 = F_按钮("饮酒", "<Keyboard>/r", "<Gamepad>/leftShoulder");
        public InputAction 精魄 = F_按钮("精魄", "<Keyboard>/f", "<Gamepad>/leftTrigger");
        public InputAction 定身术 = F_按钮("定身术", "<Keyboard>/1", "<Gamepad>/dpad/left");
        public InputAction 隐身 = F_按钮("隐身", "<Keyboard>/2", "<Gamepad>/dpad/up");
        public InputAction 猴子猴孙 = F_按钮("猴子猴孙", "<Keyboard>/3", "<Gamepad>/dpad/down");
        public InputAction 化形 = F_按钮("化形", "<Keyboard>/4", "<Gamepad>/dpad/right");
        public InputAction 右扳机 = F_按钮("右扳机", "<Keyboard>/q", "<Gamepad>/rightTrigger");
        public InputAction 交互 = F_按钮("交互", "<Keyboard>/e", "<Gamepad>/select");
        public InputAction 暂停 = F_按钮("暂停", "<Keyboard>/escape", "<Keyboard>/p", "<Gamepad>/start");
        public InputAction AK = F_按钮("AK", "<Keyboard>/g");
        public InputAction Any键盘 = F_按钮("Any键盘", "<Keyboard>/anyKey");
        public InputAction Any手柄 = F_按钮("Any手柄", _手柄所有按键);
        public InputAction AnyKeyDown = F_按钮("AnyKeyDown", ["<Keyboard>/anyKey", .. _手柄所有按键]);

        public InputAction[] _所有动作 => new[] { 移动, 轻攻击, 重攻击, 跳跃, 翻滚, 棍花, 饮酒, 精魄, 定身术, 隐身, 猴子猴孙, 化形, 右扳机, 交互, 暂停, AK, Any键盘, Any手柄, AnyKeyDown };

        public void Enable()
        {
            foreach (var action in _所有动作) action.Enable();
        }

        static InputAction F_按钮(string name, params string[] paths)
        {
            var action = new InputAction(name, InputActionType.Button);
            foreach (var path in paths) action.AddBinding(path);
            return action;
        }

        /// <summary> WASD、方向键两组 2DVector 组合，加手柄左摇杆 </summary>
        static InputAction F_移动()
        {
            var action = new InputAction("移动", InputActionType.Value);
            action.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/w").With("Down", "<Keyboard>/s").With("Left", "<Keyboard>/a").With("Right", "<Keyboard>/d");
            action.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/upArrow").With("Down", "<Keyboard>/downArrow").With("Left", "<Keyboard>/leftArrow").With("Right", "<Keyboard>/rightArrow");
            action.AddBinding("<Gamepad>/leftStick");
            return action;
        }
    }
}
