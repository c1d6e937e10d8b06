using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's panel that asks to rate the game.
/// </summary>
public class PanelRateUI : MonoBehaviour
{
    public SubstrateUI Substrate;
    public Text TitleBackTxt;
    public Text TitleTxt;

    public bool IsShowed { get; set; }

    public void Init()
    {
        string s = RenlatiaLife.GetString("Rate the game", "Оцените игру");
        TitleBackTxt.text = s;
        TitleTxt.text = s;
    }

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
