using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's friend panel: the portrait of the friend chosen, numbered from 1.
/// </summary>
public class PanelFriendUI : PanelUI
{
    public Image Portrait;
    public Sprite[] FriendPics;

    public void InitFriend(int friendNum)
    {
        Portrait.sprite = FriendPics[friendNum - 1];
    }
}
