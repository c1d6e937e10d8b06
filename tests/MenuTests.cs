/*
 * Runs the main menu and the two story scenes through Player and checks what they print: the
 * language from LANG or the flag buttons, options and sound, the policy and buy panels, Escape
 * quitting, the story paths to the level and back to the menu, and the stats saved by a level run.
 * Tests that reuse one Player rely on its saves carrying over, so a later Play is a restart that
 * sees the language, sound and stats set before. MusicTests drives the engine in-process inside
 * the Engine collection.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void OpensInTheSystemLanguageWithTheStatsHiddenBeforeAGame()
    {
        // A null scene starts at the main menu; with an English LANG the menu is English and,
        // before any game, shows no stats.
        string english = new Player().Play(null, "screen");
        Assert.Contains("MainController/LngNameText: english", english);
        Assert.Contains("MainController/BigTitle: [BigTitleEng]", english);
        Assert.DoesNotContain("MorozStats", english);

        string russian = new Player().Play(null, "screen", "ru_RU.UTF-8");
        Assert.Contains("MainController/LngNameText: русский", russian);
        Assert.Contains("MainController/BigTitle: [BigTitleRus]", russian);
        Assert.Contains("MainController/PlayBtn/Label: Играть", russian);
    }

    [Fact]
    public void LanguageChoiceRelabelsTheMenuAndHoldsAfterARestart()
    {
        Player player = new Player();
        // Showing the flags hides the change-language button.
        string flags = player.Play(null, "click MainController.ShowLanguageFlags;screen");
        Assert.Contains("MainController/LngRusBtn: [LngRusBtn]", flags);
        Assert.Contains("MainController/LngEngBtn: [LngEngBtn]", flags);
        Assert.DoesNotContain("ChangeLngBtn", flags);

        // SetLanguage 1 switches the labels to Russian.
        string russian = player.Play(null, "click MainController.SetLanguage 1;click MainController.ShowOptions;screen");
        Assert.Contains("MainController/PanelOptions/TitleText: Настройки", russian);
        Assert.Contains("MainController/PanelOptions/SoundBtn/Label: Звук", russian);

        // A restart first shows the menu still in Russian, so the choice was saved; SetLanguage 2
        // then turns it back to English.
        string restarted = player.Play(null, "screen;click MainController.SetLanguage 2;screen");
        Assert.Contains("MainController/BuyBtn/Label: Купить", restarted);
        Assert.Contains("MainController/BuyBtn/Label: Buy", restarted);
        Assert.Contains("MainController/LngNameText: english", restarted);
    }

    [Fact]
    public void OptionsSwitchTheSoundOffAcrossARestartAndCloseOnEscape()
    {
        Player player = new Player();
        // The options panel hides the play button until the first sound is printed; after
        // SwitchSound the closing click plays at volume 0 and is the last thing printed.
        string options = player.Play(null, "click MainController.ShowOptions;screen;click PanelOptionsUI.SwitchSound;click MainController.HideOptions;screen");
        Assert.DoesNotContain("MainController/PlayBtn", options.Substring(0, options.IndexOf("sound:")));
        Assert.Contains("SoundBtn/CheckMark", options);
        Assert.EndsWith("sound: AudioClickSmall (volume 0)\n", options);

        // Restarted with the sound off, the options open without the check mark; the click that
        // switches the sound back on still plays at volume 0, and the Escape after it at full
        // volume.
        string restarted = player.Play(null, "click MainController.ShowOptions;screen;click PanelOptionsUI.SwitchSound;key Escape;screen");
        Assert.DoesNotContain("SoundBtn/CheckMark", restarted.Substring(0, restarted.IndexOf("sound:")));
        Assert.Contains("sound: AudioClickSmall (volume 0)", restarted);
        // The last screen, after Escape, shows the menu with neither options nor flags open.
        string closed = restarted.Substring(restarted.LastIndexOf("playing: Music"));
        Assert.Contains("MainController/PlayBtn/Label: Play", closed);
        Assert.DoesNotContain("PanelOptions", closed);
        Assert.DoesNotContain("LngRusBtn", closed);
        Assert.EndsWith("sound: AudioClickSmall\n", closed);
    }

    [Fact]
    public void PolicyShowsItsTextAndClosesUnderOptions()
    {
        Player player = new Player();
        // In Russian, open and close the policy, then open it again and open options over it; from
        // the options screen on, the policy is gone.
        string policy = player.Play(null, "click MainController.ShowPolicy;screen;click MainController.HidePolicy;click MainController.ShowPolicy;click MainController.ShowOptions;screen", "ru_RU.UTF-8");
        Assert.Contains("PanelPolicy/TitleText: Конфиденциальность", policy);
        Assert.Contains("PanelPolicy/DescResetText: Игра не собирает", policy);
        Assert.DoesNotContain("PanelPolicy", policy.Substring(policy.IndexOf("PanelOptions")));
    }

    [Fact]
    public void BuyPanelOpensInTheLanguageAndEscapeClosesIt()
    {
        // Escape closes the buy panel, and the last screen has no trace of it.
        string buy = new Player().Play(null, "click MainController.ShowBuy;screen;key Escape;screen");
        Assert.Contains("MainController/PanelBuy/TitleText: Gifts", buy);
        Assert.Contains("MainController/PanelBuy/CloseBtn/Label: Close", buy);
        Assert.DoesNotContain("PanelBuy", buy.Substring(buy.LastIndexOf("playing: Music")));
    }

    [Fact]
    public void EscapeWithNothingOpenQuits()
    {
        // Escape quits, so the screen command after it prints nothing at all.
        string output = new Player().Play(null, "key Escape;screen");
        Assert.Equal("", output);
    }

    [Fact]
    public void PlayCoversTheMenuAndOpensTheStartStoryWithTheMusicOn()
    {
        // GoToMap first covers the screen with the loading image; a second later the start story
        // shows without it.
        string output = new Player().Play(null, "wait 1;click MainController.GoToMap;screen;wait 1;screen");
        Assert.Contains("StoryController/LoadingImg: [LoadingScreen]", output);
        string story = output.Substring(output.LastIndexOf("playing: Music"));
        Assert.Contains("StoryController/Story/Story1Text1: New Year's Eve", story);
        Assert.DoesNotContain("LoadingImg", story);
    }

    [Fact]
    public void StartStoryInRussianLeavesForTheLevelOnNextOrEscapeWithoutMusic()
    {
        // The start story in Russian; Next leads to the level, whose text, cut from its first
        // line, has no music line.
        string next = new Player().Play("Story", "screen;click StoryController.PressNext;wait 1;screen", "ru_RU.UTF-8");
        Assert.Contains("Story1Text1: Канун Нового года", next);
        Assert.Contains("StoryController/NextBtn/Label: Далее", next);
        string level = next.Substring(next.IndexOf("LevelContoller"));
        Assert.DoesNotContain("playing: Music", level);

        // Escape in the story also goes to the level, still without music.
        string escape = new Player().Play("Story", "key Escape;wait 1;screen");
        Assert.Contains("LevelContoller/ActionGifts/TimeTxt: 100", escape);
        Assert.DoesNotContain("playing: Music", escape);
    }

    [Fact]
    public void EndStoryLeavesForTheMenuWithTheMusicPlaying()
    {
        // The end story's Next goes to the menu, and the music plays again after it.
        string output = new Player().Play("StoryEnd", "screen;click StoryController.PressNext;wait 1;screen");
        Assert.Contains("Story1Text1: Hooray! All gifts collected.", output);
        string menu = output.Substring(output.IndexOf("MainController"));
        Assert.Contains("MainController/PlayBtn/Label: Play", menu);
        Assert.Contains("playing: Music", output.Substring(output.LastIndexOf("Hooray")));
    }

    [Fact]
    public void StatsOfALevelRunAreReadBackAndAnUnreadableSaveStartsFresh()
    {
        Player player = new Player();
        // Three seconds of running right, then exit from the pause panel, saves one game with 14
        // gifts and no completion.
        player.Play("Level", "wait 2;key RightArrow;wait 3;key Escape;click PanelPauseUI.OnExit");
        string menu = player.Play(null, "screen");
        Assert.Contains("MorozStats/Wrapper/GamesCount: 1", menu);
        Assert.Contains("MorozStats/Wrapper/GiftsCount: 14", menu);
        Assert.Contains("MorozStats/Wrapper/CompletedCount: 0", menu);
        Assert.Contains("MaxCollectedWrapper/MaxCollectedCount: 14", menu);

        // Overwriting the save file with text leaves the menu without stats on this run and on the
        // next.
        System.IO.File.WriteAllText(System.IO.Path.Combine(player.DataPath, "sl.zld"), "garbage");
        Assert.DoesNotContain("MorozStats", player.Play(null, "screen"));
        Assert.DoesNotContain("MorozStats", player.Play(null, "screen"));
    }
}

[Collection("Engine")]
public class MusicTests
{
    [Fact]
    public void TheMusicBuiltAgainWithItsSceneStaysOneThatStops()
    {
        // Built twice in a row; after one frame and Stop no Music object is still playing.
        UnityEngine.Engine.BuildScene(Scenes.Music);
        UnityEngine.Engine.BuildScene(Scenes.Music);
        UnityEngine.Engine.RunFrame(0.02f);
        MusicLogic.Stop();
        Assert.DoesNotContain(UnityEngine.Engine.SceneObjects, o => o.name == "Music" && o.GetComponent<UnityEngine.AudioSource>().isPlaying);
    }
}
