using UnityEngine;

/// <summary>
/// The map's level points. This game has one level, which the map's Play button opens, so there is
/// no point to set up.
/// </summary>
public class LevelPointsPanelUI : MonoBehaviour
{
    public void Init()
    {
    }
}
