/*
 * Exercises the player's spells in a started game: 定身术, the 广智 transformation and its pole vault,
 * the 幽魂 spirit, 身外身法 clones and 聚形散气 stealth. It also checks that spawned copies of one enemy
 * each run their own state machine. Each spell is first unlocked through a GameManager F_解锁_
 * method, then cast with a number key, f or a drag on the spell wheel. The tests then read mana,
 * the player state, enemy flags and the HUD. Cd reads the fill of the CD image under a spell icon:
 * near 1 just after a cast and 0 once ready.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = Player_StateName_Type;
using E = EnemyState_Boss.EnemyStateName_Type;

/// <summary>Spells: immobilize, stealth and its ambush strike, clones, transformation, spirit.</summary>
public class SpellTests
{
    static UI_InGame_Main Hud => Scene.Get<UIManager>()._Data._UI_InGame._InGame_Main;
    static float Cd(GameObject icon) => icon.transform.Find("CD").GetComponent<Image>().fillAmount;

    [Fact]
    public void A_locked_spell_does_nothing_unlocked_it_spends_mana_freezes_the_nearest_enemy_and_shows_its_cooldown_until_ready()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // The wolves are at x 12 and -13. With the spell still locked, key 1 changes neither the
        // state nor the 100 mana, and the icon stays hidden.
        Scene.Do("spawn Enemy/EnemyAI_狼剑客 12 0", "spawn Enemy/EnemyAI_狼剑客 -13 0", "wait 1", "key 1");
        Assert.Equal((S.正常移动, 100f), (pc._FSM.currStateName, pc._Data._Curr法力));
        Assert.False(Hud._GO_定身术.activeSelf);

        Scene.Get<GameManager>().F_解锁_定身术();
        // Once unlocked, the cast costs 30 mana (100 to 70), and the cooldown fill starts above
        // 0.95.
        Scene.Do("wait 1.1", "key 1");
        Assert.Equal((S.定身术, 70f), (pc._FSM.currStateName, pc._Data._Curr法力));
        Assert.True(Hud._GO_定身术.activeSelf && Cd(Hud._GO_定身术) > 0.95f);
        Scene.Do("wait 0.4");
        // The wolf at positive x is taken as the near one. It is the only one frozen, and the
        // freeze ends 3 seconds later.
        var enemies = Object.FindObjectsOfType<EnemyAI_狼剑客>();
        var near = enemies[0].transform.position.x > 0 ? enemies[0] : enemies[1];
        Assert.True(near._Is被定);
        Assert.False((near == enemies[0] ? enemies[1] : enemies[0])._Is被定);
        Scene.Do("wait 3");
        Assert.False(near._Is被定);

        // A cast during the cooldown does nothing: mana stays 70 and the tip reads 冷却中....
        Scene.Do("key 1");
        Assert.Equal((S.正常移动, 70f), (pc._FSM.currStateName, pc._Data._Curr法力));
        Assert.Equal("冷却中...", Object.FindObjectOfType<UI_InGame_Main_状态提示>()._Text_Tips.text);
        // After 16.6 more seconds the fill is 0, and a new cast costs another 30 (70 to 40).
        Scene.Do("wait 16.6");
        Assert.Equal(0, Cd(Hud._GO_定身术));
        Scene.Do("key 1");
        Assert.Equal((S.定身术, 40f), (pc._FSM.currStateName, pc._Data._Curr法力));
    }

    [Fact]
    public void In_the_form_a_full_charge_bar_turns_a_dodge_and_heavy_attack_into_the_pole_vault_which_slams_the_ground()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        Scene.Get<GameManager>().F_解锁_化形_广智();
        Scene.Do("wait 1.1", "key 4", "wait 0.1");
        // The form's charge bar lives on its own state object, which the test reads by casting the
        // current state.
        var form = (PlayerState_广智救我)pc._FSM.currState;
        // In the form, j and then l carry the player past x 4. With charge set to 100, l and then
        // k start the vault, which empties the charge and spawns the ground-slam effect that
        // Program.Show lists.
        Scene.Do("key j", "wait 0.1", "key l", "wait 1");
        Assert.True(pc.transform.position.x > 4);
        form._Curr蓄力 = 100;
        Scene.Do("key l", "key k", "wait 1");
        Assert.Equal(0, form._Curr蓄力);
        Assert.Contains("Effect 拍地板特效(Clone)", Program.Show());
    }

    [Fact]
    public void The_wheel_casts_the_transformation_which_swaps_the_HUD_for_its_own_bars_until_its_power_runs_out_and_the_spirit_bows_in_its_place()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        var body = pc.GetComponent<PlayerMono组件>()._Mono组件_广智;
        // Before the cast, the player HUD group shows and the form's group is hidden. A drag of
        // 100, 0 on the spell wheel swaps them and shows the form's body.
        Assert.Equal((1f, 0f), (Hud._CG_Player.alpha, Hud._CG_广智.alpha));
        Scene.Get<GameManager>().F_解锁_化形_广智();
        Scene.Do("wait 1.1", "drag UI_InGame_Player_法术 100 0");
        Assert.Equal(S.广智救我, pc._FSM.currStateName);
        Assert.Equal((0f, 1f), (Hud._CG_Player.alpha, Hud._CG_广智.alpha));
        Assert.True(body.gameObject.activeSelf);
        Scene.Do("key j", "wait 0.1");
        // A light attack in the form plays the body's Player_横扫 animation.
        Assert.Equal("Player_横扫", body._Ani.currentState);

        // After 30 seconds the form has ended: the state is 正常移动, the HUD swaps back, the body
        // hides, and the 化形 cooldown fill is above 0.9.
        Scene.Do("wait 30");
        Assert.Equal(S.正常移动, pc._FSM.currStateName);
        Assert.Equal((1f, 0f), (Hud._CG_Player.alpha, Hud._CG_广智.alpha));
        Assert.False(body.gameObject.activeSelf);
        Assert.True(Cd(Hud._GO_化形) > 0.9f);

        var ghost = pc.GetComponent<PlayerMono组件>()._Mono组件_幽魂;
        Scene.Get<GameManager>().F_解锁_精魄_幽魂();
        // The spirit, cast with f, shows the ghost with its hitbox on and a HUD fill below 0.1. It
        // ends after 1.2 seconds.
        Scene.Do("wait 1.1", "key f", "wait 0.1");
        Assert.Equal(S.精魄, pc._FSM.currStateName);
        Assert.True(ghost.gameObject.activeSelf && ghost._C_攻击判断.gameObject.activeSelf);
        Assert.True(Hud._Img_精魄.fillAmount < 0.1f);
        Scene.Do("wait 1.2");
        Assert.Equal(S.正常移动, pc._FSM.currStateName);
        Assert.False(ghost.gameObject.activeSelf);
    }

    [Fact]
    public void Show_prints_the_transformed_bars_and_a_landed_hit_raises_the_charge()
    {
        Scene.Open();
        Scene.StartGame();
        Scene.Get<GameManager>().F_解锁_化形_广智();
        Scene.Do("wait 1.1", "spawn Enemy/EnemyAI_狼剑客 3 0", "key 4");
        // Show reports the transformed bars at full. One light hit on the wolf at x 3 then raises
        // the charge from 0 to 10.
        Assert.Contains("transformed bars HP 200/200, power 30/30, charge 0/100", Program.Show());
        Scene.Do("key j", "wait 0.6");
        Assert.Contains("charge 10/100", Program.Show());
    }

    [Fact]
    public void Clones_spend_mana_go_for_an_enemy_in_view_and_vanish_when_their_time_is_up()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        Scene.Get<GameManager>().F_解锁_身外身法();
        // With a wolf at x 7, key 3 makes four clone objects and costs 50 mana. Within 2 seconds
        // they bring the wolf below 60 health, and 13 seconds later none are left.
        Scene.Do("spawn Enemy/EnemyAI_狼剑客 7 0", "wait 1.1", "key 3", "wait 0.7");
        Assert.Equal(4, Object.FindObjectsOfType<EnemyAI_猴子猴孙>().Length);
        Assert.Equal(50, pc._Data._Curr法力);
        Scene.Do("wait 2");
        Assert.True(Object.FindObjectOfType<EnemyAI_狼剑客>()._Data._Curr生命 < 60);
        Scene.Do("wait 13");
        Assert.Empty(Object.FindObjectsOfType<EnemyAI_猴子猴孙>());
    }

    [Fact]
    public void Stealth_hides_the_player_from_an_enemy_in_view_and_its_ambush_strike_hits_it()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        Scene.Get<GameManager>().F_解锁_聚形散气();
        // Stealth also spawns an EnemyAI_猴子猴孙_聚形散气 object. A wolf then spawned 3 units ahead does
        // not enter 追击 or 攻击 within a second.
        Scene.Do("wait 1.1", "key 2", "wait 0.5");
        Assert.Equal(S.聚形散气, pc._FSM.currStateName);
        Assert.NotNull(Object.FindObjectOfType<EnemyAI_猴子猴孙_聚形散气>());
        Scene.Do($"spawn Enemy/EnemyAI_狼剑客 {pc.transform.position.x + 3} 0", "wait 1");
        var enemy = Object.FindObjectOfType<EnemyAI_狼剑客>();
        Assert.DoesNotContain(enemy._FSM.currStateName, new[] { E.追击, E.攻击 });
        // Pressing j from stealth gives 破隐一击, which leaves the wolf at 30.
        Scene.Do("key j", "wait 0.1");
        Assert.Equal(S.破隐一击, pc._FSM.currStateName);
        Assert.Equal(30, enemy._Data._Curr生命);
    }

    [Fact]
    public void Copies_of_one_prefab_each_run_their_own_state_machine()
    {
        Scene.Open();
        Scene.StartGame();
        // Two copies of one prefab are spawned, at x 4 and -14. The one at positive x must be
        // chasing or attacking while the other is not, which could not both hold if they shared
        // one machine.
        Scene.Do("spawn Enemy/EnemyAI_狼剑客 4 0", "spawn Enemy/EnemyAI_狼剑客 -14 0", "wait 0.5");
        var wolves = Object.FindObjectsOfType<EnemyAI_狼剑客>();
        var chasing = new[] { E.追击, E.攻击 };
        Assert.Contains(wolves[0].transform.position.x > 0 ? wolves[0]._FSM.currStateName : wolves[1]._FSM.currStateName, chasing);
        Assert.DoesNotContain(wolves[0].transform.position.x > 0 ? wolves[1]._FSM.currStateName : wolves[0]._FSM.currStateName, chasing);
    }
}
