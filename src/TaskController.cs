/*
 * Base task handler for a level. Init stores the LevelContoller and resets the world number, and
 * virtual members supply default titles, hero start state, character data and dialog content that
 * subclasses can replace. GetPercData resolves two reserved negative indices to the two heroes and
 * passes every other index to the overridable GetLevelPercData. DoTaskDialog builds a dialog from
 * the task's quest number. When it succeeds, it advances that number and queues the task with
 * enable and highlight off.
 */
using System.Collections.Generic;
using UnityEngine;
using IxradexFramework.Helpers;

public class TaskController : MonoBehaviour
{
    protected int _worldNum;
    private LevelContoller _levelController;

    public Sprite PercHeroPic;
    public Sprite PercHeroJackPic;
    public Sprite PercNonePic;

    [Space]
    public GameObject ObjectWithItems;
    [Space]
    public List<Sprite> InventoryItemsPics;

    /// <summary>
    /// метод инициализации задачника
    /// </summary>
    public virtual void Init(LevelContoller levelController)
    {
        _levelController = levelController;
        // Every Init resets the world number to 0, and WorldNum reports this value.
        _worldNum = 0;
    }

    public void InitItemObjects(int worldNum)
    {
    }

    /// <summary>
    /// Метод инициализации умных объектов
    /// </summary>
    public virtual void InitSmartObjects()
    {
    }

    protected virtual void TaskCompletedDoResort(TaskModel taskModel, bool withAnimationAndSound = false)
    {
    }

    public int WorldNum()
    {
        return _worldNum;
    }

    public LevelContoller GetLevelContoller()
    {
        return _levelController;
    }

    public virtual TaskLevelTitles GetWorldTitles()
    {
        return new TaskLevelTitles
        {
            Title = RenlatiaLife.GetString("World", "Мир"),
            Desc = RenlatiaLife.GetString("D", "Д"),
        };
    }

    public virtual TaskHeroDatasChanges GetHeroStartedChanges()
    {
        TaskHeroDatasChanges obj = new TaskHeroDatasChanges();
        // A subclass that does not override this gets both heroes at the origin, unable to move in
        // any direction.
        obj.Hero1Changes.Position = new Vector2(0, 0);
        obj.Hero1Changes.CanMoveUp = false;
        obj.Hero1Changes.CanMoveRight = false;
        obj.Hero1Changes.CanMoveDown = false;
        obj.Hero1Changes.CanMoveLeft = false;
        obj.Hero2Changes.Position = new Vector2(0, 0);
        obj.Hero2Changes.CanMoveUp = false;
        obj.Hero2Changes.CanMoveRight = false;
        obj.Hero2Changes.CanMoveDown = false;
        obj.Hero2Changes.CanMoveLeft = false;

        return obj;
    }

    public virtual void BeforeTaskDialog(TaskModel taskModel)
    {
    }

    public virtual void AfterTaskDialog(TaskModel taskModel)
    {
    }

    public void NewInventoryObjectForHeroAnimation(TaskDialogInventoryChange inventObj)
    {
    }

    public Sprite GetInventoryItemPic(int itemIndex)
    {
        // The index goes straight into the list, so it must lie between 0 and Count minus 1, or
        // the List throws ArgumentOutOfRangeException.
        return InventoryItemsPics[itemIndex];
    }

    public virtual string GetInventoryItemTitle(int itemIndex)
    {
        return string.Empty;
    }

    public TaskDialogPercData GetPercData(int percIndex)
    {
        // Index -1 and index -2 are reserved for the two heroes. Any other value, including other
        // negative numbers, goes to GetLevelPercData.
        if (percIndex == -1)
        {
            return new TaskDialogPercData
            {
                PercIndex = -1,
                PercName = RenlatiaLife.GetString("Rich", "Рич"),
                Pic = PercHeroPic,
            };
        }
        if (percIndex == -2)
        {
            return new TaskDialogPercData
            {
                PercIndex = -2,
                PercName = RenlatiaLife.GetString("Jack", "Иван"),
                Pic = PercHeroJackPic,
            };
        }

        return GetLevelPercData(percIndex);
    }

    protected virtual TaskDialogPercData GetLevelPercData(int percIndex)
    {
        return new TaskDialogPercData
        {
            PercIndex = percIndex,
            PercName = RenlatiaLife.GetString("Man", "Чепушило"),
            Pic = PercNonePic,
        };
    }

    public virtual TaskDialogData DoTaskDialog(TaskModel taskModel)
    {
        // The quest number is read before the increment below, so the dialog branches see the
        // value from before this visit.
        short questNum = taskModel.QuestNum;

        TaskDialogData taskDialogData = new TaskDialogData();
        // No line in this method sets IsSuccess to false.
        taskDialogData.IsSuccess = true;
        taskDialogData.DoDark = false;
        taskDialogData.NotSaveProccess = false;

        if (taskModel.TaskType == TaskTypes.Dialog)
        {
            // Quest 0 gives a two-line exchange, speaker 1 and then the hero (-1). A positive
            // quest gives a single hero line, and a negative number adds no messages.
            if (questNum == 0)
            {
                // спросить у дедушки
                taskDialogData.AddDialogMsg(1, RenlatiaLife.GetString("Hello..", "Привет.."));
                taskDialogData.AddDialogMsg(-1, RenlatiaLife.GetString("Ok", "Хорошо"));
            }
            else if (questNum > 0)
            {
                // нечего больше делать у дедушки
                taskDialogData.AddDialogMsg(-1, RenlatiaLife.GetString("Well..", "Нечего тут делать, надо искать.."));
            }
        }

        if (taskDialogData.IsSuccess)
        {
            // For example, a dialog task at quest 0 is left at 1, so the next visit shows the
            // single follow-up line.
            taskModel.QuestNum++;
            // The task's enable and highlight flags are switched to false, and the result is
            // queued in TasksForEnable.
            taskDialogData.TasksForEnable.Add(taskModel.ChangeEnableAndHightLight(false, false));
        }

        return taskDialogData;
    }

    public void TaskCompleted(TaskDialogData dialogData, TaskModel taskModel)
    {
    }

}
