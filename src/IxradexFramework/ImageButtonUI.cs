using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button: its label in the current language, from the Russian and English labels set on it.
/// </summary>
public class ImageButtonUI : MonoBehaviour
{
    public Text Label;
    public string TextRus;
    public string TextEng;

    public bool IsActive { get; private set; } = true;

    private void Start()
    {
        UpdateLanguage();
    }

    public void UpdateLanguage()
    {
        Label.text = RenlatiaLife.GetString(TextEng, TextRus);
    }

    public void ButtonActive()
    {
        IsActive = true;
        SetAlpha(1f);
    }

    public void ButtonDeactive()
    {
        IsActive = false;
        SetAlpha(0.5f);
    }

    private void SetAlpha(float alpha)
    {
        Image image = GetComponent<Image>();
        if (image != null)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
        }
    }
}
