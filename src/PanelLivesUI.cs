using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's lives panel.
/// </summary>
public class PanelLivesUI : PanelUI
{
    public Text TitleBackTxt;
    public Text TitleTxt;
    public ImageButtonUI CloseBtn;

    public void Init()
    {
        string s = RenlatiaLife.GetString("Lives", "Жизни");
        TitleBackTxt.text = s;
        TitleTxt.text = s;
    }

    /// <summary>
    /// Labels the panel in the current language before it opens.
    /// </summary>
    public void PreShowInit()
    {
        CloseBtn.UpdateLanguage();
    }
}
