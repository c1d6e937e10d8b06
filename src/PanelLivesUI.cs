using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's lives panel.
/// </summary>
public class PanelLivesUI : MonoBehaviour
{
    public SubstrateUI Substrate;
    public Text TitleBackTxt;
    public Text TitleTxt;
    public ImageButtonUI CloseBtn;

    public bool IsShowed { get; set; }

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
