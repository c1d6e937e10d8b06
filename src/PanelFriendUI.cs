using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's friend panel: the portrait of the friend chosen, numbered from 1.
/// </summary>
public class PanelFriendUI : MonoBehaviour
{
    public SubstrateUI Substrate;
    public Image Portrait;
    public Sprite[] FriendPics;

    public bool IsShowed { get; set; }

    public void InitFriend(int friendNum)
    {
        Portrait.sprite = FriendPics[friendNum - 1];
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
