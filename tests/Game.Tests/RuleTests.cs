/*
 * Checks three rules through the game's own code: a key press changing the player's state machine
 * and a roll refused without stamina, a health-change event reaching the HUD bar, and a spell
 * cooldown timer.
 */
using BELTELIO;
using UnityEngine;
using Xunit;

/// <summary>The game's rules, through its own code.</summary>
public class RuleTests
{
    [Fact]
    public void An_attack_key_changes_the_player_state_through_its_machine_and_a_roll_needs_stamina()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        Scene.Do("key j");
        Assert.Equal(Player_StateName_Type.轻棍1, pc._FSM.currStateName);
        Assert.True(pc._Data._Curr气力 < 100);

        Scene.Do("wait 2");
        // With stamina at 0, l leaves the state in 正常移动 and plays the 错误 clip instead of rolling.
        pc._Data._Curr气力 = 0;
        Scene.Do("key l");
        Assert.Equal(Player_StateName_Type.正常移动, pc._FSM.currStateName);
        Assert.Equal("错误", Scene.Get<AudioManager>()._AudioS_SFX.lastOneShot.name);
    }

    [Fact]
    public void A_health_change_event_reaches_the_health_bar()
    {
        Scene.Open();
        Scene.StartGame();
        var bar = Scene.Get<UIManager>()._Data._UI_InGame._InGame_Main._能量条_生命;
        // With 25 and 100 among the arguments, the bar's solid fill is expected at 25 / 100 =
        // 0.25, compared to 3 decimal places.
        EventArgs_Player_生命_Change.Trigger(25, -75, 100);
        Assert.Equal(0.25f, bar._Img_实.fillAmount, 3);
    }

    [Fact]
    public void A_spell_cooldown_ends_only_after_its_time_has_passed()
    {
        Scene.Open();
        var data = Scene.StartGame()._Data;
        Scene.Get<GameManager>().F_解锁_定身术();
        // This is a 3-second cooldown: still not ready at 2.9 seconds, ready at 3.1.
        data.F_设置技能CD(data._定身术TimerID, 3);
        Scene.Do("wait 2.9");
        Assert.False(data._IsOk_定身术);
        Scene.Do("wait 0.2");
        Assert.True(data._IsOk_定身术);
    }
}
