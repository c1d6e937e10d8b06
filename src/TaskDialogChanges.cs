/*
 * Data that tasks carry: the kind of task, the position and allowed moves a task sets for each of
 * two heroes, a level's title and description, and a quest's weight in an order. Only the
 * constructor of TaskBigQuestOrder holds logic.
 */
using UnityEngine;

/// <summary>
/// Saved as Int16 in TaskData.
/// </summary>
public enum TaskTypes
{
    /// <summary>
    /// Saved by number, so Dialog is 0, Action 1 and Helper 2; inserting or reordering members
    /// changes what saved values read back as.
    /// </summary>
    Dialog,
    Action,
    Helper
}

public class TaskDialogHeroChanges
{
    public bool HasChangePosition;
    public bool NotPlaceHeroAtTime;
    public Vector2 Position;
    public bool CanMoveUp;
    public bool CanMoveRight;
    public bool CanMoveDown;
    public bool CanMoveLeft;
}

public class TaskHeroDatasChanges
{
    /// <summary>
    /// Both are made with the object, so neither starts null.
    /// </summary>
    public TaskDialogHeroChanges Hero1Changes = new TaskDialogHeroChanges();
    public TaskDialogHeroChanges Hero2Changes = new TaskDialogHeroChanges();
}

public class TaskDialogHeroCurrentChange
{
    public bool HasChanges;
}

public class TaskDialogInventoryChange
{
}

public class TaskBigQuestChanges
{
}

public class TaskLevelTitles
{
    public string Title;
    public string Desc;
}

public class TaskBigQuestOrder
{
    public int Weight;
    public short QuestNum;

    public TaskBigQuestOrder(int weight, short questNum)
    {
        Weight = weight;
        QuestNum = questNum;
    }
}
