// The start: does the engine player's part. Opens the game's scene (creates its manager objects), runs frames on
// simulated time, takes typed commands on standard input and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class Program
{
    /// <summary>Creates the scene's objects as the scene holds them, and runs its first frame.</summary>
    public static void OpenScene()
    {
        EngineLoop.Reset();
        // The Camera is created before CameraController is added, so the controller's Awake finds
        // it through GetComponent and reads its orthographic size.
        Placeholders.Create<Camera>("Main Camera").gameObject.AddComponent<CameraController>();
        // Each manager is created explicitly under its name. Otherwise
        // BELTELIO_MonoSingleton.Instance, finding none, would make a new object named after the
        // type.
        Placeholders.Create<BELTELIO_EventManager>("EventManager");
        Placeholders.Create<BELTELIO_TimerManager>("TimerManager");
        Placeholders.Create<MyDataManager>("MyDataManager");
        Placeholders.Create<MyInputManager>("MyInputManager");
        Placeholders.Create<AudioManager>("AudioManager");
        Placeholders.Create<GameManager>("GameManager");
        Placeholders.Create<MapManager>("MapManager");
        Placeholders.Create<UIManager>("UIManager");
        // One frame runs once every object exists, so the first Update sees the whole scene.
        EngineLoop.Frame();
    }

    public static void Main()
    {
        // UTF-8 output lets the Chinese object and state names print.
        Console.OutputEncoding = Encoding.UTF8;
        OpenScene();
        Console.WriteLine("Scene open. Type 'help' for the commands.");
        string line;
        // The loop ends after the quit command sets quitRequested, or when input ends and ReadLine
        // returns null.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            var answer = Run(line.Trim());
            if (answer != null) Console.WriteLine(answer);
        }
        // As the player ends, every script hears OnApplicationQuit.
        foreach (var m in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) EngineLoop.Send(m, "OnApplicationQuit");
    }

    /// <summary>Carries out one command; returns what to print.</summary>
    public static string Run(string line)
    {
        // Empty entries are dropped, so "key  a" gives ["key","a"] and a blank line gives nothing
        // to run.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return null;
        // The invariant culture makes "0.5" parse the same on any system locale.
        float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        // Object names with spaces survive: "click Start Button" gives rest "Start Button".
        string rest = string.Join(" ", a.Skip(1));
        switch (a[0])
        {
            case "help":
                return "key|hold|release <key or pad.<button>>, stick <x> <y>, joystick <x> <y>, click [object], down|up <object>, drag <object> <dx> <dy>, " +
                       "slider <object> <value>, wait <seconds>, spawn <prefab path> <x> <y>, show, quit";
            case "key":
                if (!Press(a[1], true)) return $"no key '{a[1]}'";
                // The press and the release each get their own frame, so scripts see the key go
                // down in one frame and up in the next.
                EngineLoop.Frame(); Press(a[1], false); EngineLoop.Frame();
                return null;
            case "hold":
            case "release":
                // Unlike key, this leaves the key in its new state for the commands that follow.
                if (!Press(a[1], a[0] == "hold")) return $"no key '{a[1]}'";
                EngineLoop.Frame();
                return null;
            case "stick":
                // The stick value stays set until another stick command changes it.
                Gamepad.current.SetLeftStick(new Vector2(F(1), F(2))); EngineLoop.Frame();
                return null;
            case "joystick":
                // A null name matches any joystick; a visible one is preferred.
                var js = Find<FloatingJoystick>(null);
                if (js == null) return "no on-screen joystick";
                js.SetInput(new Vector2(F(1), F(2))); EngineLoop.Frame();
                return null;
            // The when guard puts a bare click here, before the general click case.
            case "click" when rest == "":
                // A mouse click on no object.
                EventSystem.MoveTo(null);
                Mouse.current.Press(); EngineLoop.Frame(); Mouse.current.Release(); EngineLoop.Frame();
                return null;
            case "click":
            case "down":
            case "up":
                var go = FindObject(rest);
                if (go == null) return $"nothing named '{rest}' on screen";
                // Each of click, down and up is sent to the named object; false means the event
                // did not reach it.
                bool reached = a[0] == "click" ? EventSystem.Click(go) : a[0] == "down" ? EventSystem.PointerDown(go) : EventSystem.PointerUp(go);
                EngineLoop.Frame();
                return reached ? null : $"'{rest}' does not take clicks now";
            case "drag":
                // Here the name is the single token a[1], since dx and dy follow it.
                var dragged = FindObject(a[1]);
                if (dragged == null || !EventSystem.PointerDown(dragged)) return $"'{a[1]}' does not take a press now";
                // The pointer goes down, one frame passes, then it comes up moved by (dx, dy).
                EngineLoop.Frame(); EventSystem.PointerUp(dragged, new Vector2(F(2), F(3))); EngineLoop.Frame();
                return null;
            case "slider":
                // Every token between the command and the last is the name, and the last is the
                // value: "slider Music Volume 0.5" sets "Music Volume" to 0.5.
                var slider = Find<Slider>(string.Join(" ", a.Skip(1).Take(a.Length - 2)));
                if (slider == null) return "no such slider";
                slider.value = F(a.Length - 1); EngineLoop.Frame();
                return null;
            case "wait":
                // Runs frames over the given number of simulated seconds.
                EngineLoop.Run(F(1));
                return null;
            case "spawn":
                // The type is the last path segment looked up in the game's assembly, so
                // "Enemies/Foo" needs a type named Foo.
                var type = typeof(GameManager).Assembly.GetType(a[1].Split('/').Last());
                if (type == null) return $"no prefab '{a[1]}'";
                // Resources.Load<T> is reached by reflection because T is known only at run time.
                var prefab = (Component)typeof(Resources).GetMethod("Load").MakeGenericMethod(type).Invoke(null, new object[] { a[1] });
                // Placed on the map shown, which shows what it holds (C_地图.OnEnable) as it would have at its own showing.
                var map = BELTELIO_MonoSingleton<MapManager>.Instance.F_得到当前地图();
                // With no current map, the object is placed at the scene root.
                var placed = UnityEngine.Object.Instantiate(prefab, new Vector3(F(2), F(3)), Quaternion.identity, map != null ? map.transform : null);
                // Under a hidden map it stays inactive and is shown later, when the map's OnEnable
                // runs.
                if (placed is IEnemy shown && placed.gameObject.activeInHierarchy) shown.F_显示();
                EngineLoop.Frame();
                return null;
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return null;
        }
        return $"unknown command '{a[0]}' (type 'help')";
    }

    static bool Press(string name, bool down)
    {
        // Button names are matched case-insensitively, e.g. "pad.south". An unknown button falls
        // through to the keyboard parse of the whole name.
        if (name.StartsWith("pad.") && Enum.TryParse<GamepadButton>(name.Substring(4), true, out var b))
        {
            if (down) Gamepad.current.Press(b); else Gamepad.current.Release(b);
            return true;
        }
        if (!Keyboard.TryParseKey(name, out var k)) return false;
        if (down) Keyboard.current.Press(k); else Keyboard.current.Release(k);
        return true;
    }

    /// <summary>The object of that name that is on screen, else any of that name.</summary>
    static T Find<T>(string name) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().Where(c => name == null || c.name == name).OrderBy(c => Visible(c.transform) ? 0 : 1).FirstOrDefault();

    /// <summary>
    /// Every GameObject has a Transform, so any named object matches, visible ones first.
    /// </summary>
    public static GameObject FindObject(string name) => Find<Transform>(name)?.gameObject;

    static object Get(object o, string member)
    {
        var t = o?.GetType();
        // Any instance field, public or not, is tried first, so private members such as _mMax生命
        // can be read.
        var f = t?.GetField(member, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        // A null object or a missing member gives null.
        return f != null ? f.GetValue(o) : t?.GetProperty(member)?.GetValue(o);
    }

    /// <summary>What the screen holds, as text.</summary>
    public static string Show()
    {
        var s = new StringBuilder();
        // The UI state machine's current state name heads the report.
        s.AppendLine($"UI state: {BELTELIO_MonoSingleton<UIManager>.Instance._FSM.currStateName}");
        // Only panels whose own CanvasGroup alpha is above zero and that are visible up the
        // hierarchy are listed.
        foreach (var panel in UnityEngine.Object.FindObjectsOfType<UIBase>().Where(p => p._CG.alpha > 0 && Visible(p.transform)))
        {
            // Only texts whose nearest UIBase is this panel are kept, so a nested panel's texts
            // are not listed under its parent too.
            var texts = panel.GetComponentsInChildren<Text>().Where(t => t.GetComponentInParent<UIBase>() == panel && !string.IsNullOrEmpty(t.text) && Visible(t.transform));
            s.AppendLine($"  panel {panel.name}: " + string.Join(" | ", texts.Select(t => $"{t.name}: {t.text}")));
        }
        var author = UnityEngine.Object.FindObjectOfType<UI_MainMenu_作者>();
        if (author != null && Visible(author.transform))
            s.AppendLine("  author buttons shown: " + string.Join(", ", new[] { author._Btn_zaltatix, author._Btn_torvenex, author._Btn_Link_zaltatix, author._Btn_Link_torvenex }
                .Where(b => Visible(b.transform)).Select(b => b.name)));
        var menu = UnityEngine.Object.FindObjectOfType<UI_MainMenu>();
        // Reports each button's first-child Image fill with format 0.#: 1 prints "1", 0.5 prints
        // "0.5".
        if (menu != null && Visible(menu.transform))
            s.AppendLine("  like/coin/favourite fills: " + string.Join(", ", new[] { "_Btn_点赞", "_Btn_投币", "_Btn_收藏" }.Select(b => $"{((Button)Get(menu, b)).transform.GetChild(0).GetComponent<Image>().fillAmount:0.#}")) +
                         $"; success text {(Visible(((CanvasGroup)Get(menu, "_CG_三连成功文本提示")).transform) ? "shown" : "hidden")}");
        var tutorial = UnityEngine.Object.FindObjectOfType<UI_MainMenu_教学>();
        if (tutorial != null && Visible(tutorial.transform))
            s.AppendLine("  tutorial " + (Visible(tutorial._CG_教学内容.transform) ? "shown: " + string.Join(", ", new[] { tutorial._Img_键盘, tutorial._Img_手柄 }.Where(i => Visible(i.transform)).Select(i => i.name)) : "hidden"));
        // A marker counts only when its pointer object is itself active and the marker is visible.
        foreach (var marker in UnityEngine.Object.FindObjectsOfType<C_Button_三角指针>().Where(m => m._GO_三角指针.activeSelf && Visible(m.transform)))
            s.AppendLine($"  pointer marker at {marker.name}");
        var toggles = UnityEngine.Object.FindObjectsOfType<Toggle>().Where(t => Visible(t.transform)).Select(t => $"{t.name} {(t.isOn ? "on" : "off")}");
        if (toggles.Any()) s.AppendLine("  toggles: " + string.Join(", ", toggles));
        if (Application.openedURLs.Count > 0) s.AppendLine("  links opened: " + string.Join(", ", Application.openedURLs));
        var bgm = BELTELIO_MonoSingleton<AudioManager>.Instance._AudioS_BGM;
        var sfx = BELTELIO_MonoSingleton<AudioManager>.Instance._AudioS_SFX;
        // The clip name is shown only while the music source is playing.
        s.AppendLine($"Music: {(bgm.isPlaying ? bgm.clip.name : "none")} (volume {bgm.volume:0.##}); effects volume {sfx.volume:0.##}, last effect {sfx.lastOneShot?.name ?? "none"}");
        var pc = UnityEngine.Object.FindObjectOfType<PlayerController>();
        // Player, camera and HUD lines are written only when a PlayerController exists.
        if (pc != null)
        {
            var d = pc._Data;
            s.AppendLine($"Player at {pc.transform.position}, state {pc._FSM.currStateName}, HP {d._Curr生命:0.#}/{d._Max生命:0.#}, " +
                         $"mana {d._Curr法力:0.#}, stamina {d._Curr气力:0.#}, beans {d._Curr豆子}, wine {d._Curr酒}, level {d._Curr等级}");
            s.AppendLine($"Camera at {Camera.main.transform.position}");
            var hud = UnityEngine.Object.FindObjectOfType<UI_InGame_Main>();
            // The 广智 form's bars as the HUD is fed them: HP, power (seconds left in form) and charge (full: its special moves).
            var form = (PlayerState_广智救我)pc._FSM.states[Player_StateName_Type.广智救我];
            var formBars = $"HP {form._Curr生命:0.#}/{Get(form, "_mMax生命"):0.#}, power {form._Curr神力:0.#}/{Get(form, "_mMax神力"):0.#}, charge {form._Curr蓄力:0.#}/{Get(form, "_mMax蓄力"):0.#}";
            // The transformed bars are shown when _CG_广智 has alpha above zero. A spell reads
            // cooling while its CD fill is above 0, but 精魄 while its fill is below 1. Each spell
            // name drops its first four characters.
            if (hud != null && Visible(hud.transform))
                s.AppendLine($"HUD: {(hud._CG_广智.alpha > 0 ? "transformed bars " + formBars : "player bars")}; spells: " + string.Join(", ",
                    new[] { hud._GO_定身术, hud._GO_聚形散气, hud._GO_身外身法, hud._GO_化形 }.Where(g => Visible(g.transform))
                        .Select(g => $"{g.name.Substring(4)} {(g.transform.Find("CD").GetComponent<Image>().fillAmount > 0 ? "cooling" : "ready")}")
                        .Append(Visible(hud._GO_精魄.transform) ? $"精魄 {(hud._Img_精魄.fillAmount < 1 ? "cooling" : "ready")}" : null).Where(x => x != null)));
            var wheel = UnityEngine.Object.FindObjectOfType<UI_InGame_Player_法术>();
            // The wheel counts as open only while its animator state is "打开".
            if (wheel != null && Visible(wheel.transform) && wheel._Ani.currentState == "打开") s.AppendLine("Spell wheel open");
            var layout = UnityEngine.Object.FindObjectOfType<UI_Test_测试手柄PC布局切换>();
            // A layout state starting with 手柄 means gamepad; any other state, or none, reads as
            // keyboard.
            if (layout != null && Visible(layout.transform))
                s.AppendLine($"Key layout: {(layout._Ani_精魄.currentState?.StartsWith("手柄") == true ? "gamepad" : "keyboard")}");
            var tips = UnityEngine.Object.FindObjectOfType<UI_InGame_Main_状态提示>();
            if (tips != null && tips._mIs过低 && Visible(tips._CG.transform)) s.AppendLine("Warning: HP low");
        }
        foreach (var e in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(m => m is IEnemy))
        {
            // Props (pots, pillars) have no state machine; a pillar keeps its health in its own fields.
            var d = Get(e, "_Data") ?? e;
            // Objects without _FSM get an empty state string, and that empty string later marks
            // them as props.
            var state = Get(e, "_FSM") is object fsm ? $"state {Get(fsm, "currStateName")}{(Get(e, "_Is被定") is true ? " (immobilized)" : "")}, " : "";
            // A prop with _Is死亡 reads "broken". Otherwise HP comes from _Curr生命, with the maximum
            // from _MaxHP or else _Max生命. With no health field at all it reads "whole".
            var hp = state == "" && Get(e, "_Is死亡") is true ? "broken" : Get(d, "_Curr生命") is object curr ? $"HP {curr:0.#}/{Get(d, "_MaxHP") ?? Get(d, "_Max生命"):0.#}" : "whole";
            s.AppendLine($"{(state == "" ? "Prop" : "Enemy")} {e.GetType().Name} at {e.transform.position}, {state}{hp}");
        }
        foreach (var m in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(m => m is C_弹道 || m is C_特效))
            s.AppendLine($"{(m is C_弹道 ? "Projectile" : "Effect")} {m.name} at {m.transform.position}");
        foreach (var g in UnityEngine.Object.FindObjectsOfType<C_旧观音禅院_门>())
            s.AppendLine($"Gate at {g.transform.position}: {(g._GO_门打开.activeSelf ? "open" : "closed")}");
        // TrimEnd drops the newline after the last line.
        return s.ToString().TrimEnd();
    }

    /// <summary>Shown when active and nothing on the way up is scaled to nothing or has a transparent CanvasGroup.</summary>
    static bool Visible(Transform t)
    {
        // Inactive objects are rejected before the walk up the hierarchy.
        if (!t.gameObject.activeInHierarchy) return false;
        // Walks from the object to the root. A zero x scale, or a CanvasGroup with alpha at or
        // below zero, anywhere on the way hides it.
        for (; t != null; t = t.parent) if (t.localScale.x == 0 || t.GetComponent<CanvasGroup>() is CanvasGroup cg && cg.alpha <= 0) return false;
        return true;
    }
}
