/*
 * Turns this panel's game object on and off; IsShowed makes repeated Show or Hide calls do
 * nothing, and Init only stores the level controller.
 */
using UnityEngine;

public class ActionHeroChangeUI : MonoBehaviour {

    private LevelContoller _controller;

    public bool IsShowed { get; set; }

    public void Init(LevelContoller controller) {
        _controller = controller;
    }

    public void Show() {
        if (IsShowed) {
            return;
        }
        IsShowed = true;
        gameObject.SetActive(true);
    }

    public void Hide() {
        if (!IsShowed) {
            return;
        }
        IsShowed = false;
        gameObject.SetActive(false);
    }
}
