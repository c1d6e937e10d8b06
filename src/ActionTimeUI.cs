/*
 * Shows the level's remaining time on two text layers, the front and the back one, and fires the
 * AddTime animation trigger when time is added.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's timer: the whole seconds left.
/// </summary>
public class ActionTimeUI : MonoBehaviour
{
    public Text TimeTxt;
    public Text TimeBackTxt;
    public Animator Anim;

    private LevelContoller _controller;

    public void Init(LevelContoller controller)
    {
        _controller = controller;
    }

    public void UpdateTime(float time)
    {
        // Rounds up, so 2.1 seconds left shows 3, 0.5 shows 1 and only 0 shows 0.
        string s = ((int)Math.Ceiling(time)).ToString();
        TimeTxt.text = s;
        TimeBackTxt.text = s;
    }

    public void OnAddTime()
    {
        Anim.SetTrigger("AddTime");
    }
}
