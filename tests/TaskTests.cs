/*
 * Exercises the task, quest, dialog and action-panel code directly on the in-process engine, since
 * no scene builds it. TaskData round-trips through FileManager into the temp folder set by the
 * static constructor; TaskController answers dialogs, names and starting changes in the language
 * set through RenlatiaLife; the UI parts are added with Scenes.Add and initialized before use. The
 * class sits in the Engine collection with the other in-process tests, since they all use the same
 * static engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.IxradexFramework.FileSystem;
using IxradexFramework;
using IxradexFramework.FileSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The task and quest parts, which no screen of this game creates, called as their callers would.
/// </summary>
[Collection("Engine")]
public class TaskTests
{
    /// <summary>
    /// Set once before the class is used, so its saves land in a fresh temp folder of its own.
    /// </summary>
    static TaskTests()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("santa-tasks").FullName);
    }

    [Fact]
    public void TaskProgressSurvivesASaveAndLoad()
    {
        // Changes on four task models, then one save of the whole data.
        TaskData saved = new TaskData();
        saved.GetTaskModel(1, 6).ChangeQuestDo(3);
        saved.GetTaskModel(1, 16).ChangeTaskTypeDo(TaskTypes.Action);
        saved.GetTaskModel(1, 18).IsActive = true;
        saved.GetTaskModel(1, 6).IsHightLight = false;
        saved.GetTaskModel(1, 88).IsHightLight = true;
        FileManager.System.Save("tasks.zld", new List<FileManagedClass> { saved });

        TaskData loaded = new TaskData();
        bool done = false;
        // The Assert.True right after relies on the callback having run by the time Load returns.
        FileManager.System.Load("tasks.zld", new List<FileManagedClass> { loaded }, ok => done = ok);

        Assert.True(done);
        // Tasks 1 to 88 match field by field; 89 is past the end and gives null.
        for (int task = 1; task <= 88; task++)
        {
            TaskModel a = saved.GetTaskModel(1, task);
            TaskModel b = loaded.GetTaskModel(1, task);
            Assert.Equal((a.QuestNum, a.TaskType, a.IsActive, a.IsHightLight), (b.QuestNum, b.TaskType, b.IsActive, b.IsHightLight));
        }
        // ChangeQuestDo(3) makes the task count as done at 3 but not at 4.
        Assert.True(loaded.IsTaskCompleted(1, 6, 3));
        Assert.False(loaded.IsTaskCompleted(1, 6, 4));
        Assert.Null(loaded.GetTaskModel(1, 89));

        // An unreadable file makes Load report false.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "tasks.zld"), "broken");
        FileManager.System.Load("tasks.zld", new List<FileManagedClass> { new TaskData() }, ok => done = ok);
        Assert.False(done);
    }

    [Fact]
    public void ADialogTaskGreetsFirstThenBrushesOffAndAdvancesItsQuest()
    {
        // The dialog text comes in the language set here.
        RenlatiaLife.SetLanguage(GameLanguages.English);
        TaskController controller = new GameObject("Tasks").AddComponent<TaskController>();
        TaskModel task = new TaskData().GetTaskModel(1, 6);

        // First talk: a greeting and a reply with talker indexes 1 and -1, one change that
        // disables task 6 without highlight, and QuestNum still 1.
        TaskDialogData first = controller.DoTaskDialog(task);
        Assert.Equal(new[] { "Hello..", "Ok" }, first.DialogMsgs.Select(m => m.Message));
        Assert.Equal(new[] { 1, -1 }, first.DialogMsgs.Select(m => m.PercIndexForTalk));
        Assert.Equal(1, task.QuestNum);
        TaskDialogTaskForEnable change = Assert.Single(first.TasksForEnable);
        Assert.Equal((6, false, false, (short)1), (change.TaskIndex, change.Enable, change.HighLight, change.QuestNum));

        // A second talk gives the short reply and moves the quest number to 2.
        TaskDialogData later = controller.DoTaskDialog(task);
        Assert.Equal("Well..", Assert.Single(later.DialogMsgs).Message);
        Assert.Equal(2, task.QuestNum);

        // Names and the world title follow the language set last; at the start the first hero
        // cannot move right nor the second left.
        RenlatiaLife.SetLanguage(GameLanguages.Russian);
        Assert.Equal("Рич", controller.GetPercData(-1).PercName);
        Assert.Equal("Иван", controller.GetPercData(-2).PercName);
        Assert.Equal("Чепушило", controller.GetPercData(5).PercName);
        Assert.Equal("Мир", controller.GetWorldTitles().Title);
        TaskHeroDatasChanges start = controller.GetHeroStartedChanges();
        Assert.False(start.Hero1Changes.CanMoveRight || start.Hero2Changes.CanMoveLeft);
        RenlatiaLife.SetLanguage(GameLanguages.English);
        Assert.Equal("Jack", controller.GetPercData(-2).PercName);
    }

    [Fact]
    public void QuestTitlesComeInTheLanguageAndUnknownOnesAsADash()
    {
        TaskBigQuestController quests = new TaskBigQuestController();
        RenlatiaLife.SetLanguage(GameLanguages.Russian);
        // Quest 0 in Russian, 199 in English, and 20, which has no title, as a dash.
        Assert.Equal("Добраться до фермы", quests.GetBigQuestData(0));
        RenlatiaLife.SetLanguage(GameLanguages.English);
        Assert.Equal("Get profit in the bank", quests.GetBigQuestData(199));
        Assert.Equal("-", quests.GetBigQuestData(20));
    }

    [Fact]
    public void TheQuestListFillsFreeRowsDropsASixthAndClosesUpOnCompletion()
    {
        RenlatiaLife.SetLanguage(GameLanguages.English);
        // Five rows take quests 0 to 4 in order; the sixth, quest 5, finds no free row and is
        // dropped.
        ActionBigQuestPlaceUI place = Scenes.Add<ActionBigQuestPlaceUI>(new GameObject("Quests"));
        place.Init(null);
        foreach (short quest in new short[] { 0, 1, 2, 3, 4, 5 })
        {
            place.ShowActiveQuest(quest);
        }
        ActionBigQuestRowUI[] rows = { place.RowActive1, place.RowActive2, place.RowActive3, place.RowActive4, place.RowActive5 };
        Assert.Equal(new short[] { 0, 1, 2, 3, 4 }, rows.Select(r => r.GetQuestNum()));
        Assert.Equal("Talk to the mayor", place.RowActive3.TitleTxt.text);
        Assert.True(place.RowActive3.gameObject.activeSelf);

        // Completing quest 1 moves the rows after it up one, so 0, 1, 2, 3, 4 becomes 0, 2, 3, 4,
        // -1; the emptied fifth row hides and quest 1's title goes to the first completed row.
        place.ShowCompletedQuest(1);
        Assert.Equal(new short[] { 0, 2, 3, 4, -1 }, rows.Select(r => r.GetQuestNum()));
        Assert.Equal("Get the farm back", place.RowActive3.TitleTxt.text);
        Assert.False(place.RowActive5.gameObject.activeSelf);
        Assert.Equal("Bring a fish to the wizard", place.RowCompleted1.TitleTxt.text);
    }

    [Fact]
    public void TheTaskPanelOffersTheButtonOfTheTaskType()
    {
        ActionTaskUI panel = Scenes.Add<ActionTaskUI>(new GameObject("Task"));
        panel.Init(null);
        TaskData tasks = new TaskData();
        // Each task is shown with the dialog open: task 1 offers the dialog button, 21 the action
        // button, 16 neither, and showing hides the dialog each time.
        foreach (var (task, dialog, action) in new[] { (1, true, false), (21, false, true), (16, false, false) })
        {
            panel.DialogUI.Show();
            panel.Show(tasks.GetTaskModel(1, task));
            Assert.Equal((dialog, action), (panel.StartDialogBtn.gameObject.activeSelf, panel.StartActionBtn.gameObject.activeSelf));
            Assert.False(panel.DialogUI.gameObject.activeSelf);
            panel.Hide();
        }
    }

    [Fact]
    public void TheInventoryFindsItsCellsAndClearsThem()
    {
        RenlatiaLife.SetLanguage(GameLanguages.Russian);
        ActionInventoryPlaceUI inventory = Scenes.Add<ActionInventoryPlaceUI>(new GameObject("Inventory"));
        // Three cells with images go under the item placer before Init, which finds them there.
        List<ActionInventoryItemCellUI> cells = Enumerable.Range(0, 3).Select(i =>
        {
            GameObject cell = new GameObject("Cell" + i);
            cell.transform.SetParent(inventory.CellItemPlacer.transform);
            ActionInventoryItemCellUI ui = Scenes.Add<ActionInventoryItemCellUI>(cell);
            ui.SetImage(new Sprite { name = "Item" + i }, "Item");
            return ui;
        }).ToList();
        inventory.Init(null);
        Assert.Equal("ИНВЕНТАРЬ", inventory.TitleTxt.text);

        // Clearing the hero's inventory hides every cell's picture and empties its title.
        inventory.InitInventOfHero();
        Assert.All(cells, c => Assert.False(c.Pic.gameObject.activeSelf || c.TitleTxt.text.Length > 0));

        inventory.Show();
        Assert.True(inventory.Substrate.gameObject.activeSelf);
        // Hide turns off both the panel and its substrate.
        inventory.Hide();
        Assert.False(inventory.gameObject.activeSelf || inventory.Substrate.gameObject.activeSelf);
    }

    [Fact]
    public void MoneyPlaysItsAnimationAndSoundAndTheHeroChangePanelShowsAndHides()
    {
        // Builds the level and runs one fixed step so the LevelContoller can be found by its tag.
        Engine.BuildScene(() => Scenes.Build("Level"));
        Engine.RunFrame(Engine.FixedStep);
        LevelContoller level = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelContoller>();
        ActionMoneyUI money = Scenes.Add<ActionMoneyUI>(new GameObject("Money"));
        money.Init(level);
        // Drains the sounds played so far so the later check sees only those of the two money
        // calls.
        AudioSource.TakePlayed();

        // Earn and spend each play their own animation, and both print AudioMoneySpend.
        money.MoneyEarn();
        Assert.Equal("Earn", money.Anim.Playing);
        money.MoneySpend();
        Assert.Equal("Spend", money.Anim.Playing);
        Assert.Equal(new[] { "AudioMoneySpend", "AudioMoneySpend" }, AudioSource.TakePlayed());

        // The hero change panel turns its IsShowed flag on and off together with its active state.
        ActionHeroChangeUI heroChange = Scenes.Add<ActionHeroChangeUI>(new GameObject("HeroChange"));
        heroChange.Show();
        Assert.True(heroChange.IsShowed && heroChange.gameObject.activeSelf);
        heroChange.Hide();
        Assert.False(heroChange.IsShowed || heroChange.gameObject.activeSelf);
    }
}
