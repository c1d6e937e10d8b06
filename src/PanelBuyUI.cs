using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gifts shop panel of the menu.
/// </summary>
public class PanelBuyUI : MonoBehaviour
{
    public SubstrateUI Substrate;
    public Text TitleBackText;
    public Text TitleText;
    public ImageButtonUI CloseBtn;

    public bool IsShowed { get; set; }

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
