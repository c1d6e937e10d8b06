using UnityEngine;

/// <summary>
/// The level's darkening layer.
/// </summary>
public class DarkerUI : MonoBehaviour
{
}
