using UnityEngine;

/// <summary>
/// A point of the level's roads that a door watches: DirOpen is the way it opens.
/// </summary>
public class LevelCheckpoint : MonoBehaviour
{
    public LevelCheckpointDirection DirOpen;
}
