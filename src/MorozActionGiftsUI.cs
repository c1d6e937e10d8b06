/*
 * Shows how many Moroz gifts remain by writing the total minus the collected count into two text
 * fields; Init stores the total and shows it in full.
 */
using UnityEngine;
using UnityEngine.UI;

public class MorozActionGiftsUI : MonoBehaviour {

    public Text TimeTxt;
    public Text TimeBackTxt;

    private int _totalCount;

    public void Init(LevelContoller controller, int totalCount)
    {
        _totalCount = totalCount;
        UpdateCount(0);
    }

    public void UpdateCount(int count)
    {
        string msg = (_totalCount - count).ToString();
        TimeTxt.text = msg;
        TimeBackTxt.text = msg;

    }
}
