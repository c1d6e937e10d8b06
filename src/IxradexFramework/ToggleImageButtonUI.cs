using UnityEngine;

/// <summary>
/// A labelled switch whose check mark shows its value.
/// </summary>
public class ToggleImageButtonUI : ImageButtonUI
{
    public GameObject CheckMark;

    private bool _isOn;

    public void SetValue(bool value)
    {
        _isOn = value;
        CheckMark.SetActive(value);
    }

    public bool IsOn()
    {
        return _isOn;
    }
}
