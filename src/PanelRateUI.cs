using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's panel that asks to rate the game.
/// </summary>
public class PanelRateUI : PanelUI
{
    public Text TitleBackTxt;
    public Text TitleTxt;

    public void Init()
    {
        string s = RenlatiaLife.GetString("Rate the game", "Оцените игру");
        TitleBackTxt.text = s;
        TitleTxt.text = s;
    }
}
