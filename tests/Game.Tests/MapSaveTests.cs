/*
 * Covers starting and restarting from the menu, pausing and going back to the menu, incense saves,
 * chapter tips and teleport buttons. The helpers read the UI data, the current map, the music clip
 * name and the player position again on every use. Scene.Open(keepSave: true) reopens while
 * keeping the save file, which acts as the next start of the game, so later asserts see only what
 * was written to that save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Start/restart, pause to menu, incense and chapter tips, teleport (the maps are the views in Resources/Map).</summary>
public class MapSaveTests
{
    static UIStateData UI => Scene.Get<UIManager>()._Data;
    static C_地图 Map => Scene.Get<MapManager>().F_得到当前地图();
    static string Music => Scene.Get<AudioManager>()._AudioS_BGM.clip.name;
    static Vector2 PlayerPos => Object.FindObjectOfType<PlayerController>().transform.position;

    [Fact]
    public void Start_fades_to_the_map_of_the_last_incense_and_restart_begins_a_fresh_save()
    {
        Scene.Open();
        var save = Scene.Get<MyDataManager>()._Data_SL;
        save._上香点_MapID = 201;
        save._解锁_定身术 = true;
        // F_保存数据 writes map 201 and the unlock, so the reopen below starts from them.
        Scene.Get<MyDataManager>().F_保存数据();

        Scene.Open(keepSave: true);
        // Start first shows the UI_遮罩 panel in 切换地图. After 1.2 s more the game is on map 201 at
        // point (6, 0), with the in-game UI shown and the menu and mask hidden.
        Scene.Do("click _Btn_开始游戏", "wait 0.3");
        Assert.Equal(Enum_UIState.切换地图, UI._Mono._FSM.currStateName);
        Assert.Contains("panel UI_遮罩", Program.Show());
        Scene.Do("wait 1.2");
        Assert.Equal(Enum_UIState.游戏主界面, UI._Mono._FSM.currStateName);
        Assert.Equal(201, Map._MapID);
        Assert.Equal(new Vector2(6, 0), PlayerPos);
        Assert.Equal(1, UI._UI_InGame._InGame_Main._CG.alpha);
        Assert.Equal(0, UI._UI_MainMenu._CG.alpha);
        Assert.Equal(0, UI._UI_遮罩._CG.alpha);
        Assert.Equal("陕北说书", Music);

        Scene.Open(keepSave: true);
        // Restart clears the unlock and begins on map 101 at the origin, and it writes that reset
        // save, since the next reopen reads 101.
        Scene.Do("click _Btn_重新开始", "wait 1.5");
        Assert.Equal(101, Map._MapID);
        Assert.Equal(new Vector2(0, 0), PlayerPos);
        Assert.False(Scene.Get<MyDataManager>()._Data_SL._解锁_定身术);
        Scene.Open(keepSave: true);
        Assert.Equal(101, Scene.Get<MyDataManager>()._Data_SL._上香点_MapID);
    }

    [Fact]
    public void Pause_shows_the_play_time_and_back_to_menu_stops_the_clock()
    {
        Scene.Open();
        Scene.StartGame();
        Scene.Do("wait 61", "key escape", "wait 0.2");
        // 61 s of play plus the 0.2 s wait come to about 61.2 s, so the pattern takes 1 in the
        // minutes and 01 or 02 in the seconds, which leaves room for a small overrun.
        Assert.Matches(@"^当前存档游玩时间\n1分0[12]\.\d\d秒$", UI._UI_InGame._InGame_Pause._Text_游戏时长.text);
        Assert.Equal(1, UI._UI_InGame._InGame_Pause._CG.alpha);

        Scene.Do("click _Btn_改日再战", "wait 0.2");
        Assert.Equal(Enum_UIState.默认主页, UI._Mono._FSM.currStateName);
        Assert.Equal(1, UI._UI_MainMenu._CG.alpha);
        Assert.Equal(0, UI._UI_InGame._CG.alpha);
        Assert.Equal("云宫迅音_8bit版片段_2", Music);
        // Back on the menu the play time is frozen, so 12 s later it is unchanged.
        var time = Scene.Get<MyDataManager>()._Data_SL._该存档游玩时间;
        Scene.Do("wait 12");
        Assert.Equal(time, Scene.Get<MyDataManager>()._Data_SL._该存档游玩时间);
    }

    [Fact]
    public void Quitting_writes_the_save()
    {
        Scene.Open();
        // Console input drives Program.Main through start, a 4 s wait and quit, and quitting must
        // have saved a play time above 3.
        System.Console.SetIn(new StringReader("click _Btn_开始游戏\nwait 4\nquit\n"));
        Program.Main();
        Scene.Open(keepSave: true);
        Assert.True(Scene.Get<MyDataManager>()._Data_SL._该存档游玩时间 > 3);
    }

    [Fact]
    public void Incense_saves_the_map_and_respawns_there_and_the_next_start_goes_back_to_it()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        Scene.Do("click _Btn_歪瓜", "click _Btn_转送", "click _Btn_转送_黄风岭", "wait 1.5");
        pc._Data._Curr生命 = 10;
        // Saving at the incense heals to 100, respawns at (6, 0) and writes map 201 to
        // PlayerItemDataInfo.json.
        Scene.Do("click _Btn_存档", "wait 1.5");
        Assert.Equal(100, pc._Data._Curr生命);
        Assert.Equal(new Vector2(6, 0), PlayerPos);
        Assert.Contains("\"_上香点_MapID\":201", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerItemDataInfo.json")));
        pc._Data._Curr生命 = 10;
        // e while paused does nothing, so health stays 10; after continuing, the same e restores
        // 100.
        Scene.Do("key escape", "key e", "wait 1.5");
        Assert.Equal(10, pc._Data._Curr生命);
        Scene.Do("click _Btn_继续游戏", "key e", "wait 1.5");
        Assert.Equal(100, pc._Data._Curr生命);

        Scene.Open(keepSave: true);
        Scene.StartGame();
        Assert.Equal(201, Map._MapID);
        Assert.Equal(new Vector2(6, 0), PlayerPos);
    }

    [Fact]
    public void A_chapter_tip_shows_once_and_stays_seen_at_the_next_start()
    {
        Scene.Open();
        Scene.StartGame();
        var tip = UI._UI_InGame._UI_InGame_章节提示;
        // The tip is mostly visible right after the start, gone after 5 s, and not shown again
        // after a reopen with the same save.
        Assert.True(tip._CG.alpha > 0.5f);
        Assert.Equal("第一回", tip._Img_章节图片.sprite.name);
        Scene.Do("wait 5");
        Assert.Equal(0, tip._CG.alpha);

        Scene.Open(keepSave: true);
        Scene.StartGame();
        Assert.Equal(0, UI._UI_InGame._UI_InGame_章节提示._CG.alpha);
    }

    [Fact]
    public void Each_teleport_button_switches_to_its_maps_point_hides_the_previous_map_and_plays_its_music_but_not_while_paused()
    {
        Scene.Open();
        Scene.StartGame();
        var first = Map;
        Assert.Equal("黑神话_悟空", Music);
        // The teleport button clicked while paused, after escape, is ignored, so the map is the
        // same object.
        Scene.Do("click _Btn_歪瓜", "click _Btn_转送", "key escape", "click _Btn_转送_黄风岭", "wait 1.5");
        Assert.Same(first, Map);
        Scene.Do("click _Btn_继续游戏", "spawn Enemy/EnemyAI_狼剑客 25 0");
        // Each tuple holds the button suffix, the expected map ID and the 传送点ID of the point the
        // player lands on.
        foreach (var (button, id, point) in new[] { ("钟1", 103, 0), ("钟2", 113, 0), ("钟3", 108, 0), ("幽魂大门", 105, 1), ("广智大门", 104, 1),
                     ("金池大门", 110, 1), ("虎先锋大门", 207, 1), ("沙家大门", 202, 2), ("黑风山", 101, 0), ("黄风岭", 201, 0) })
        {
            var left = Map;
            Scene.Do("click _Btn_转送_" + button, "wait 1.5");
            Assert.Equal(id, Map._MapID);
            Assert.False(left.gameObject.activeSelf);
            Assert.Equal((Vector2)Map.GetComponentsInChildren<C_传送点>().Single(p => p._传送点ID == point).transform.position, PlayerPos);
            // IDs below 200 play one track and the rest play the other, so 207 and 202 both play
            // 陕北说书.
            Assert.Equal(id < 200 ? "黑神话_悟空" : "陕北说书", Music);
            // The wolf spawned at 25 belongs to map 101, so Show lists an Enemy only when the
            // player is back on 101.
            Assert.Equal(id == 101, Program.Show().Contains("Enemy"));
        }
    }
}
