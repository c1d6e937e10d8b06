/*
 * Drives the built game through Player with command scripts and checks what the Level scene
 * prints: intro, movement, gifts, prizes, traps, stones, timeout, win, pause and ads. Part cuts
 * the output at each "playing: Music" line so a test can read one screen, and HeroAt pulls the
 * hero's line out of a tree dump. Several tests reuse one Player, so a second Play call runs over
 * the first one's saves, as a restart. HeroTests instead drives the engine in-process and sits in
 * the Engine collection, so it runs one at a time with the other classes of that collection.
 */
using System.Linq;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Index 0 is what was printed before the first "playing: Music" line, index 1 the text from
    /// there to the next such line, and so on; an index past the last piece throws.
    /// </summary>
    private static string Part(string output, int index)
    {
        return output.Split("playing: Music\n")[index];
    }

    /// <summary>
    /// Takes the last line of the dump that starts with the hero clone's name; Last throws when
    /// there is none, which fails the test.
    /// </summary>
    private static string HeroAt(string tree)
    {
        return tree.Split('\n').Last(l => l.StartsWith("HeroRichPref(Clone)"));
    }

    [Fact]
    public void OpensWithTheIntroThenTheControlTutorialAndCountsTheGame()
    {
        Player player = new Player();
        // A screen and a tree at once, then another screen 1.7 seconds in, by which the intro
        // panel has given way to the control tutorial.
        string output = player.Play("Level", "screen;tree;wait 1.7;screen");
        string intro = Part(output, 1);
        Assert.Contains("LevelContoller/PanelIntro/TitleTxt: Go go", intro);
        Assert.Contains("LevelContoller/ActionGifts/TimeTxt: 100", intro);
        Assert.Contains("morozArrowPref(Clone): [MorozArrow]", intro);
        // The hero line of the tree gives its active flag, a position and a state name, here
        // Waving before any input.
        Assert.Contains("HeroRichPref(Clone) active (-30.1, -1.5, -82.1) Waving", output);
        // Only the first gift is lit at the start; the second is not yet.
        Assert.Contains("MorozContainer/Gift_0/ForActive active", output);
        Assert.Contains("MorozContainer/Gift_1/ForActive inactive", output);
        string started = Part(output, 2);
        Assert.DoesNotContain("PanelIntro", started);
        Assert.Contains("LevelContoller/PanelMorozTutorial: [MorozTutorial]", started);
        // Same save folder, so this menu run is a restart and reads back the one game counted by
        // the level run above.
        Assert.Contains("GamesCount: 1", player.Play(null, "screen"));
        // A new Player with a Russian LANG gets the intro title in that language.
        Assert.Contains("PanelIntro/TitleTxt: Погнали", new Player().Play("Level", "screen", "ru_RU.UTF-8"));
    }

    [Fact]
    public void SwipesAndKeysRunTheHeroWithTimerFootprintsCameraAndArrow()
    {
        // After two seconds, a swipe of 100, 0 shows the right arrow and the left arrow key then
        // shows the left one; a tree follows, then six seconds with the game paused and a last
        // tree.
        string output = new Player().Play("Level", "wait 2;swipe 100 0;wait 0.2;screen;key LeftArrow;wait 0.5;screen;tree;pause on;wait 6;tree");
        string right = Part(output, 1);
        Assert.Contains("LevelContoller/PanelAction/Timer/TimeTxt: 90", right);
        Assert.Contains("LevelContoller/PanelAction/Arrows/ArrowRight: [ArrowRight]", right);
        // By the first move the tutorial panel is gone.
        Assert.DoesNotContain("PanelMorozTutorial", right);
        string left = Part(output, 2);
        Assert.Contains("LevelContoller/PanelAction/Arrows/ArrowLeft: [ArrowLeft]", left);
        Assert.Contains("HeroRichPref(Clone) active (-30.1, -1.5, -85.22) Running", left);
        // The camera's last coordinate, -85.22, matches the hero's in the same tree.
        Assert.Contains("LevelContoller/CameraLogic active (-0.1, 28.5, -85.22)", left);
        Assert.Contains("MorozStepsPlacer/morozStepPref(Clone) active", left);
        // From the last "Music active" on is the final tree, taken after six paused seconds: no
        // footprint is left by then.
        Assert.DoesNotContain("morozStepPref", output.Substring(output.LastIndexOf("Music active")));
    }

    [Fact]
    public void DynamicControlTurnsAtTheFirstCrossingAndStopperControlHaltsThere()
    {
        // Without changing the control option, right then up turns the hero at the first crossing,
        // where it ends in the Stopping state.
        string dynamic = new Player().Play("Level", "wait 2;key RightArrow;key UpArrow;wait 2;tree");
        Assert.Contains("HeroRichPref(Clone) active (-50, -1.5, -78) Stopping", dynamic);

        Player player = new Player();
        // Escape opens the pause panel, where SetCheck2On picks the other control; the first tree,
        // a second after the right arrow, has the hero stopped at x -30.1, the second, after the
        // up arrow, at x -49.06 with z still -78.98.
        string stopper = player.Play("Level", "wait 2;key Escape;click MorozControlUI.SetCheck2On;click PanelPauseUI.OnContinue;key RightArrow;wait 1;tree;key UpArrow;wait 2;tree");
        // Piece 1 holds the first tree's text after its "Music active" line, piece 2 the second
        // tree's.
        string[] trees = stopper.Split("Music active");
        Assert.Contains("HeroRichPref(Clone) active (-30.1, -1.5, -78.98) Stopping", trees[1]);
        Assert.Contains("HeroRichPref(Clone) active (-49.06, -1.5, -78.98) Stopping", trees[2]);
        // A restart on the same folder opens the pause panel with the second check still set, so
        // the control choice was saved.
        string restarted = player.Play("Level", "wait 2;key Escape;tree");
        Assert.Contains("MorozControl/Check2Btn/CheckMark active", restarted);
        Assert.Contains("MorozControl/Check1Btn/CheckMark inactive", restarted);
    }

    [Fact]
    public void AGiftCountsDownWithConfettiSoundAndTheNextPoint()
    {
        // Screens at two seconds, 0.9 seconds after the right arrow, and 0.3 seconds after that; a
        // tree sits between the last two.
        string output = new Player().Play("Level", "wait 2;screen;key RightArrow;wait 0.9;screen;tree;wait 0.3;screen");
        string touched = Part(output, 2);
        // The counter drops from 100 to 99 with the first gift, and the drop and ho-ho sounds
        // print in that order.
        Assert.Contains("LevelContoller/ActionGifts/TimeTxt: 99", touched);
        Assert.Contains("sound: AudioGiftDropped\nsound: AudioHoHoHo", touched);
        Assert.Contains("MorozContainer/Gift_0/Anim active (0, 0, 0) Hide", output);
        // The next gift lights up while the touched one plays its hide animation, and confetti
        // appears at the touched point.
        Assert.Contains("MorozContainer/Gift_1/ForActive active", output);
        Assert.Contains("MorozEffectPlacer/ConfettiBlastRainbow(Clone) active (-30.1, 0.5, -70)", output);
        string later = Part(output, 3);
        // By the third screen two more gifts are taken, 99 down to 97, without another
        // AudioHoHoHo.
        Assert.Contains("LevelContoller/ActionGifts/TimeTxt: 97", later);
        Assert.DoesNotContain("AudioHoHoHo", later);
    }

    [Fact]
    public void TheTimePrizeAddsItsSecondsAndShowsItsLabelForAWhile()
    {
        // The prize is reached 0.7 seconds after the right arrow; the second screen comes 1.1
        // seconds later.
        string output = new Player().Play("Level", "wait 2;key RightArrow;wait 0.7;screen;wait 1.1;screen");
        string prize = Part(output, 1);
        // The timer reads 105 once the prize's 15 seconds are added, with its label and sound.
        Assert.Contains("Timer/TimeTxt: 105", prize);
        Assert.Contains("LevelContoller/PanelAction/PrizeTime15Txt/Label: +15 sec", prize);
        Assert.Contains("sound: AudioTimeCollected", prize);
        // 1.1 seconds on, the label is gone.
        Assert.DoesNotContain("PrizeTime15Txt", Part(output, 2));
    }

    [Fact]
    public void TheSnappedTrapLosesAndTheButtonsComeAfterASecond()
    {
        // The left arrow at 5.7 seconds runs into the trap; screens come 0.5 and 1.5 seconds
        // after.
        string output = new Player().Play("Level", "wait 5.7;key LeftArrow;wait 0.5;screen;wait 1;screen");
        string lost = Part(output, 1);
        Assert.Contains("LevelContoller/PanelLose/DescTxt: in a trap", lost);
        // No gift was taken, so all 100 are left.
        Assert.Contains("LevelContoller/PanelLose/GiftsLeftCount: 100", lost);
        Assert.Contains("sound: AudioGameLose", lost);
        // The lose panel's buttons are still hidden half a second in; the next screen, a second
        // later, has them.
        Assert.DoesNotContain("RestartBtn", lost);
        Assert.Contains("LevelContoller/PanelLose/RestartBtn/Label: Restart", Part(output, 2));
        Assert.Contains("LevelContoller/PanelLose/ExitBtn/Label: Exit", Part(output, 2));
        // The same move at two seconds brings no lose panel within a second.
        Assert.DoesNotContain("PanelLose", new Player().Play("Level", "wait 2;key LeftArrow;wait 1;screen"));
    }

    [Fact]
    public void RollingStonesCatchTheHeroUpTheSideRoadAndStopAtTheStopper()
    {
        // Taking the side road up leaves the hero where the stones catch it within six seconds.
        string caught = new Player().Play("Level", "wait 2;key RightArrow;key UpArrow;wait 6;screen");
        Assert.Contains("LevelContoller/PanelLose/DescTxt: caught", caught);

        // Trees at 5.7 seconds and 2.5 seconds later: a stone is out in the first and gone by the
        // second.
        string stopped = new Player().Play("Level", "wait 5.7;tree;wait 2.5;tree");
        string[] trees = stopped.Split("Music active");
        Assert.Contains("Enemies/rollstonePref(Clone) active", trees[1]);
        Assert.DoesNotContain("rollstonePref", trees[2]);
    }

    [Fact]
    public void TimeOutLosesAndRestartReloadsTheLevelOrExitGoesToTheMenu()
    {
        Player player = new Player();
        // The timer runs out during the 91 seconds waited, so the lose screen shows 0; the restart
        // click reloads the level, whose intro is on screen a second later.
        string output = player.Play("Level", "wait 2;key LeftArrow;wait 2;key Escape;wait 91;screen;click PanelLoseUI.OnRestart;wait 1;screen");
        Assert.Contains("LevelContoller/PanelLose/DescTxt: out of time", Part(output, 1));
        Assert.Contains("LevelContoller/PanelAction/Timer/TimeTxt: 0", Part(output, 1));
        Assert.Contains("LevelContoller/PanelIntro/TitleTxt: Go go", Part(output, 2));

        // Same script, but the lose panel's exit click leads to the main menu.
        string exit = player.Play("Level", "wait 2;key LeftArrow;wait 2;key Escape;wait 91;click PanelLoseUI.OnExit;wait 1;screen");
        Assert.Contains("MainController/PlayBtn/Label: Play", exit);
    }

    [Fact]
    public void TheHundredthGiftWinsAndNextOpensTheEndStoryWithTheStatsSaved()
    {
        Player player = new Player();
        // Twenty seconds after the right arrow the hero has all 100 gifts; NextToWin opens the end
        // story and PressNext leaves it for the menu.
        string output = player.Play("Level", "wait 2;key RightArrow;wait 20;click PanelWinUI.NextToWin;wait 1;screen;click StoryController.PressNext;wait 1;screen");
        Assert.Contains("StoryController/Story/Story1Text1: Hooray!", output);
        // Cut from the first menu line so the stats are read from the menu, not from the story.
        string menu = output.Substring(output.IndexOf("MainController"));
        Assert.Contains("MorozStats/Wrapper/CompletedCount: 1", menu);
        Assert.Contains("MorozStats/Wrapper/GiftsCount: 100", menu);
        // After a completed run the max-collected row is not shown.
        Assert.DoesNotContain("MaxCollected", menu);
    }

    [Fact]
    public void PauseFreezesTheGameAndItsButtonsContinueRestartAndExit()
    {
        Player player = new Player();
        // Pause 0.2 seconds into the run; trees at 0.1 and 1.1 seconds paused, then a screen, then
        // continue and a tree 0.2 seconds later.
        string output = player.Play("Level", "wait 2;key RightArrow;wait 0.2;pause on;wait 0.1;tree;wait 1;tree;screen;click PanelPauseUI.OnContinue;wait 0.2;tree");
        string[] trees = output.Split("Music active");
        // Paused, the hero line is the same a second apart; after continuing it has changed.
        Assert.Equal(HeroAt(trees[1]), HeroAt(trees[2]));
        Assert.Contains("LevelContoller/PanelPause/TitleTxt: PAUSE", trees[2]);
        Assert.NotEqual(HeroAt(trees[2]), HeroAt(trees[3]));
        // Continue has taken the pause panel's substrate away.
        Assert.DoesNotContain("PanelPause/Substrate active", trees[3]);

        // From the pause panel, restart reloads the level and exit goes to the menu, each seen
        // half a second on.
        Assert.Contains("PanelIntro/TitleTxt: Go go", player.Play("Level", "wait 2;key Escape;click PanelPauseUI.OnRestart;wait 0.5;screen"));
        Assert.Contains("MainController/PlayBtn/Label: Play", player.Play("Level", "wait 2;key Escape;click PanelPauseUI.OnExit;wait 0.5;screen"));
    }

    [Fact]
    public void AdsFollowThePlayedCountAndEndInTheBanner()
    {
        Player player = new Player();
        // The first run shows no ad.
        Assert.DoesNotContain("ad:", player.Play("Level", "wait 1.7"));
        // The second run shows the short ad, then the banner.
        Assert.Contains("ad: show banneringameshort\nad: banner banneringame", player.Play("Level", "wait 1.7"));
        // Eight more runs, the third through the tenth.
        for (int i = 2; i < 10; i++)
        {
            player.Play("Level", "wait 1.7");
        }
        // The eleventh run shows the long ad, then the banner.
        Assert.Contains("ad: show banneringamelong\nad: banner banneringame", player.Play("Level", "wait 1.7"));
    }
}

