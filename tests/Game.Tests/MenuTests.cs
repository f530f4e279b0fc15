/*
 * Drives the main menu through the host's typed commands and checks what the scene shows: the
 * starting UI state and music, the volume sliders and whether they persist, the like-and-coin fill
 * and its lasting max-health bonus, the extra buttons, and the pointer marker. Each test starts
 * with Scene.Open, which resets GameManager's static fields. Unless keepSave is true, it also
 * points the save path at a new temporary folder. Saved settings therefore carry over only into a
 * later Open called with keepSave: true.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Start_shows_the_main_menu_with_its_music()
    {
        Scene.Open();
        // Right after Open, with no command run, the UI state machine must already be in 默认主页 and
        // the main menu's canvas group must be fully visible.
        Assert.Equal(Enum_UIState.默认主页, Scene.Get<UIManager>()._FSM.currStateName);
        Assert.Equal(1, Object.FindObjectOfType<UI_MainMenu>()._CG.alpha);
        var bgm = Scene.Get<AudioManager>()._AudioS_BGM;
        Assert.True(bgm.isPlaying);
        Assert.Equal("云宫迅音_8bit版片段_2", bgm.clip.name);
    }

    [Fact]
    public void Volume_sliders_set_the_sources_and_the_rest_button_keeps_them_for_the_next_start()
    {
        Scene.Open();
        // Scene.Do fails the test if either slider is not found. The 音效 value sets both the SFX
        // and the UI SFX sources, as the next asserts show.
        Scene.Do("slider _Slider_音乐 0.3", "slider _Slider_音效 0.6");
        var audio = Scene.Get<AudioManager>();
        Assert.Equal(0.3f, audio._AudioS_BGM.volume);
        Assert.Equal(0.6f, audio._AudioS_SFX.volume);
        Assert.Equal(0.6f, audio._AudioS_UISFX.volume);

        // The click on _Btn_调息休整 stores the 0.3 and 0.6 settings. The later move to 0.9 is not
        // stored, so after reopening on the same save the music reads 0.3 again.
        Scene.Do("click _Btn_调息休整", "slider _Slider_音乐 0.9");
        Scene.Open(keepSave: true);
        audio = Scene.Get<AudioManager>();
        Assert.Equal(0.3f, audio._AudioS_BGM.volume);
        Assert.Equal(0.6f, audio._AudioS_SFX.volume);
    }

    [Fact]
    public void Like_and_coin_fill_once_show_the_success_text_and_raise_max_health_from_then_on()
    {
        Scene.Open();
        // On a fresh save, starting a game gives max health 100. This is the baseline for the 120
        // expected once the fill has been stored.
        Assert.Equal(100, Scene.StartGame()._Data._Max生命);

        Scene.Open(keepSave: true);
        // The first child Image under _Btn_投币 is the fill under test, and it starts empty on this
        // save.
        var fill = Program.FindObject("_Btn_投币").transform.GetChild(0).GetComponent<Image>();
        Assert.Equal(0, fill.fillAmount);
        // A click on 点赞 plus 1.6 seconds is enough to bring the fill to 1 and show the success
        // text.
        Scene.Do("click _Btn_点赞", "wait 1.6");
        var success = Program.FindObject("_CG_三连成功文本提示").GetComponent<CanvasGroup>();
        Assert.Equal(1, success.alpha);
        Assert.Equal(1, fill.fillAmount);

        // On reopening the same save, the success text shows without any click. The bonus lifts
        // max health from 100 to 120, compared to 3 decimal places.
        Scene.Open(keepSave: true);
        Assert.Equal(1, Program.FindObject("_CG_三连成功文本提示").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(120, Scene.StartGame()._Data._Max生命, 3);
    }

    [Fact]
    public void Menu_extras_open_links_toggle_the_tutorial_show_the_version_and_quit()
    {
        Scene.Open();
        // The 收藏 button opens a link, and the test reads the last entry of Application.openedURLs.
        Scene.Do("click _Btn_收藏");
        Assert.Equal("https://video.example/watch/demo", Application.openedURLs[^1]);

        // Program.Run returns non-null when a command fails. So this link button cannot be clicked
        // until its own author button has been clicked and half a second has passed.
        Assert.NotNull(Program.Run("click _Btn_Link_zaltatix"));
        Scene.Do("click _Btn_zaltatix", "wait 0.5", "click _Btn_Link_zaltatix");
        Assert.Equal("https://profile.example/artist-one", Application.openedURLs[^1]);
        // A click with no button named hides the link again after 0.5 seconds, so the same link
        // click fails once more.
        Scene.Do("click", "wait 0.5");
        Assert.NotNull(Program.Run("click _Btn_Link_zaltatix"));
        Assert.Contains("author buttons shown: _Btn_zaltatix, _Btn_torvenex", Program.Show());

        var content = Program.FindObject("_CG_教学内容").GetComponent<CanvasGroup>();
        // The tutorial button toggles: the first click plus 0.3 seconds fades the content to alpha
        // 1, and the second brings it back to 0.
        Scene.Do("click _Btn_教学", "wait 0.3");
        Assert.Equal(1, content.alpha);
        Scene.Do("click _Btn_教学", "wait 0.3");
        Assert.Equal(0, content.alpha);

        Assert.Equal("v" + Application.version, Object.FindObjectOfType<UI_版本号>().GetComponent<Text>().text);

        Scene.Do("click _Btn_退出游戏");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void The_pointer_marker_shows_beside_the_menu_button_under_the_pointer_only()
    {
        Scene.Open();
        // Local helper that reads the marker object held by the C_Button_三角指针 component on the
        // named button.
        GameObject Marker(string button) => Program.FindObject(button).GetComponent<C_Button_三角指针>()._GO_三角指针;
        Assert.False(Marker("_Btn_调息休整").activeSelf);
        // A press and release over _Btn_调息休整 turns its marker on. A press on _Btn_重新开始 then turns
        // the first marker off and the second on.
        Scene.Do("down _Btn_调息休整", "up _Btn_调息休整");
        Assert.True(Marker("_Btn_调息休整").activeSelf);
        Assert.Contains("pointer marker at _Btn_调息休整", Program.Show());
        Scene.Do("down _Btn_重新开始");
        Assert.False(Marker("_Btn_调息休整").activeSelf);
        Assert.True(Marker("_Btn_重新开始").activeSelf);
        // A click with no button named leaves the 重新开始 marker off.
        Scene.Do("click");
        Assert.False(Marker("_Btn_重新开始").activeSelf);
    }
}
