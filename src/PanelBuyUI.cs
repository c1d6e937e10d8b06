using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gifts shop panel of the menu.
/// </summary>
public class PanelBuyUI : PanelUI
{
    public Text TitleBackText;
    public Text TitleText;
    public ImageButtonUI CloseBtn;

    public void Init()
    {
    }

    public void OnUpdateLanguage()
    {
        string s = RenlatiaLife.GetString("Gifts", "Подарки");
        TitleBackText.text = s;
        TitleText.text = s;
        CloseBtn.UpdateLanguage();
    }
}
