using UnityEngine;

/// <summary>
/// A panel over its dim backing; Show and Hide keep IsShowed and the object's active state.
/// </summary>
public class PanelUI : MonoBehaviour
{
    public SubstrateUI Substrate;

    public bool IsShowed { get; set; }

    public void Show()
    {
        if (IsShowed)
        {
            return;
        }
        IsShowed = true;

        Substrate.Show();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        if (!IsShowed)
        {
            return;
        }
        IsShowed = false;

        Substrate.Hide();
        gameObject.SetActive(false);
    }
}
