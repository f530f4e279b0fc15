/*
 * Checks movement and facing from several kinds of input, camera follow inside the map bounds with
 * layer scrolling, drinking and its charges, the keyboard or gamepad layout pictures, and the
 * status tips. Input arrives as key presses, held and released keys, stick and joystick values,
 * and down or up on named on-screen buttons, and all of them drive the same player. Facing shows
 * as the sign of localScale.x.
 */
using UnityEngine;
using Xunit;
using S = Player_StateName_Type;

/// <summary>Move, face, camera and background layers; the gourd; the input layout; status tips.</summary>
public class InputMoveTests
{
    [Fact]
    public void Keyboard_stick_joystick_and_touch_buttons_move_face_and_act()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // Half a second of walking covers more than 3 units, so the speed is above 6 units per
        // second.
        Scene.Do("hold a", "wait 0.5", "release a");
        Assert.True(pc.transform.position.x < -3);
        Assert.Equal(-1, pc.transform.localScale.x);
        Scene.Do("wait 0.5", "stick 1 0", "wait 1", "stick 0 0", "wait 0.5");
        Assert.True(pc.transform.position.x > 3);
        Assert.Equal(1, pc.transform.localScale.x);
        // A vertical joystick value moves the player up, past y 3 in half a second.
        Scene.Do("joystick 0 1", "wait 0.5", "joystick 0 0");
        Assert.True(pc.transform.position.y > 3);
        // Holding the on-screen heavy-attack button enters 蓄力, and letting go after 0.5 s gives
        // 释放蓄力.
        Scene.Do("wait 0.5", "down _Btn_重攻击");
        Assert.Equal(S.蓄力, pc._FSM.currStateName);
        Scene.Do("wait 0.5", "up _Btn_重攻击");
        Assert.Equal(S.释放蓄力, pc._FSM.currStateName);
    }

    [Fact]
    public void The_camera_follows_inside_the_map_bounds_while_the_layers_scroll()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        var cam = Scene.Get<CameraController>();
        var map = Scene.Get<MapManager>().F_得到当前地图().GetComponent<GameSceneController>();
        Scene.Do("hold d", "wait 0.5");
        Assert.Equal(pc.transform.position.x, cam.transform.position.x, 3);
        Scene.Do("wait 4", "release d");
        // The camera's right stop is the map's right bound less half the view width: half-height 5
        // at 16:9 gives 5 * 16 / 9 ≈ 8.89.
        float right = map._Tsf_右边界.position.x - 5 * 16 / 9f;
        Assert.True(pc.transform.position.x > right + 5);
        Assert.Equal(right, cam.transform.position.x, 3);
        // Layers move against the player by a fixed share of its x: 0.2 for the front layer and
        // 0.05 for the far one, so x 20 puts them at -4 and -1.
        Assert.Equal(-0.2f * pc.transform.position.x, map._Tsf_前景层.position.x, 3);
        Assert.Equal(-0.05f * pc.transform.position.x, map._Tsf_背景层远.position.x, 3);
    }

    [Fact]
    public void Drinking_heals_a_share_of_max_health_and_spends_a_charge_until_none_is_left()
    {
        Scene.Open();
        var d = Scene.StartGame()._Data;
        d._Curr生命 = 10;
        // Health is set to 10 first. A single r press heals 100 * _葫芦_恢复 at once and leaves 3
        // charges, so one charge was spent from 4.
        Scene.Do("key r");
        Assert.Equal(S.喝酒, d._Mono._FSM.currStateName);
        Assert.Equal(3, d._Curr酒);
        Assert.Equal(10 + 100 * d._葫芦_恢复, d._Curr生命, 3);
        Scene.Do("wait 1");
        Assert.Equal(S.正常移动, d._Mono._FSM.currStateName);
        d._Curr酒 = 0;
        d._Curr生命 = 10;
        // With 0 charges r does nothing: the state stays 正常移动 and health stays 10.
        Scene.Do("key r");
        Assert.Equal(S.正常移动, d._Mono._FSM.currStateName);
        Assert.Equal(10, d._Curr生命);
    }

    [Fact]
    public void Any_key_or_button_switches_the_shown_layout()
    {
        Scene.Open();
        var teach = Object.FindObjectOfType<UI_MainMenu_教学>();
        // On the main menu a gamepad key shows only the gamepad picture, and the keyboard key x
        // brings back the keyboard one.
        Scene.Do("key pad.A");
        Assert.True(teach._Img_手柄.gameObject.activeSelf);
        Assert.False(teach._Img_键盘.gameObject.activeSelf);
        Scene.Do("key x");
        Assert.True(teach._Img_键盘.gameObject.activeSelf);

        Scene.StartGame();
        var hud = Object.FindObjectOfType<UI_Test_测试手柄PC布局切换>();
        // In game the HUD animators start in their keyboard states. A D-pad press switches only
        // 精魄, and 法术 stays 默认 until the later x press.
        Assert.Equal("键盘布局_精魄", hud._Ani_精魄.currentState);
        Scene.Do("key pad.DpadUp");
        Assert.Equal("手柄布局_精魄", hud._Ani_精魄.currentState);
        Assert.Equal("默认", hud._Ani_法术.currentState);
        Assert.Contains("Key layout: gamepad", Program.Show());
        Scene.Do("key x");
        Assert.Equal("键盘布局_法术", hud._Ani_法术.currentState);
        Assert.Contains("Key layout: keyboard", Program.Show());
    }

    [Fact]
    public void Short_stamina_or_mana_pops_a_tip_and_low_health_pulses_the_warning()
    {
        Scene.Open();
        var d = Scene.StartGame()._Data;
        var tips = Object.FindObjectOfType<UI_InGame_Main_状态提示>();
        d._Curr气力 = 0;
        // With 0 气力 a space press pops the 气力不足! tip. The tip's x scale is 1 at 0.3 s and 0 one
        // second later.
        Scene.Do("key space", "wait 0.3");
        Assert.Equal("气力不足!", tips._Text_Tips.text);
        Assert.Equal(1, tips._Rect_Tips.localScale.x, 3);
        Scene.Do("wait 1");
        Assert.Equal(0, tips._Rect_Tips.localScale.x, 3);

        Scene.Get<GameManager>().F_解锁_定身术();
        d._Curr法力 = 0;
        Scene.Do("wait 1", "key 1");
        Assert.Equal("法力不足!", tips._Text_Tips.text);

        // The warning alpha is 0 at full health. At 10 health it pulses, above 0.6 after 0.5 s and
        // below 0.4 half a second later, and it returns to 0 once health is back at 100.
        Assert.Equal(0, tips._CG.alpha);
        d._Curr生命 = 10;
        Scene.Do("wait 0.5");
        Assert.True(tips._CG.alpha > 0.6f);
        Scene.Do("wait 0.5");
        Assert.True(tips._CG.alpha < 0.4f);
        d._Curr生命 = 100;
        Scene.Do("wait 1");
        Assert.Equal(0, tips._CG.alpha);
    }
}
