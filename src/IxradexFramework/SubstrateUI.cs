/*
 * Show and Hide set IsShowed and the active state every call, even when already in it, unlike
 * PanelUI.
 */
using UnityEngine;

/// <summary>
/// A panel's dim backing.
/// </summary>
public class SubstrateUI : MonoBehaviour
{
    public bool IsShowed { get; set; }

    public void Show()
    {
        IsShowed = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        IsShowed = false;
        gameObject.SetActive(false);
    }
}
