/*
 * Checks that an unlocked spell is still set after the autosave and a reopen with the save kept,
 * and that escape pauses with timeScale 0 until the continue button brings back 1.
 */
using Xunit;

public class ManagerTests
{
    [Fact]
    public void An_unlocked_spell_is_saved_by_the_autosave_and_read_back_at_the_next_start()
    {
        Scene.Open();
        Scene.StartGame();
        Scene.Get<GameManager>().F_解锁_定身术();
        // Eleven seconds gives the autosave time to write before the scene is reopened.
        Scene.Do("wait 11");
        Scene.Open(keepSave: true);
        Assert.True(Scene.Get<MyDataManager>()._Data_SL._解锁_定身术);
    }

    [Fact]
    public void Pause_key_pauses_and_the_continue_button_resumes()
    {
        Scene.Open();
        Scene.StartGame();
        Scene.Do("key escape");
        Assert.Equal(Enum_UIState.游戏暂停界面, Scene.Get<UIManager>()._FSM.currStateName);
        Assert.Equal(0, UnityEngine.Time.timeScale);
        Scene.Do("wait 0.2", "click _Btn_继续游戏", "wait 0.2");
        Assert.Equal(Enum_UIState.游戏主界面, Scene.Get<UIManager>()._FSM.currStateName);
        Assert.Equal(1, UnityEngine.Time.timeScale);
    }
}
