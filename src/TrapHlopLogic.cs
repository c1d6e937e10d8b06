/*
 * Runs a timed trap that fires its animation every TimeToHlop seconds after a start delay and
 * stays deadly for 0.7 seconds after each fire. A hero entering the trigger during that window
 * makes the level controller kill the hero. While the game is paused, Update freezes the animator
 * and all timers.
 */
using UnityEngine;

/// <summary>
/// Скрипт ловушки, которая хлопает
/// все просто - таймер и хлоп.
/// </summary>
public class TrapHlopLogic : MonoBehaviour {
    public float TimeStartOffset = 1.0f;
    public float TimeToHlop = 3.0f;

    public Animator Anim;
    
    private LevelContoller _controller;

    private float _timer;
    private const float _timeToReset = 0.7f;
    private float _resetTimer;
    private bool _hlopped;
    
    private bool _isOnStarting = true;
    
    private void Start () {
        // The controller is found by the LevelController tag, so the scene needs an object with
        // that tag and a LevelContoller component.
        if (_controller == null) {
            GameObject lvlController = GameObject.FindGameObjectWithTag("LevelController");
            _controller = lvlController.GetComponent<LevelContoller>();
        }
    }

    private void OnTriggerEnter (Collider other) {
        if (!_hlopped) {
            return;
        }
        HeroMan hero = other.gameObject.GetComponent<HeroMan>();
        if (hero == null) {
            return;
        }
        _controller.OnHeroDie(3);
    }
    
    private void Update () {
        if (_controller.IsGameOnPause()) {
            Anim.enabled = false;
            return;
        }
        Anim.enabled = true;

        if (_isOnStarting) {
            TimeStartOffset -= Time.deltaTime;
            if (TimeStartOffset <= 0f) {
                _isOnStarting = false;
            }
            return;
        }
            
        if (_hlopped) {
            _resetTimer += Time.deltaTime;
            if (_resetTimer >= _timeToReset) {
                _resetTimer = 0f;
                _hlopped = false;
            }
        }
        else {
            // With the default values, the first fire comes about 1 + 3 = 4 seconds after start.
            // After that it fires every 3.7 seconds, because _timer does not advance during the
            // 0.7 second reset window.
            _timer += Time.deltaTime;
            if (_timer >= TimeToHlop) {
                _timer = 0f;
                _hlopped = true;
                Anim.SetTrigger("Fire");
                _controller.SoundTrapHlop();
            }
        }
    }
}
