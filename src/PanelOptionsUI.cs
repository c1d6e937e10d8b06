using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Options panel of the menu, with the sound switch.
/// </summary>
public class PanelOptionsUI : PanelUI
{
    public Text TitleBackText;
    public Text TitleText;
    public ToggleImageButtonUI SoundBtn;
    public ImageButtonUI CloseBtn;

    public void Init()
    {
        SoundBtn.SetValue(RenlatiaLife.SoundEnabled);
    }

    public void OnUpdateLanguage()
    {
        string s = RenlatiaLife.GetString("Options", "Настройки");
        TitleBackText.text = s;
        TitleText.text = s;
        SoundBtn.UpdateLanguage();
        CloseBtn.UpdateLanguage();
    }

    /// <summary>
    /// The sound switch: the sound goes off when it is on, and on when it is off.
    /// </summary>
    public void SwitchSound()
    {
        RenlatiaLife.SetSound(!RenlatiaLife.SoundEnabled);
        SoundBtn.SetValue(RenlatiaLife.SoundEnabled);
    }
}
