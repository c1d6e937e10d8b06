/*
 * Plays the money animation through the Earn or Spend trigger and asks the level controller to
 * play the money sound. Init must run first so the controller is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionMoneyUI : MonoBehaviour {
    public Text TimeTxt;
    public Text TimeBackTxt;
    public Animator Anim;

    private LevelContoller _controller;
    
    public void Init(LevelContoller controller) {
       _controller = controller;
    }

    public void UpdateMoney() {
        
    }

    public void MoneyEarn() {
        Anim.SetTrigger("Earn");
        _controller.SoundMoneySpend();
    }
    
    public void MoneySpend() {
        Anim.SetTrigger("Spend");
        _controller.SoundMoneySpend();
    }
}