/// <summary>
/// The hero's jump, which no piece of this level starts, called as a jumper would.
/// </summary>
[Collection("Engine")]
public class HeroTests
{
    /// <summary>
    /// Runs before the class is first used, pointing the engine's saves at a fresh temp folder of
    /// this class's own.
    /// </summary>
    static HeroTests()
    {
        System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", System.IO.Directory.CreateTempSubdirectory("santa-hero").FullName);
    }

    [Fact]
    public void AJumpEndsSoTheNextCheckpointLandsTheHero()
    {
        Scenes.Register();
        UnityEngine.Engine.BuildScene(() => Scenes.Build("Level"));
        // 100 frames of 0.02 seconds are two seconds of game time, past the 1.7-second intro.
        for (int i = 0; i < 100; i++)
        {
            UnityEngine.Engine.RunFrame(0.02f);
        }
        // The first scene object that has a HeroMan; First throws if there is none.
        HeroMan hero = UnityEngine.Engine.SceneObjects.Select(o => o.GetComponent<HeroMan>()).First(h => h != null);
        hero.Jump(HeroMoveDirection.Right, hero.transform.localPosition);
        Assert.True(hero.InJump());
        // 0.4 seconds of frames while the jump is under way.
        for (int i = 0; i < 20; i++)
        {
            UnityEngine.Engine.RunFrame(0.02f);
        }
        // Reaching a checkpoint where the hero now stands ends the jump.
        hero.CheckpointRun(hero.transform.localPosition);
        Assert.False(hero.InJump());
    }
}
