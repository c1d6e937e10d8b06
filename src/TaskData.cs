/*
 * Holds the fixed list of 88 world-1 tasks and turns their mutable state into a flat list of typed
 * save entries and back. The constructor builds the default list, so every instance already has
 * all tasks before LoadFromSaveData runs. Loading then overwrites each task's QuestNum, type,
 * active and highlight values in place, walking the same list order that ConvertToSaveData wrote.
 * Save and load must agree entry for entry: a leading Int32, four entries per task, and a closing
 * Single. Lookups go through GetTaskModel, and IsTaskCompleted compares a task's QuestNum against
 * a required threshold.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using IxradexFramework.Helpers;
using IxradexFramework.FileSystem;

public class TaskData : FileManagedClass
{
    /// <summary>
    /// Written as the first save entry and restored from it, so this starting value only matters
    /// until a load replaces it.
    /// </summary>
    private int _justnum = 83;

    public TaskData()
    {
        // Field initializers run before this body, so _tasksWorld1 already exists here even though
        // it is declared further down.
        InitTasksDefault();
    }

    public override List<FileManagerData> ConvertToSaveData(bool fromLoad)
    {
        // Entry layout, in order: one Int32, then QuestNum, TaskType, IsActive and IsHightLight
        // for each task, then one Single. With the 88 default tasks that is 1 + 88 × 4 + 1 = 354
        // entries.
        var listData = new List<FileManagerData>();

        listData.Add(new FileManagerData(FileManagerTypes.Int32, _justnum));

        foreach (var t in _tasksWorld1)
        {
            listData.Add(new FileManagerData(FileManagerTypes.Int16, t.QuestNum));
            // TaskType is cast to short to fit the Int16 entry; LoadFromSaveData casts it back to
            // TaskTypes.
            listData.Add(new FileManagerData(FileManagerTypes.Int16, (short)t.TaskType));
            listData.Add(new FileManagerData(FileManagerTypes.Boolean, t.IsActive));
            listData.Add(new FileManagerData(FileManagerTypes.Boolean, t.IsHightLight));
        }

        // Closing entry; LoadFromSaveData reads it last, so it must stay after the task loop for
        // the indexes to line up.
        listData.Add(new FileManagerData(FileManagerTypes.Single, MathHelpers.GetRandomNumber(1.11f, 77.7f)));

        return listData;
    }

    public override void LoadFromSaveData(List<FileManagerData> datas)
    {
        // A single running index walks the entries in the exact order ConvertToSaveData produced
        // them, so reading one out of order shifts every later field. A list shorter than 354
        // entries makes the indexer throw partway through, after earlier tasks were already
        // overwritten.
        int index = 0;
        _justnum = (int)datas[index++].DataValue;


        // Loads into the existing TaskModel objects rather than creating new ones, so the list
        // must already hold the defaults from the constructor; saved values are matched to tasks
        // by position, not by TaskIndex.
        foreach (var t in _tasksWorld1)
        {
            t.QuestNum = (short)datas[index++].DataValue;
            // TaskType has a private setter, so the restored value goes through ChangeTaskTypeDo
            // after the stored short is cast to the enum.
            t.ChangeTaskTypeDo((TaskTypes)((short)datas[index++].DataValue));
            t.IsActive = (bool)datas[index++].DataValue;
            t.IsHightLight = (bool)datas[index++].DataValue;
        }



        // Consumes the closing Single so the index ends one past the last entry written.
        var db = (float)datas[index++].DataValue;
    }

    #region Tasks

    /// <summary>
    /// The order of this list defines the save layout; inserting, removing or reordering tasks
    /// shifts every saved entry after that point, so data saved with the old order loads into the
    /// wrong tasks.
    /// </summary>
    private readonly List<TaskModel> _tasksWorld1 = new List<TaskModel>();

    private void InitTasksDefault()
    {
        int worldNum = 1;
        int taskNum = 1;

        //World 1
        worldNum = 1;
        taskNum = 1;

        // Clearing first keeps a repeated call from appending a second set of 88 tasks.
        _tasksWorld1.Clear();

        // taskNum++ passes the current value and then increments, so the first task gets TaskIndex
        // 1 and the last gets 88, matching the trailing comments.
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //1
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //2
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //3
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //4
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //5
        // Task 6 is the only one created with IsHightLight true; all others take the default
        // false.
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true, true)); //6
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //7
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //8
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //9
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //10
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //11
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //12
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //13
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //14
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //15
        // Helper tasks are 16 and 19; Action tasks are 21, 22, 36, 38, 45, 46, 48 and 52; the rest
        // are Dialog.
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Helper, true)); //16
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //17
        // Tasks 18, 19, 20, 34, 35, 37 and 49 start inactive.
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, false)); //18
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Helper, false)); //19
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, false)); //20
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Action, true)); //21
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Action, true)); //22
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //23
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //24
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //25
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //26
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //27
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //28
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //29
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //30
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //31
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //32
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //33
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, false)); //34
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, false)); //35
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Action, true)); //36
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, false)); //37
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Action, true)); //38
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //39
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //40
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //41
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //42
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //43
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //44
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Action, true)); //45
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Action, true)); //46
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //47
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Action, true)); //48
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, false)); //49
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //50
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //51
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Action, true)); //52
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //53
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //54
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //55
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //56
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //57
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //58
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //59
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //60
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //61
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //62
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //63
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //64
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //65
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //66
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //67
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //68
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //69
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //70
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //71
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //72
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //73
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //74
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //75
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //76
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //77
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //78
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //79
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //80
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //81
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //82
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //83
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //84
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //85
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //86
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //87
        _tasksWorld1.Add(new TaskModel(worldNum, taskNum++, TaskTypes.Dialog, true)); //88
    }

    /// <summary>
    /// Returns true once the task's QuestNum has reached mustQuestNum: QuestNum 3 against
    /// mustQuestNum 3 gives true, against 4 gives false. Since QuestNum starts at 0, a mustQuestNum
    /// of 0 or less counts as completed for any existing task. A taskNum with no match leaves task
    /// null, and reading QuestNum then throws NullReferenceException.
    /// </summary>
    public bool IsTaskCompleted(int worldNum, int taskNum, int mustQuestNum)
    {
        var task = GetTaskModel(worldNum, taskNum);
        return task.QuestNum >= mustQuestNum;
    }

    public TaskModel GetTaskModel(int worldNum, int taskNum)
    {
        // Only _tasksWorld1 is searched and only TaskIndex is compared, so worldNum does not
        // affect the result; FirstOrDefault returns null for a taskNum outside 1 to 88.
        return _tasksWorld1.FirstOrDefault(f => f.TaskIndex == taskNum);
    }
    #endregion
}
