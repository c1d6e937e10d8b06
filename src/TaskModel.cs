/*
 * Defines the task state object and the value types a dialog uses to describe changes to tasks.
 * TaskModel holds one task's mutable state. Its ChangeQuestDo and ChangeTaskTypeDo methods alter
 * that state directly, while its other Change methods leave it untouched and return a
 * TaskDialogTaskForEnable snapshot with the requested fields replaced. TaskDialogData gathers a
 * dialog's messages, task snapshots, inventory and hero changes, numbering messages in the order
 * they are added.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskModel
{
    public int WorldNum;

    public int TaskIndex;

    public short QuestNum;

    public bool IsActive;
    public bool IsHightLight;

    /// <summary>
    /// QuestNum always starts at 0 whatever the arguments; only isHightLight is optional,
    /// defaulting to false.
    /// </summary>
    public TaskModel(int worldNum, int taskIndex, TaskTypes taskType, bool isActive, bool isHightLight = false)
    {
        this.WorldNum = worldNum;
        this.TaskIndex = taskIndex;

        this.QuestNum = 0;
        this.IsActive = isActive;
        this.IsHightLight = isHightLight;
        this.TaskType = taskType;
    }

    /// <summary>
    /// With a private setter, outside code changes the type only through ChangeTaskTypeDo.
    /// </summary>
    public TaskTypes TaskType { get; private set; }

    public void ChangeTaskTypeDo(TaskTypes taskType)
    {
        TaskType = taskType;

    }
    public void ChangeQuestDo(short questNum)
    {
        QuestNum = questNum;
    }

    //ChangeNone
    public TaskDialogTaskForEnable ChangeNone()
    {
        // Copies every current field, QuestNum included, into a new snapshot without changing
        // anything.
        return new TaskDialogTaskForEnable(WorldNum, TaskIndex, IsActive, IsHightLight, TaskType, QuestNum);
    }


    //Change Quest
    public TaskDialogTaskForEnable ChangeQuest(short questNum)
    {
        // Only the snapshot carries questNum; the model's own QuestNum keeps its value until
        // ChangeQuestDo is called.
        return new TaskDialogTaskForEnable(WorldNum, TaskIndex, IsActive, IsHightLight, TaskType, questNum);
    }

    //Change Enable
    public TaskDialogTaskForEnable ChangeEnable(bool enabled)
    {
        return new TaskDialogTaskForEnable(WorldNum, TaskIndex, enabled, IsHightLight, TaskType, QuestNum);
    }

    //Change HightLight
    public TaskDialogTaskForEnable ChangeHightLight(bool hightLight)
    {
        return new TaskDialogTaskForEnable(WorldNum, TaskIndex, IsActive, hightLight, TaskType, QuestNum);
    }

    //Change Enable And HightLight
    public TaskDialogTaskForEnable ChangeEnableAndHightLight(bool enabled, bool hightLight)
    {
        return new TaskDialogTaskForEnable(WorldNum, TaskIndex, enabled, hightLight, TaskType, QuestNum);
    }

    //Change TaskType
    public TaskDialogTaskForEnable ChangeTaskType(TaskTypes taskType)
    {
        return new TaskDialogTaskForEnable(WorldNum, TaskIndex, IsActive, IsHightLight, taskType, QuestNum);
    }

    //Change Enable  And HightLight And Task Type
    public TaskDialogTaskForEnable ChangeEnableAndHightLightAndType(bool enabled, bool hightLight, TaskTypes taskType)
    {
        return new TaskDialogTaskForEnable(WorldNum, TaskIndex, enabled, hightLight, taskType, QuestNum);
    }
}

/// <summary>
/// NotSaveProccess starts true and is cleared only by SaveGame; nothing here sets it back.
/// </summary>
public class TaskDialogData
{
    public bool IsSuccess;

    public bool DoDark;
    public bool NotSaveProccess;

    public int Bribe;
    public int ChangeEpisodeNum;
    public int StoryNum;
    public bool BubbleLookToRight;

    /// <summary>
    /// Per-instance counter shared by both AddDialogMsg overloads; it only grows, so message steps
    /// run 0, 1, 2 in call order.
    /// </summary>
    int _dialogIndex = 0;

    public List<TaskDialogMessage> DialogMsgs = new List<TaskDialogMessage>();
    public List<TaskDialogTaskForEnable> TasksForEnable = new List<TaskDialogTaskForEnable>();
    public List<TaskDialogInventoryChange> InventoryChanges = new List<TaskDialogInventoryChange>();
    public TaskBigQuestChanges BigQuestChange1 = new TaskBigQuestChanges();
    public TaskBigQuestChanges BigQuestChange2 = new TaskBigQuestChanges();

    public TaskDialogHeroCurrentChange CurrentHero = new TaskDialogHeroCurrentChange();
    public TaskDialogHeroChanges Hero1Changes = new TaskDialogHeroChanges();
    public TaskDialogHeroChanges Hero2Changes = new TaskDialogHeroChanges();

    public Vector3 BubblePerces = Vector3.zero;

    public TaskDialogData()
    {
        this.DoDark = false;
        this.NotSaveProccess = true;

        this.IsSuccess = false;
        this.Bribe = 0;
        this.ChangeEpisodeNum = 0;
        this.StoryNum = 0;

        // The field initializers have already created these objects, so the constructor can set
        // their flags directly.
        this.CurrentHero.HasChanges = false;
        this.Hero1Changes.HasChangePosition = false;
        this.Hero2Changes.HasChangePosition = false;

        BubblePerces = Vector3.zero;

        BubbleLookToRight = false;
    }

    public void SaveGame()
    {
        this.NotSaveProccess = false;
    }


    public void AddDialogMsg(int percIndexForTalk, string message)
    {
        // The post-increment gives the first message DialogStep 0. BubbleHeroes stays Vector3.zero
        // and BubbleLookToRight stays false from TaskDialogMessage's defaults.
        DialogMsgs.Add(new TaskDialogMessage() { DialogStep = _dialogIndex++, PercIndexForTalk = percIndexForTalk, Message = message });
    }


    public void AddDialogMsg(int percIndexForTalk, string message, Vector3 bubbleHerosPos, bool bubbleRight)
    {
        // Uses the same numbering as the short overload; the bubble position and direction are
        // stored on the message itself, not on the TaskDialogData fields of the same names.
        DialogMsgs.Add(new TaskDialogMessage() { DialogStep = _dialogIndex++, PercIndexForTalk = percIndexForTalk, Message = message, BubbleHeroes = bubbleHerosPos, BubbleLookToRight = bubbleRight });
    }
}


/// <summary>
/// As a struct, each Change method returns a modified copy and leaves the value it was called on
/// unchanged, so callers have to keep the returned value.
/// </summary>
public struct TaskDialogTaskForEnable
{
    public int World;
    public int TaskIndex;
    public bool Enable;
    public bool HighLight;

    public TaskTypes TaskType;

    public short QuestNum;

    /// <summary>
    /// World and HighLight here carry the values of TaskModel's WorldNum and IsHightLight.
    /// </summary>
    public TaskDialogTaskForEnable(int world, int taskIndex, bool enable, bool highLight, TaskTypes taskType, short questNum)
    {
        World = world;
        TaskIndex = taskIndex;
        Enable = enable;
        HighLight = highLight;
        TaskType = taskType;

        QuestNum = questNum;
    }

    //Change Quest
    public TaskDialogTaskForEnable ChangeQuest(short questNum)
    {
        return new TaskDialogTaskForEnable(World, TaskIndex, Enable, HighLight, TaskType, questNum);
    }

    //Change Enable
    public TaskDialogTaskForEnable ChangeEnable(bool enabled)
    {
        return new TaskDialogTaskForEnable(World, TaskIndex, enabled, HighLight, TaskType, QuestNum);
    }

    //Change HightLight
    public TaskDialogTaskForEnable ChangeHightLight(bool hightLight)
    {
        return new TaskDialogTaskForEnable(World, TaskIndex, Enable, hightLight, TaskType, QuestNum);
    }

    //Change TaskType
    public TaskDialogTaskForEnable ChangeTaskType(TaskTypes taskType)
    {
        return new TaskDialogTaskForEnable(World, TaskIndex, Enable, HighLight, taskType, QuestNum);
    }
}

public class TaskDialogMessage
{
    public int DialogStep;
    public int PercIndexForTalk;
    public string Message;
    public Vector3 BubbleHeroes = Vector3.zero;
    public bool BubbleLookToRight;
}

public class TaskDialogPercData
{
    public int PercIndex;
    public string PercName;
    public Sprite Pic;
}
