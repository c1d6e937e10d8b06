using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's tutorial panel: a page of pictures, shown at the step asked.
/// </summary>
public class PanelTutorialUI : PanelUI
{
    public Image Page;
    public Sprite[] Pages;

    public void Show(int step)
    {
        Page.sprite = Pages[step];
        Show();
    }
}
