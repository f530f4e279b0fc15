/*
 * Plays the player through a started game and checks its state machine, its data and the effects
 * it causes. It covers staff attacks and the light combo window, rolls and perfect dodges,
 * charging and beans, and low stamina. It also covers the 破棍式 and 斩棍式 chain, the staff spin that
 * blocks ranged hits, hits, death and respawn, and meditation levels. Each test opens a fresh save
 * with Scene.Open and Scene.StartGame. It then mixes typed commands (keys, holds, waits, spawns)
 * with direct BeAttack calls and reads pc._FSM.currStateName and pc._Data. The wait lengths set
 * the timings that the asserts depend on.
 */
using UnityEngine;
using Xunit;
using S = Player_StateName_Type;

/// <summary>Staff combat; hit, death and respawn; experience, levels and meditation.</summary>
public class PlayerTests
{
    [Fact]
    public void A_jump_heavy_breaks_a_pot_and_a_light_strike_hurts_an_enemy_and_fills_the_charge_bar()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // This is the attack hitbox object. The asserts check that it is on during a swing and off
        // once the swing ends.
        var box = pc.GetComponent<PlayerMono组件>()._C_攻击判断.gameObject;
        // The pot is spawned at x 3, y 0. Space and then j start the jump heavy attack.
        Scene.Do("spawn Prop/Enemy_罐子1 3 0", "key space", "key j");
        Assert.Equal(S.跳跃重击, pc._FSM.currStateName);
        Scene.Do("wait 1");
        Assert.True(Object.FindObjectOfType<Enemy_罐子1>()._Is死亡);
        Assert.False(box.activeSelf);
        // The wolf is spawned 2 units past wherever the jump left the player, within reach of one
        // light strike.
        Scene.Do($"spawn Enemy/EnemyAI_狼剑客 {pc.transform.position.x + 2} 0", "key j");
        // One light strike takes the wolf to 50 health and adds 10 to the charge bar.
        Assert.Equal(50, Object.FindObjectOfType<EnemyAI_狼剑客>()._Data._Curr生命);
        Assert.Equal(10, pc._Data._Curr蓄力);
    }

    [Fact]
    public void Light_combo_advances_within_the_window_and_starts_over_after_it()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        var box = pc.GetComponent<PlayerMono组件>()._C_攻击判断.gameObject;
        Assert.False(box.activeSelf);
        Scene.Do("key j");
        Assert.Equal(S.轻棍1, pc._FSM.currStateName);
        Assert.True(box.activeSelf);
        // Half a second ends 轻棍1 and turns the hitbox off. A j pressed soon after still advances
        // to 轻棍2 rather than restarting. A further press plus 0.4 seconds reaches 轻棍3.
        Scene.Do("wait 0.5");
        Assert.Equal(S.正常移动, pc._FSM.currStateName);
        Assert.False(box.activeSelf);
        Scene.Do("key j");
        Assert.Equal(S.轻棍2, pc._FSM.currStateName);
        Scene.Do("key j", "wait 0.4");
        Assert.Equal(S.轻棍3, pc._FSM.currStateName);
        // After 1.5 seconds idle the combo window is over, so j starts again at 轻棍1.
        Scene.Do("wait 1.5", "key j");
        Assert.Equal(S.轻棍1, pc._FSM.currStateName);
    }

    [Fact]
    public void A_light_swing_sounds_and_a_second_one_pressed_during_the_first_hits_a_wolf_still_in_reach()
    {
        Scene.Open();
        Scene.StartGame();
        var sfx = Scene.Get<AudioManager>()._AudioS_SFX;
        // The swing's sound is read as the last one-shot clip on the SFX source.
        Scene.Do("wait 1.5", "spawn Enemy/EnemyAI_狼剑客 3 0", "key j");
        Assert.Equal("轻击", sfx.lastOneShot.name);
        // The second j, pressed 0.1 seconds into the first swing, still lands, and the two swings
        // together leave the wolf at 39 health.
        Scene.Do("wait 0.1", "key j", "wait 0.3");
        Assert.Equal(39, Object.FindObjectOfType<EnemyAI_狼剑客>()._Data._Curr生命);
    }

    [Fact]
    public void A_hit_early_in_a_roll_is_a_perfect_dodge_that_costs_no_health_and_gives_a_bean()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        Scene.Do("key l");
        Assert.Equal(S.翻滚, pc._FSM.currStateName);
        // The hit point is one unit to the player's right. Landing straight after the roll starts,
        // the hit becomes 完美闪避: health stays 100 and one bean is gained.
        pc.BeAttack(30, 10, 5, pc.transform.position + new Vector3(1, 0));
        Assert.Equal(S.完美闪避, pc._FSM.currStateName);
        Assert.Equal(100, pc._Data._Curr生命);
        Assert.Equal(1, pc._Data._Curr豆子);
    }

    [Fact]
    public void Charging_fills_a_bean_and_the_release_spends_it_on_the_strike()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // Holding k for 1.6 seconds in 蓄力 fills one bean.
        Scene.Do("hold k", "wait 1.6");
        Assert.Equal(S.蓄力, pc._FSM.currStateName);
        Assert.Equal(1, pc._Data._Curr豆子);
        Scene.Do("release k");
        Assert.Equal(S.释放蓄力, pc._FSM.currStateName);
        // On release, the bean moves from _Curr豆子 into _释放豆子, and the hitbox damage becomes 25 for
        // the charged strike.
        Assert.Equal((1, 0), (pc._Data._释放豆子, pc._Data._Curr豆子));
        Assert.Equal(25, pc.GetComponent<PlayerMono组件>()._C_攻击判断._伤害);
    }

    [Fact]
    public void A_light_attack_short_of_stamina_still_swings_weakly_and_shows_the_tip()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // With stamina set directly to 5, the swing still starts, but its hitbox deals 5 and the
        // tip shows the low-stamina text.
        pc._Data._Curr气力 = 5;
        Scene.Do("key j");
        Assert.Equal(S.轻棍1, pc._FSM.currStateName);
        Assert.Equal(5, pc.GetComponent<PlayerMono组件>()._C_攻击判断._伤害);
        Assert.Equal("气力不足!", Object.FindObjectOfType<UI_InGame_Main_状态提示>()._Text_Tips.text);
    }

    [Fact]
    public void Break_staff_sees_through_an_attack_and_its_strike_then_earns_the_bean_for_the_chop()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        Scene.Do("key l");
        // A hit during the roll gives the perfect dodge and its bean. Pressing j and then k after
        // 0.5 seconds enters 破棍式, which spends that bean.
        pc.BeAttack(30, 10, 5, pc.transform.position + new Vector3(1, 0));
        Scene.Do("wait 0.5", "key j", "key k", "wait 0.4");
        Assert.Equal(S.破棍式, pc._FSM.currStateName);
        Assert.Equal(0, pc._Data._Curr豆子);
        // A hit taken during 破棍式 costs no health, so health stays 100.
        pc.BeAttack(30, 10, 5, pc.transform.position + new Vector3(1, 0));
        Assert.Equal(100, pc._Data._Curr生命);
        // The wolf is placed one unit on the side the player faces, read from _朝向右边. The k strike
        // earns one bean and drops the wolf to 45, and 0.3 seconds later 斩棍式 spends that bean.
        Scene.Do($"spawn Enemy/EnemyAI_狼剑客 {pc.transform.position.x + (pc._Data._朝向右边 ? 1 : -1)} 0", "key k", "wait 0.3");
        var wolf = Object.FindObjectOfType<EnemyAI_狼剑客>()._Data;
        Assert.Equal((1, 45f), (pc._Data._Curr豆子, wolf._Curr生命));
        Scene.Do("wait 0.3");
        Assert.Equal(S.斩棍式, pc._FSM.currStateName);
        Assert.Equal(0, pc._Data._Curr豆子);
    }

    [Fact]
    public void Spinning_the_staff_blocks_ranged_hits_until_the_key_is_let_go()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // While u is held, the state is 棍花 and _开启反弹弹道 is on. BeAttack with its last argument true
        // then costs no health.
        Scene.Do("hold u");
        Assert.Equal(S.棍花, pc._FSM.currStateName);
        Assert.True(pc._开启反弹弹道);
        pc.BeAttack(30, 10, 5, pc.transform.position + new Vector3(1, 0), true);
        Assert.Equal(100, pc._Data._Curr生命);
        Scene.Do("release u");
        Assert.Equal(S.正常移动, pc._FSM.currStateName);
        Assert.False(pc._开启反弹弹道);
    }

    [Fact]
    public void A_hit_hurts_low_health_warns_and_death_respawns_at_the_incense_point_with_full_health()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        var tip = Object.FindObjectOfType<UI_InGame_Main_状态提示>();
        // The player walks right for half a second before the hit. Later, the respawn is expected
        // at the current map's 上香点 position rather than here.
        Scene.Do("hold d", "wait 0.5", "release d");
        // An 85-point hit from 100 leaves 15. That puts the player in 受击 and, once 受击 ends after
        // 0.5 seconds, shows the low-health tip.
        pc.BeAttack(85, 10, 5, pc.transform.position + new Vector3(1, 0));
        Assert.Equal(S.受击, pc._FSM.currStateName);
        Assert.Equal(15, pc._Data._Curr生命, 3);
        Scene.Do("wait 0.5");
        Assert.Equal(S.正常移动, pc._FSM.currStateName);
        Assert.True(tip._mIs过低 && tip._CG.alpha > 0);
        Assert.Contains("Warning: HP low", Program.Show());
        // A 30-point hit exceeds the remaining 15 and kills. After 3.5 seconds the player is back
        // in 正常移动 at full health on the incense point, with the warning cleared.
        pc.BeAttack(30, 10, 5, pc.transform.position + new Vector3(1, 0));
        Assert.Equal(S.死亡, pc._FSM.currStateName);
        Scene.Do("wait 3.5");
        Assert.Equal(S.正常移动, pc._FSM.currStateName);
        Assert.Equal(100, pc._Data._Curr生命);
        Assert.Equal(Scene.Get<MapManager>().F_得到当前地图().F_上香点位置(), (Vector2)pc.transform.position);
        Assert.False(tip._mIs过低);
        Assert.DoesNotContain("Warning", Program.Show());
    }

    [Fact]
    public void Meditating_at_the_points_of_maps_101_and_201_grants_a_level_once_at_each()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // Walking right for 0.6 seconds reaches the first map's meditation point. Pressing e there
        // gives level 1, max health 115 and attack 12.
        Scene.Do("hold d", "wait 0.6", "release d", "key e");
        Assert.Equal(S.打坐, pc._FSM.currStateName);
        Assert.Equal((1, 115f, 12f), (pc._Data._Curr等级, pc._Data._Max生命, pc._Data._攻击力));
        // Meditating again at the same point leaves the level at 1.
        Scene.Do("wait 1.5", "hold a", "wait 0.5", "release a", "hold d", "wait 0.5", "release d", "key e");
        Assert.Equal(S.打坐, pc._FSM.currStateName);
        Assert.Equal(1, pc._Data._Curr等级);
        // The 歪瓜 panel's 转送 buttons move the player to 黄风岭. Walking left for 1.2 seconds reaches
        // that map's point, which grants level 2.
        Scene.Do("wait 1.5", "click _Btn_歪瓜", "click _Btn_转送", "click _Btn_转送_黄风岭", "wait 1.5", "hold a", "wait 1.2", "release a", "key e");
        Assert.Equal((S.打坐, 2), (pc._FSM.currStateName, pc._Data._Curr等级));
    }
}
