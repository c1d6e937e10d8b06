using UnityEngine;

/// <summary>
/// The level's exit.
/// </summary>
public class ExitLogic : MonoBehaviour
{
}
