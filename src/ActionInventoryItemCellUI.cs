using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the inventory panel: an item's picture and title, or nothing.
/// </summary>
public class ActionInventoryItemCellUI : MonoBehaviour
{
    public Image Pic;
    public Text TitleTxt;

    public void SetImage(Sprite picSprite, string title)
    {
        Pic.sprite = picSprite;
        Pic.gameObject.SetActive(true);
        TitleTxt.text = title;
    }

    public void ClearImage()
    {
        Pic.sprite = null;
        Pic.gameObject.SetActive(false);
        TitleTxt.text = string.Empty;
    }
}
