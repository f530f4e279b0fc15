/*
 * Checks the two test panels in a started game. The 歪瓜 panel's toggles set GameManager's static
 * flags, and its buttons give experience, wine and every spell unlock. The UI_测试功能 toggles keep
 * stamina, wine and beans full and make the player invincible. The flags are GameManager statics,
 * which Scene.Open resets before each test.
 */
using UnityEngine;
using Xunit;
using S = Player_StateName_Type;

/// <summary>The test panels — 歪瓜's cheats (opened by its button) and UI_测试功能's toggles.</summary>
public class TestPanelTests
{
    [Fact]
    public void The_cheat_toggles_set_the_game_flags_and_the_buttons_give_wine_experience_and_every_spell()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        // The panel is found by name under the in-game UI and starts hidden, so its 转送_钟1 button
        // cannot be clicked yet.
        var panel = Scene.Get<UIManager>()._Data._UI_InGame.transform.Find("UI_InGame_歪瓜").gameObject;
        Assert.False(panel.activeSelf);
        Scene.Do("click _Btn_歪瓜");
        Assert.NotNull(Program.Run("click _Btn_转送_钟1"));
        Scene.Do("click _Toggle_10倍攻击", "click _Toggle_BOSS只远程", "click _Toggle_免疫伤害");
        // With 10倍攻击 on, attack reads 100. With 免疫伤害 on, a 30-point hit still gives 受击 but leaves
        // health at 100.
        Assert.True(GameManager._10倍攻击 && GameManager._测试Boss远程攻击 && GameManager._免疫伤害);
        Assert.Equal(100, pc._Data._攻击力);
        pc.BeAttack(30, 10, 5, pc.transform.position + new Vector3(1, 0));
        Assert.Equal((S.受击, 100f), (pc._FSM.currStateName, pc._Data._Curr生命));

        // Adding 66 experience reaches level 1. The fake wine, drunk at 0 mana, gives 66 mana and
        // leaves wine at 3.
        Scene.Do("wait 0.5", "click _Button_经验加66");
        Assert.Equal(1, pc._Data._Curr等级);
        pc._Data._Curr法力 = 0;
        Scene.Do("click _Button_喝假酒");
        Assert.Equal((S.喝酒, 66f, 3), (pc._FSM.currStateName, pc._Data._Curr法力, pc._Data._Curr酒));
        Scene.Do("click _Button_解锁技能");
        var save = Scene.Get<MyDataManager>()._Data_SL;
        Assert.True(save._解锁_定身术 && save._解锁_聚形散气 && save._解锁_身外身法 && save._解锁_化形_广智 && save._解锁_精魄_幽魂);
        // Once the panel is closed, its toggles cannot be clicked, but the 免疫伤害 flag stays on. The
        // unlock button has made key 4 cast the transformation.
        Scene.Do("click _Btn_关闭");
        Assert.False(panel.activeSelf);
        Assert.NotNull(Program.Run("click _Toggle_免疫伤害"));
        Assert.True(GameManager._免疫伤害);

        Scene.Do("wait 1", "key 4");
        Assert.Equal(S.广智救我, pc._FSM.currStateName);
    }

    [Fact]
    public void The_test_toggles_keep_stamina_wine_and_beans_full_and_make_the_player_invincible()
    {
        Scene.Open();
        var pc = Scene.StartGame();
        Scene.Do("click _无限气力", "click _无限酒", "click _无限豆子", "click _无敌");
        Assert.True(GameManager._无限气力 && GameManager._无限酒 && GameManager._无限豆子 && GameManager._无敌);
        // After a roll and a drink, stamina, wine and beans still read 100, 4 and 2. A 500-point
        // hit gives 受击 with health left at 100.
        Scene.Do("key l", "wait 0.5", "key r", "wait 0.7");
        Assert.Equal((100f, 4, 2), (pc._Data._Curr气力, pc._Data._Curr酒, pc._Data._Curr豆子));
        pc.BeAttack(500, 10, 5, pc.transform.position + new Vector3(1, 0));
        Assert.Equal((S.受击, 100f), (pc._FSM.currStateName, pc._Data._Curr生命));

        // Clicking 无敌 again turns the flag back off.
        Scene.Do("click _无敌");
        Assert.False(GameManager._无敌);
    }
}
