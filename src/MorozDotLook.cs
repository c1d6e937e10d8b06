using UnityEngine;

/// <summary>
/// Точка наблюдения Деда Мороза.
/// </summary>
public class MorozDotLook : MonoBehaviour
{
    /// <summary>
    /// Only holds a reference to a point; no logic is attached here.
    /// </summary>
    public MorozDotLogic FirstDotRef;
}
