/*
 * Controls a task marker in the level. Its Active flag and highlight setting decide whether the
 * animator and the two arrow objects are on; a highlight turns on only while the marker is active,
 * but turning it off always works. Trigger callbacks check each collider for a HeroMan. An active
 * marker reacts while the game is updating and the hero is standing, or at any time if
 * CanReactionInHeroMove is set. After reacting, it ignores further stay events until the hero
 * leaves the trigger.
 */
using UnityEngine;

/// <summary>
/// Скрипт след задачи
/// Просто след (аниматор)
/// </summary>
public class TaskDotLogic : MonoBehaviour {
    public int TaskIndexNum;
    public bool CanReactionInHeroMove;
    public HeroLookDirectionOnDialog LookDirection = HeroLookDirectionOnDialog.None;

    private LevelContoller _controller;
    private bool _isHightLighted;
	public Animator Anim;
	public GameObject ArrowModel; // где нужно быть
	public GameObject ArrowShadow; // от куда переместится

    private bool _onUpdateAccess = true;

	public bool Active { get; private set; }
    
    public void Init(LevelContoller controller, bool isActive, bool isHightLight) {
        _controller = controller;
		Active = isActive;
        _isHightLighted = isHightLight;
        
		// Only a true highlight flag is applied here; a false one leaves the animator and arrows
		// in whatever state they had.
		if (_isHightLighted) {
            SetHightLight(_isHightLighted);
		}
    }
    
    public void TaskSetEnable(bool enable) {
        Active = enable;
    }

    private void HeroStopOnThisTask() {
    }

    public void SetHightLight (bool enable) {
        _isHightLighted = enable;
        HightLight(enable);
    }

    public void ShowHightLight() {
        if (!_isHightLighted) {
            return;
        }
        HightLight(true);
    }

    public void HideHightLight() {
        HightLight(false);
    }

    private void HightLight(bool enable) {
        // Example: asking an inactive marker to highlight changes nothing, so the objects keep
        // their previous state.
        if (Active && enable) {
			Anim.enabled = enable;
			ArrowModel.SetActive(enable);
			ArrowShadow.SetActive(enable);
        }
		else if(!enable) {
            // если нужно убрать
			Anim.enabled = enable;
			ArrowModel.SetActive(enable);
			ArrowShadow.SetActive(enable);
        }
    }
    
    private void OnTriggerEnter(Collider other) {
        OnTouchDo(other);
    }

    private void OnTriggerStay(Collider other) {
        // Enter always runs the check, but stay is blocked once a reaction has happened, so a hero
        // who stays inside gets one reaction per visit.
        if (!_onUpdateAccess) {
            return;
        }
        OnTouchDo(other);
    }

    private void OnTriggerExit(Collider other) {
        HeroMan hero = other.gameObject.GetComponent<HeroMan>();
        if (hero != null) {
            // вышел герой, сбрасываем разрешения на диалоги
            _onUpdateAccess = true;
            return;
        }
    }

    private void OnTouchDo(Collider collider) {
        if (!Active) {
            return;
        }
        if (_controller.IsGameNotUpdating()) {
            return;
        }
        HeroMan hero = collider.gameObject.GetComponent<HeroMan>();
        if (hero == null) {
            // зашло не то
            return;
        }
        if (!hero.InStanding && !CanReactionInHeroMove) {
            // будем ждать Героя, когда ему будет можно взаимодействовать  
            return;
        }

        _onUpdateAccess = false;
        HeroStopOnThisTask();
    }
    
}
