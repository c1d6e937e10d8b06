/*
 * Runs an action panel that passes time updates to the timer and touch-move directions to the
 * arrows, and can hide or show the timer. A time prize shows the label for 5, 15 or 30 seconds and
 * restarts a countdown window that Update advances each frame. After 1.1 seconds all three labels
 * are hidden at once.
 */
using UnityEngine;

public class PanelActionUI : MonoBehaviour {
    public ActionTimeUI Timer;
    public ActionArrowUI Arrows;

    public ImageButtonUI PrizeTime5Txt;
    public ImageButtonUI PrizeTime15Txt;
    public ImageButtonUI PrizeTime30Txt;

    private LevelContoller _controller;
    private bool _timeOnGoing;
    
    private float _timePrizeShow;
    private bool _timePrizeShowed;
    private float _totalTimePrizeShow = 1.1f; 

    private int _totalActiveQuests;
    
    public void Init(LevelContoller controller) {
        _controller = controller;
        Timer.Init(controller);

        InitBigQuests();
    }

    public void UpdateTime(float time) {
        Timer.UpdateTime(time);
    }

    public void SetGoingTime(bool enable) {
        _timeOnGoing = enable;
        Timer.gameObject.SetActive(_timeOnGoing);
    }

    public void TouchMove(IxradexFramework.Helpers.MoveDirection dir, bool taskPanelShowed) {
        Arrows.TouchMove(dir);
    }
    
    /// <summary>
    /// A prize during an open window restarts the 1.1 second window, and the earlier label also
    /// stays visible until that window ends.
    /// </summary>
    public void OnAddTime(PrizeTimes addTime) {
        Timer.OnAddTime();
        _timePrizeShow = 0;
        _timePrizeShowed = true;

        if (addTime == PrizeTimes.Second5) {
            PrizeTime5Txt.gameObject.SetActive(true);
        }
        else if (addTime == PrizeTimes.Second15) {
            PrizeTime15Txt.gameObject.SetActive(true);
        }
        else if (addTime == PrizeTimes.Second30) {
            PrizeTime30Txt.gameObject.SetActive(true);
        }
    }

    private void InitBigQuests() {
    }

    public bool TryCloseAnyPanel() {
        return false;
    }

    // Update is called once per frame
    private void Update () {
        if (_timePrizeShowed) {
            _timePrizeShow += Time.deltaTime;
            // Example: at about 0.016 seconds per frame, the labels disappear after roughly 69
            // frames.
            if (_timePrizeShow >= _totalTimePrizeShow) {
                _timePrizeShowed = false;
                _timePrizeShow = 0;
                
                PrizeTime5Txt.gameObject.SetActive(false);
                PrizeTime15Txt.gameObject.SetActive(false);
                PrizeTime30Txt.gameObject.SetActive(false);
            }
        }
    }
}
