using UnityEngine;

/// <summary>
/// Тригер туториала.
/// В зависимости от декларируемого тут номера $TutorialNum - 
/// определяет при входе героя в копоузи - текст, который нужно показать
/// </summary>
public class TutorialPointLogic : MonoBehaviour {
    public int TutorialNum;
    
    private LevelContoller _controller;
    private bool _activated;

    /// <summary>
    /// Looks up the controller by tag at start; a scene without a "LevelController" object throws
    /// here.
    /// </summary>
    private void Start () {
        if (_controller == null) {
            GameObject lvlController = GameObject.FindGameObjectWithTag("LevelController");
            _controller = lvlController.GetComponent<LevelContoller>();
        }
    }
    
    private void OnTriggerEnter (Collider other) {
        // Fires once per object lifetime; re-entering never shows the tutorial again.
        if (_activated) {
            return;
        }
        HeroMan hero = other.gameObject.GetComponent<HeroMan>();
        if (hero != null) {
            _activated = true;
            OnTutorial();
        }
    }

    private void OnTutorial() {
        _controller.ShowTutorialPanel(TutorialNum);
    }

}
