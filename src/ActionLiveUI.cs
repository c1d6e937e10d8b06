using UnityEngine;

/// <summary>
/// The map's lives counter.
/// </summary>
public class ActionLiveUI : MonoBehaviour
{
}
