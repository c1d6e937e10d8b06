using UnityEngine;

/// <summary>
/// Метод на успешном прохождении прячущий блок.
/// </summary>
public class SignBlockLogic : MonoBehaviour
{
    public void SignBlockHide()
    {
        // Hides the block; meant to be called when a stage is passed.
        gameObject.SetActive(false);
    }
}
