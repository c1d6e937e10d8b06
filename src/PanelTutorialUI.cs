using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's tutorial panel: a page of pictures, shown at the step asked.
/// </summary>
public class PanelTutorialUI : MonoBehaviour
{
    public SubstrateUI Substrate;
    public Image Page;
    public Sprite[] Pages;

    public bool IsShowed { get; set; }

    public void Show(int step)
    {
        if (IsShowed)
        {
            return;
        }
        IsShowed = true;

        Page.sprite = Pages[step];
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
