using UnityEngine;

/// <summary>
/// Выключиться по событию.
/// </summary>
public class MorozDisablerByEvent : MonoBehaviour
{
    /// <summary>
    /// Событие для выключения.
    /// </summary>
    public void EventDisable()
    {
        // Meant to be called from an animation event, so the object turns itself off when its clip
        // ends.
        gameObject.SetActive(false);
    }
}
