/*
 * Runs the Map scene through Player and checks its printed screens: captions and labels in the
 * LANG language, the loading cover that goes after a second, the friend, lives and rate panels
 * opening and closing, Escape closing panels before it leaves for the menu, and play opening the
 * level. Most tests split the output at each "playing: Music" line and read the pieces by index,
 * piece 1 being the first screen.
 */
using Xunit;

public class MapTests
{
    [Fact]
    public void OpensWithItsCaptionAndLabelsInTheLanguageAndTheCoverGoes()
    {
        // The first screen still has the loading image; the last, a second later, does not.
        string russian = new Player().Play("Map", "screen;wait 1;screen", "ru_RU.UTF-8");
        Assert.Contains("MapController/FriendTitleTxt: Друзья", russian);
        Assert.Contains("MapController/PlayBtn/Label: Играть", russian);
        Assert.Contains("MapController/LoadingImg: [LoadingScreen]", russian);
        Assert.DoesNotContain("LoadingImg", russian.Substring(russian.LastIndexOf("playing: Music")));
        string english = new Player().Play("Map", "screen");
        Assert.Contains("MapController/FriendTitleBackTxt: Friends", english);
        Assert.Contains("MapController/TutorialBtn/Label: Tutorial", english);
    }

    [Fact]
    public void FriendPanelShowsTheFriendAndHidesPlayUntilClosed()
    {
        // ShowFriend takes the friend number, 3, which picks the portrait; the play button stays
        // hidden while the panel is open.
        string output = new Player().Play("Map", "click MapController.ShowFriend 3;screen;click MapController.HideFriendPanel;screen");
        string[] screens = output.Split("playing: Music\n");
        Assert.Contains("MapController/PanelFriend/Portrait: [Friend3]", screens[1]);
        Assert.DoesNotContain("PlayBtn", screens[1]);
        Assert.DoesNotContain("PanelFriend", screens[2]);
        Assert.Contains("MapController/PlayBtn/Label: Play", screens[2]);
    }

    [Fact]
    public void LivesPanelOpensPreparedAndClosingHidesThePurchaseLog()
    {
        // Trees before opening and after closing the lives panel, with a screen of the open panel
        // between them.
        string output = new Player().Play("Map", "tree;click MapController.ShowLivesPanel;screen;click MapController.HideLivesPanel;tree");
        // The purchase log is active in the first tree, before the panel opens.
        Assert.Contains("MapController/PurchLog active", output);
        Assert.Contains("MapController/PanelLives/CloseBtn/Label: Close", output);
        Assert.Contains("MapController/PanelLives/TitleTxt: Lives", output);
        // The last tree shows what remains after the hide call.
        string closed = output.Substring(output.LastIndexOf("Music active"));
        Assert.Contains("MapController/PurchLog inactive", closed);
        Assert.Contains("MapController/PanelLives inactive", closed);
    }

    [Fact]
    public void RatePanelClosesEitherWay()
    {
        // Open and close twice, once with the plain hide and once with the hide that also marks
        // the game rated; the panel is gone both times.
        string output = new Player().Play("Map", "click MapController.ShowRatePanel;screen;click MapController.HideRatePanel;screen;click MapController.ShowRatePanel;click MapController.HideRatePanelAndRated;screen");
        string[] screens = output.Split("playing: Music\n");
        Assert.Contains("MapController/PanelRate/TitleTxt: Rate the game", screens[1]);
        Assert.DoesNotContain("PanelRate", screens[2]);
        Assert.DoesNotContain("PanelRate", screens[3]);
    }

    [Fact]
    public void EscapeClosesTheOpenPanelsInOrderThenGoesToTheMenu()
    {
        // Rate, lives and friend open in that order; each Escape removes the last one still open,
        // and the fourth Escape leaves for the menu, seen a second later.
        string output = new Player().Play("Map", "wait 1;click MapController.ShowRatePanel;click MapController.ShowLivesPanel;click MapController.ShowFriend 1;key Escape;screen;key Escape;screen;key Escape;screen;key Escape;wait 1;screen");
        string[] screens = output.Split("playing: Music\n");
        Assert.DoesNotContain("PanelFriend", screens[1]);
        Assert.Contains("PanelLives", screens[1]);
        Assert.DoesNotContain("PanelLives", screens[2]);
        Assert.Contains("PanelRate", screens[2]);
        Assert.DoesNotContain("PanelRate", screens[3]);
        Assert.Contains("MapController/PlayBtn", screens[3]);
        Assert.Contains("MainController/PlayBtn/Label: Play", screens[4]);
    }

    [Fact]
    public void PlayOpensTheLevel()
    {
        // A second after the click the level's intro is on screen.
        string output = new Player().Play("Map", "click MapController.PlayLevel;wait 1;screen");
        Assert.Contains("LevelContoller/PanelIntro/TitleTxt: Go go", output);
    }
}
