/*
 * Fills a control-settings panel with Russian or English text, chosen from RenlatiaLife.Language.
 * It keeps two toggle buttons working as an exclusive choice between the Dynamic and Stopper
 * control types. Init sets the texts, refreshes the buttons' languages and checks whichever button
 * matches the current RenlatiaLife.ControlType. Each switch method turns its own button on and the
 * other off, then stores the choice through RenlatiaLife.SetControls.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Панель Управления Деда Мороза.
/// </summary>
public class MorozControlUI : MonoBehaviour
{
    #region Public fields
    public Text TitleBackTxt;
    public Text TitleTxt;
    public Text Desc1Txt;
    public ToggleImageButtonUI Check1Btn;
    public Text Desc2Txt;
    public ToggleImageButtonUI Check2Btn;
    #endregion

    /// <summary>
    /// Инициализация.
    /// </summary>
    public void Init()
    {
        var title = "Управление";
        // Any language other than English gets the Russian text.
        if (RenlatiaLife.Language == IxradexFramework.GameLanguages.English)
        {
            title = "Controls";
        }

        TitleBackTxt.text = title;
        TitleTxt.text = title;

        var desc1 = "Динамичное управление.\nДед Мороз бежит не останавлияваясь.\nЗаранее укажите свайпом направление бега, и при первой возможности он туда свернет.";
        if (RenlatiaLife.Language == IxradexFramework.GameLanguages.English)
        {
            desc1 = "Dynamic control.\nSanta runs without stopping.\nFirst of all, specify the direction of the run with the swipe, and at the first opportunity he will turn.";
        }
        Desc1Txt.text = desc1;

        var desc2 = "Ручное управление.\nДед Мороз останавливается на каждом перекрестке. Укажите свайпом направление бега, и он туда побежит.";
        if (RenlatiaLife.Language == IxradexFramework.GameLanguages.English)
        {
            desc2 = "Manual control.\nSanta stops at each intersection. Specify the direction of the run, and he will run there.";
        }
        Desc2Txt.text = desc2;

        Check1Btn.UpdateLanguage();
        Check2Btn.UpdateLanguage();
        // If ControlType is neither Dynamic nor Stopper, both buttons start unchecked.
        Check1Btn.SetValue(RenlatiaLife.ControlType == RenlatiaLife.ControlTypes.Dynamic);
        Check2Btn.SetValue(RenlatiaLife.ControlType == RenlatiaLife.ControlTypes.Stopper);
    }

    /// <summary>
    /// Переключить на 1 метод.
    /// </summary>
    public void SetCheck1On()
    {
        // A press on the option that is already checked changes nothing, and SetControls is not
        // called again.
        if (Check1Btn.IsOn()) return;
        Check1Btn.SetValue(true);
        Check2Btn.SetValue(false);
        RenlatiaLife.SetControls(RenlatiaLife.ControlTypes.Dynamic);
    }

    /// <summary>
    /// Переключить на 2 метод.
    /// </summary>
    public void SetCheck2On()
    {
        // This is the same exclusive switch as SetCheck1On, but it selects Stopper.
        if (Check2Btn.IsOn()) return;
        Check2Btn.SetValue(true);
        Check1Btn.SetValue(false);
        RenlatiaLife.SetControls(RenlatiaLife.ControlTypes.Stopper);
    }
}
