/*
 * Plays the whole path once, menu, start story and then the level to a win twenty seconds after
 * the right arrow, checking one line from each stage.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void MenuStoryAndLevelPlayThroughToTheWin()
    {
        string path = new Player().Play(null, "screen;click MainController.GoToMap;wait 1;screen;click StoryController.PressNext;wait 3;screen;wait 2;key RightArrow;wait 20;screen");
        Assert.Contains("MainController/PlayBtn/Label: Play", path);
        Assert.Contains("Story1Text1: New Year's Eve", path);
        Assert.Contains("LevelContoller/ActionGifts/TimeTxt: 100", path);
        Assert.Contains("LevelContoller/PanelWin/TitleTxt: Hurray!\\nAll gifts collected.", path);
    }
}
