/*
 * Each test opens a scene, starts a game, feeds text commands such as spawn, key and wait to
 * Scene.Do, and between steps checks the UI state machine, save flags and boss state. Shown,
 * UIState and Save read shared objects again on every use, so each assertion sees the state left
 * by the last Scene.Do. The order is always Open, then StartGame, then Do. The waits let timed
 * steps finish before the next check, such as the meeting dialogue opening or the victory panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Bosses, dialogue, bells and the gate.</summary>
public class BossDialogueBellTests
{
    /// <summary>
    /// FirstOrDefault yields null when no object of the type is found, so Assert.Null on Shown
    /// checks that a bar or boss is gone.
    /// </summary>
    static T Shown<T>() where T : Object => Object.FindObjectsOfType<T>().FirstOrDefault();
    static Enum_UIState UIState => Scene.Get<UIManager>()._FSM.currStateName;
    static PlayerItemDataInfo Save => Scene.Get<MyDataManager>()._Data_SL;

    [Fact]
    public void A_boss_met_shows_its_bar_and_dialogue_and_beaten_shows_the_victory_panel_then_unlocks_its_spell()
    {
        Scene.Open();
        Scene.StartGame();
        // Spawning at 1.5 puts the boss near the player at the start, and within 0.3 s the meeting
        // dialogue has opened and the boss bar carries its name.
        Scene.Do("spawn Enemy/EnemyAI_广智 1.5 0", "wait 0.3");
        Assert.Equal(Enum_UIState.对话界面, UIState);
        var bar = Shown<ItemUI_BossHP>();
        Assert.Equal("广智", bar.GetComponentsInChildren<Text>().Single(t => t.name == "_Text_Name").text);
        // The two j presses take the meeting dialogue to its end, and it is the dialogue's end,
        // not the fight, that sets _解锁_定身术.
        Scene.Do("key j", "wait 0.3", "key j", "wait 0.2");
        Assert.Equal(Enum_UIState.游戏主界面, UIState);
        Assert.True(Save._解锁_定身术);

        var boss = Shown<EnemyAI_广智>();
        // With health at 1 the next j swing kills the boss in one hit.
        boss._Data._Curr生命 = 1;
        Scene.Do("key j", "wait 0.5");
        var victory = Shown<UI_InGame_得胜>();
        Assert.Equal(1, victory._CG.alpha);
        Assert.Equal("广智", victory._Text_Name.text);
        Assert.Null(Shown<ItemUI_BossHP>());
        // After 2 s on the victory panel a j press leads into a second dialogue, and the 化形 flag
        // stays false until that dialogue is closed.
        Scene.Do("wait 2", "key j", "wait 0.2");
        Assert.Equal(Enum_UIState.对话界面, UIState);
        Assert.False(Save._解锁_化形_广智);
        Scene.Do("key j", "wait 0.3", "key j", "wait 0.2");
        Assert.Equal(Enum_UIState.游戏主界面, UIState);
        Assert.True(Save._解锁_化形_广智);
        // Four seconds after the last dialogue the beaten boss is no longer found.
        Scene.Do("wait 4");
        Assert.Null(Shown<EnemyAI_广智>());
    }

    [Fact]
    public void A_dialogue_is_typed_out_any_key_skips_then_advances_and_its_callback_runs_at_the_end()
    {
        Scene.Open();
        Scene.StartGame();
        // The dialogue is started directly through UIManager, with no enemy involved.
        Scene.Get<UIManager>().F_触发对话(Enum_对话类型.击败幽魂);
        var ui = Shown<UI_InGame_对话>();
        Scene.Do("wait 0.7");
        Assert.Equal(Enum_UIState.对话界面, UIState);
        // Time.timeScale is 0 while the dialogue is up, yet the line below keeps typing, so the
        // typing does not stall on a paused clock.
        Assert.Equal(0, Time.timeScale);
        const string line = "幽魂散去，化作一缕精魄。";
        Assert.StartsWith("幽魂", ui._Text_对话文本.text);
        // After 0.7 s only part of the line is shown: it already starts with the first two
        // characters but is not yet complete.
        Assert.NotEqual(line, ui._Text_对话文本.text);
        // The first key press completes the typed line without advancing, so the unlock flag is
        // still false.
        Scene.Do("key pad.A", "wait 0.3");
        Assert.Equal(line, ui._Text_对话文本.text);
        Assert.False(Save._解锁_精魄_幽魂);
        // Another press advances to the next line, which has a different speaker.
        Scene.Do("key space", "wait 0.3");
        Assert.Equal("天命人:", ui._Text_说话的人Name.text);
        // k and l count as keys too; the last press closes the dialogue, runs its callback that
        // sets _解锁_精魄_幽魂, and records the dialogue as triggered.
        Scene.Do("key k", "wait 0.3", "key l", "wait 0.2");
        Assert.Equal(Enum_UIState.游戏主界面, UIState);
        Assert.True(Save._解锁_精魄_幽魂);
        Assert.True(Scene.Get<MyDataManager>().F_获取对话是否已经触发(Enum_对话类型.击败幽魂));
    }

    [Fact]
    public void Striking_every_bell_opens_the_old_temple_gate()
    {
        Scene.Open();
        Scene.StartGame();
        Scene.Do("spawn Prop/C_旧观音禅院_门 -6 0");
        var gate = Shown<C_旧观音禅院_门>();
        Assert.False(gate._GO_门打开.activeSelf);
        for (int i = 1; i <= 3; i++)
        {
            var player = Object.FindObjectOfType<PlayerController>();
            // The spawn x is read from the player's current position on every loop, so each bell
            // lands 1.5 units ahead of wherever the earlier swings left the player.
            Scene.Do($"spawn Prop/铜钟{i}/C_铜钟 {player.transform.position.x + 1.5f} 0", "key j", "wait 1");
            // Bell i sets _钟1[i - 1], so bells 1 to 3 map to indexes 0 to 2.
            Assert.True(Save._钟1[i - 1]);
            // The gate reads the bells each time its map shows it again.
            gate.gameObject.SetActive(false);
            gate.gameObject.SetActive(true);
            // Only the third bell opens the gate: for example i = 2 still gives the open object
            // hidden and the collision object shown.
            Assert.Equal(i == 3, gate._GO_门打开.activeSelf);
            Assert.Equal(i < 3, gate._GO_门碰撞.activeSelf);
        }
    }

    [Fact]
    public void A_meeting_dialogue_once_finished_is_not_shown_again()
    {
        Scene.Open();
        Scene.StartGame();
        // The first meeting, at x 8, is run to its end, which sets _解锁_聚形散气 and marks that
        // dialogue as finished.
        Scene.Do("spawn Enemy/EnemyAI_虎先锋 8 0", "wait 0.3", "key j", "wait 0.3", "key j", "wait 0.2");
        Assert.True(Save._解锁_聚形散气);
        // A second tiger on the other side gets the same 0.3 s that the first meeting needed to
        // open its dialogue, yet the UI stays in 游戏主界面.
        Scene.Do("spawn Enemy/EnemyAI_虎先锋 -8 0", "wait 0.3");
        Assert.Equal(Enum_UIState.游戏主界面, UIState);
    }

    [Fact]
    public void Jinchi_ascends_at_half_health_takes_no_hits_then_and_its_zombies_heal_it()
    {
        Scene.Open();
        Scene.StartGame();
        Scene.Do("spawn Enemy/EnemyAI_幽魂_金池 1.5 0");
        var boss = Shown<EnemyAI_幽魂_金池>();
        // Health is set 25 above half, so a 20 hit stays above half; for example with _MaxHP 200
        // it goes 125 to 105, which is still over 100.
        boss._Data._Curr生命 = boss._Data._MaxHP / 2 + 25;
        boss.BeAttack(20, 0, 0, Vector2.zero);
        Assert.NotEqual(EnemyState_Boss.EnemyStateName_Type.飞升, boss._FSM.currStateName);
        // The player's swing takes it below half, and within 0.3 s the boss is in 飞升.
        Scene.Do("key j", "wait 0.3");
        Assert.Equal(EnemyState_Boss.EnemyStateName_Type.飞升, boss._FSM.currStateName);
        float hp = boss._Data._Curr生命;
        // During 飞升 a 50-point hit leaves health unchanged.
        boss.BeAttack(50, 0, 0, Vector2.zero);
        Assert.Equal(hp, boss._Data._Curr生命);
        // After 12 s zombies exist and have raised health above the value saved in hp; after 30
        // more seconds health is back at _MaxHP.
        Scene.Do("wait 12");
        Assert.NotEmpty(Object.FindObjectsOfType<Enemy_金池_僵尸>());
        Assert.True(boss._Data._Curr生命 > hp);
        Scene.Do("wait 30");
        Assert.Equal(boss._Data._MaxHP, boss._Data._Curr生命);
    }

    [Fact]
    public void Shaguowang_climbs_a_pillar_and_falls_stunned_when_it_breaks()
    {
        Scene.Open();
        Scene.StartGame();
        // One pillar is on the ground at -6 and one raised at (8, 3), with the boss at 5; after
        // 5.2 s the boss is off the ground on one of them.
        Scene.Do("spawn Prop/Enemy_不济谷柱子 -6 0", "spawn Prop/Enemy_不济谷柱子 8 3", "spawn Enemy/EnemyAI_沙国王 5 0", "wait 5.2");
        var boss = Shown<EnemyAI_沙国王>();
        Assert.False(boss._在地面);
        var pillar = boss._当前柱子;
        // Program.Show lists the pillar with its position and full health of 60.
        Assert.Contains($"Prop Enemy_不济谷柱子 at {pillar.transform.position}, HP 60/60", Program.Show());
        // A 1000 hit breaks the pillar, and 0.1 s later the boss is in 受击, on the ground, at the
        // broken pillar's position.
        pillar.BeAttack(1000, 0, 0, Vector2.zero);
        Scene.Do("wait 0.1");
        Assert.Equal(EnemyState_Boss.EnemyStateName_Type.受击, boss._FSM.currStateName);
        Assert.True(boss._在地面);
        Assert.Equal(pillar.transform.position, boss.transform.position);

        // The other pillar broken under the boss while it climbs, after its jump: it stays stunned at the foot.
        for (int i = 0; i < 100 && boss._FSM.currStateName != EnemyState_Boss.EnemyStateName_Type.追击; i++) Scene.Do("wait 0.1");
        // The loop above polls in 0.1 s steps at most 100 times, so about 10 s; the extra 0.6 s
        // comes after the boss returns to 追击.
        Scene.Do("wait 0.6");
        // _当前柱子 is read again, so it is now the other pillar, the one the boss took after the
        // first broke.
        pillar = boss._当前柱子;
        pillar.BeAttack(1000, 0, 0, Vector2.zero);
        Scene.Do("wait 0.5");
        Assert.Equal(EnemyState_Boss.EnemyStateName_Type.受击, boss._FSM.currStateName);
        Assert.Equal(pillar.transform.position, boss.transform.position);
    }
}
