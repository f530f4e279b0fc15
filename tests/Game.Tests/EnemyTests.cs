/*
 * Spawns ordinary enemies, props and effects into a started game and checks the result: health,
 * experience, state changes, sounds and objects that appear or vanish. Spawn issues a spawn
 * command and hands back the last object of the type found. WaitUntil steps time in 0.1 s waits
 * until a condition holds or the time limit runs out, then asserts it, so a timeout fails the test
 * and does not hang it. Exp reads the player's experience from the save data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELTELIO;
using UnityEngine;
using Xunit;
using E = EnemyState_Boss.EnemyStateName_Type;
using Object = UnityEngine.Object;

/// <summary>Regular enemies, props, projectiles and effects.</summary>
public class EnemyTests
{
    static T Spawn<T>(string path, float x, float y = 0) where T : Component
    {
        Scene.Do($"spawn {path} {x} {y}");
        // Last() throws when no T is found, so a spawn that produced nothing fails here.
        return Object.FindObjectsOfType<T>().Last();
    }

    static void WaitUntil(Func<bool> done, float seconds = 10)
    {
        // The condition is checked before each wait, so seconds = 10 allows about 100 waits. The
        // Assert below evaluates done once more, which also repeats any assignment made inside it.
        for (float t = 0; t < seconds && !done(); t += 0.1f) Scene.Do("wait 0.1");
        Assert.True(done());
    }

    static float Exp => Scene.Get<MyDataManager>()._Data_SL._Player经验;

    [Fact]
    public void A_wolf_swordsman_chases_and_hurts_the_player_and_its_death_gives_experience()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        var wolf = Spawn<EnemyAI_狼剑客>("Enemy/EnemyAI_狼剑客", 5);
        var d = wolf._Data;
        var states = new List<E>();
        // Every state the FSM enters is recorded, so the first two distinct ones can be compared
        // in order.
        wolf._FSM.OnStateChange += (a, b) => states.Add(b);
        WaitUntil(() => pc._Data._Curr生命 < 100);
        Assert.Equal(new[] { E.追击, E.攻击 }, states.Distinct().Take(2));
        // The player starts at 100 health, so one wolf hit leaves exactly 100 - _Atk.
        Assert.Equal(100 - d._Atk, pc._Data._Curr生命);

        var bar = Object.FindObjectOfType<ItemUI_EnemyHP>();
        Assert.False(bar._可见性);
        bool barSeen = false;
        // Each round, at most 60 of them, taps d or a toward whichever side the wolf is on, swings
        // with j and waits 0.5 s.
        for (int i = 0; i < 60 && !d._Is死亡; i++)
        {
            var side = wolf.transform.position.x > pc.transform.position.x ? "d" : "a";
            Scene.Do($"hold {side}", $"release {side}", "key j", "wait 0.5");
            // This check runs once, on the first round the wolf is hurt but still alive. The fill
            // must equal health / max to 3 decimals, so 75 of 100 gives 0.75.
            if (!barSeen && d._Curr生命 < d._MaxHP && !d._Is死亡)
            {
                Assert.True(bar._可见性);
                Assert.Equal(d._Curr生命 / d._MaxHP, bar.GetComponentInChildren<ItemUI_生命值>()._Img_实.fillAmount, 3);
                barSeen = true;
            }
        }
        Assert.True(d._Is死亡 && barSeen);
        // Exp matches _击杀经验值 exactly, so this kill is the only experience gained.
        Assert.Equal(d._击杀经验值, Exp);
        Assert.False(bar._可见性);
        Scene.Do("wait 3");
        Assert.False(wolf.gameObject.activeSelf);
    }

    [Fact]
    public void An_archers_arrow_flies_at_the_player_and_is_spent_on_the_hit()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        var archer = Spawn<EnemyAI_狼弓手>("Enemy/EnemyAI_狼弓手", 7);
        C_弹道_弓箭 arrow = null;
        // The assignment inside the lambda keeps the arrow that was found for use in the later
        // lines.
        WaitUntil(() => (arrow = Object.FindObjectOfType<C_弹道_弓箭>()) != null);
        float x = arrow.transform.position.x;
        Assert.Contains($"Projectile {arrow.name} at {arrow.transform.position}", Program.Show());
        Scene.Do("wait 0.1");
        // Within 0.1 s the arrow has moved more than 1 unit toward negative x, which is the
        // player's side, since the archer stands at 7.
        Assert.True(arrow.transform.position.x < x - 1);
        WaitUntil(() => pc._Data._Curr生命 < 100);
        Assert.Equal(100 - archer._Data._Atk, pc._Data._Curr生命);
        // == is used rather than Assert.Null so that the engine Object's equality operator decides
        // whether the spent arrow is gone.
        Assert.True(arrow == null);
    }

    [Fact]
    public void The_rat_captains_shield_takes_hits_from_the_front_until_it_breaks_and_hits_from_behind_reach_health()
    {
        Scene.Open();
        Scene.StartGame();
        var rat = Spawn<EnemyAI_鼠校尉>("Enemy/EnemyAI_鼠校尉", 30);
        var d = rat._Data_鼠校尉;
        // front lies one localScale.x along x from the rat, and back the same distance the other
        // way; the hit position passed to BeAttack decides which side is struck.
        Vector2 front = rat.transform.position + new Vector3(rat.transform.localScale.x, 0), back = rat.transform.position - new Vector3(rat.transform.localScale.x, 0);
        rat.BeAttack(20, 0, 0, front);
        // A front hit of 20 comes off the shield only: health stays at _MaxHP and the shield drops
        // by 20.
        Assert.Equal((d._MaxHP, d._MaxHP - 20), (d._Curr生命, d._Curr生命_盾));
        var shieldBar = Object.FindObjectOfType<ItemUI_EnemyHP_带盾>().transform.Find("_ItemUI_盾值").GetComponent<ItemUI_生命值>();
        // The shield bar fill is shield / max, so with a max of 100 it reads 0.8.
        Assert.Equal((d._MaxHP - 20) / d._MaxHP, shieldBar._Img_实.fillAmount, 3);
        rat.BeAttack(20, 0, 0, back);
        // A hit from behind passes the shield and takes 20 from health.
        Assert.Equal((d._MaxHP - 20, d._MaxHP - 20), (d._Curr生命, d._Curr生命_盾));
        // A front hit as large as _MaxHP breaks what is left of the shield, which puts the rat in
        // 受击 with the animator float _有盾 at 0.
        rat.BeAttack(d._MaxHP, 0, 0, front);
        Assert.Equal(E.受击, rat._FSM.currStateName);
        Assert.Equal(0, rat.GetComponent<Animator>().floats["_有盾"]);
        rat.BeAttack(10, 0, 0, front);
        // With the shield gone a front hit of 10 reaches health: _MaxHP - 20 - 10.
        Assert.Equal(d._MaxHP - 30, d._Curr生命);
    }

    [Fact]
    public void The_immobilize_spell_holds_the_nearest_enemy_still_for_its_time()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // The spell must be unlocked before key 1 casts it.
        Scene.Get<GameManager>().F_解锁_定身术();
        var wolf = Spawn<EnemyAI_狼剑客>("Enemy/EnemyAI_狼剑客", 8);
        Scene.Do("wait 1", "key 1", "wait 0.4");
        Assert.True(wolf._Is被定);
        // Position and state are saved as one pair, and 2.5 s later both must be unchanged, with
        // the attack check object switched off.
        var (pos, state) = (wolf.transform.position, wolf._FSM.currStateName);
        Scene.Do("wait 2.5");
        Assert.Equal((pos, state), (wolf.transform.position, wolf._FSM.currStateName));
        Assert.False(wolf.GetComponent<EnemyMono组件>()._C_攻击判断.gameObject.activeSelf);
        // After another 0.6 s the hold is over, and one second after that the wolf has moved.
        Scene.Do("wait 0.6");
        Assert.False(wolf._Is被定);
        Scene.Do("wait 1");
        Assert.NotEqual(pos, wolf.transform.position);
    }

    [Fact]
    public void The_tiger_vanguards_melee_plays_its_own_sound()
    {
        Scene.Open();
        Scene.StartGame();
        // _无敌 is clicked before the spawn so the player survives the meeting, whose dialogue is
        // closed by the two j presses, and the fight that follows.
        Scene.Do("click _无敌", "spawn Enemy/EnemyAI_虎先锋 5 0", "wait 0.3", "key j", "wait 0.3", "key j", "wait 0.2");
        var sfx = Scene.Get<AudioManager>()._AudioS_SFX;
        var own = new[] { "拔刀", "砸地", "虎先锋直拳", "虎先锋近战1", "虎先锋近战2", "虎先锋近战3" };
        // Up to 20 s is allowed for the last one-shot clip to carry one of these names; ?. covers
        // the case where no clip has played yet.
        WaitUntil(() => own.Contains(sfx.lastOneShot?.name), 20);
    }

    [Fact]
    public void The_big_frogs_slam_leaves_its_ground_effect_and_shakes_the_screen()
    {
        Scene.Open();
        Scene.StartGame();
        var frog = Spawn<EnemyAI_大呱呱1>("Enemy/EnemyAI_大呱呱1", 5);
        Scene.Do("click _无敌");
        var ani = frog.GetComponent<Animator>();
        // Up to 30 s is allowed for the animator to reach 砸地; no effect exists at that moment, and
        // 0.25 s later exactly one does.
        WaitUntil(() => ani.currentState == "砸地", 30);
        Assert.Empty(Object.FindObjectsOfType<C_特效>());
        Scene.Do("wait 0.25");
        var effect = Object.FindObjectsOfType<C_特效>().Single();
        Assert.Equal(("拍地板特效(Clone)", new Vector3(2, 2)), (effect.name, effect.transform.localScale));
        Assert.Equal("爆炸", Scene.Get<AudioManager>()._AudioS_SFX.lastOneShot.name);
        // A camera y other than 0 shows that the screen shook.
        Assert.NotEqual(0, Camera.main.transform.position.y);
    }

    [Fact]
    public void A_lightning_strike_of_the_second_frog_hurts_the_player_once_while_it_plays()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // Only the second frog's _落雷Prefab is used: two copies are made, one on the player and one
        // 4 units to the right, each dealing 10.
        var prefab = Spawn<EnemyMono组件>("Enemy/EnemyAI_大呱呱2", 25)._落雷Prefab;
        Object.Instantiate(prefab, pc.transform.position, Quaternion.identity)._伤害 = 10;
        Object.Instantiate(prefab, pc.transform.position + new Vector3(4, 0), Quaternion.identity)._伤害 = 10;
        Assert.Contains("Effect 落雷(Clone)", Program.Show());
        Scene.Do("wait 1");
        // One second later the first strike has hit exactly once: 100 - 10 = 90.
        Assert.Equal(90, pc._Data._Curr生命);
        // Walking into the second strike after it has played hurts no more.
        Scene.Do("hold d", "wait 0.5", "release d", "wait 0.5");
        Assert.Equal(90, pc._Data._Curr生命);
        // x above 3 shows the player passed over the second strike's spot.
        Assert.True(pc.transform.position.x > 3);
    }

    [Fact]
    public void Shaguowang_knocked_off_its_pillar_takes_hits_and_dies()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // Both cheat buttons are clicked before the spawns. The pillar stands at 3 and the boss at
        // 8, and 4 s lets the boss get onto the pillar.
        Scene.Do("click _10倍攻击", "click _无敌", "spawn Prop/Enemy_不济谷柱子 3 0", "spawn Enemy/EnemyAI_沙国王 8 0", "wait 4");
        var boss = Object.FindObjectOfType<EnemyAI_沙国王>();
        Assert.False(boss._在地面);
        // At most 10 rounds of stepping toward the boss and swinging.
        for (int i = 0; i < 10 && !boss._Data._Is死亡; i++)
        {
            var side = boss.transform.position.x > pc.transform.position.x ? "d" : "a";
            Scene.Do($"hold {side}", $"release {side}", "key j", "wait 0.5");
        }
        Assert.True(boss._在地面 && boss._Data._Is死亡);
    }

    [Fact]
    public void Pots_break_under_one_swing_and_some_give_experience()
    {
        Scene.Open();
        Scene.StartGame();
        // All ten pots are stacked at 1.5, so one swing reaches every one.
        for (int i = 0; i < 10; i++) Scene.Do("spawn Prop/Enemy_罐子1 1.5 0");
        Scene.Do("key j", "wait 0.3");
        var pots = Object.FindObjectsOfType<Enemy_罐子1>();
        Assert.True(pots.Length == 10 && pots.All(p => p._Is死亡));
        // A pot has dropped when its C_灵蕴 child is active; some pots drop and some do not.
        int drops = pots.Count(p => p.transform.Find("C_灵蕴").gameObject.activeSelf);
        Assert.True(drops > 0 && drops < 10);
        // Each drop gives 5 experience, so 3 drops give 15.
        Assert.Equal(5 * drops, Exp);
        Scene.Do("wait 3");
        Assert.Empty(Object.FindObjectsOfType<Enemy_罐子1>());
    }

    [Fact]
    public void The_zombie_spawner_sends_a_zombie_at_its_target_and_a_hit_kills_it_once()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        var spawner = Spawn<Enemy_生成_金池_僵尸>("Prop/Enemy_生成_金池_僵尸", 2);
        int deaths = 0;
        // The spawner is aimed at the player's transform, and its callback counts deaths.
        spawner.F_生成一只僵尸(pc.transform, () => deaths++);
        Scene.Do("wait 0.1");
        var zombie = Object.FindObjectOfType<Enemy_金池_僵尸>();
        // With precision 1 the distance from the spawner at 2 must round to 6.0 at one decimal.
        Assert.Equal(6, Math.Abs(zombie.transform.position.x - 2), 1);
        float distance = Math.Abs(zombie.transform.position.x);
        Scene.Do("wait 1");
        // After 1 s its distance from x = 0 has shrunk by more than 0.5 units.
        Assert.True(Math.Abs(zombie.transform.position.x) < distance - 0.5f);
        zombie.BeAttack(1, 0, 0, pc.transform.position);
        zombie.BeAttack(1, 0, 0, pc.transform.position);
        // Two hits give one death, so the callback runs only once.
        Assert.Equal(1, deaths);
        Scene.Do("wait 5.6");
        Assert.True(zombie == null);
    }

    [Fact]
    public void Water_ripples_follow_the_player_in_it_and_stop_once_it_has_left()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        Scene.Do("spawn Prop/C_水面_生成_角色移动波纹 0 0");
        // A ripple is any transform whose name starts with _GO_Prefab_波纹.
        int Ripples() => Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("_GO_Prefab_波纹"));
        Scene.Do("hold d", "wait 0.45");
        Assert.True(Ripples() > 0);
        // The player keeps walking right until past x 6, out of the water.
        WaitUntil(() => pc.transform.position.x > 6);
        Scene.Do("release d");
        int n = Ripples();
        Scene.Do("wait 1.5");
        // The count taken at release stays the same 1.5 s later, so no new ripple is made once the
        // player has left.
        Assert.Equal(n, Ripples());
    }
}
