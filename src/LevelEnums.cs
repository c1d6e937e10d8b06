/// <summary>
/// The four ways a hero or an enemy runs, and Idle for none.
/// </summary>
public enum HeroMoveDirection
{
    Idle,
    Up,
    Right,
    Down,
    Left
}

public enum LevelCheckpointDirection
{
    Up,
    Right,
    Down,
    Left
}

public enum PrizeTimes
{
    Second5,
    Second15,
    Second30
}

public enum HeroLookDirectionOnDialog
{
    None,
    Up,
    UpRight,
    Right,
    RightDown,
    Down,
    DownLeft,
    Left,
    LeftUp
}

/// <summary>
/// Build indexes of the game's screens.
/// </summary>
public enum GameLifeScreenIndexes
{
    Menu = 0,
    Story = 1,
    Level = 2,
    StoryEnd = 3
}

public interface IEntityRunning
{
}

public static class DebugLogic
{
    public static string DebugString = string.Empty;
}
