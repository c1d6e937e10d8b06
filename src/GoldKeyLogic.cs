/*
 * Key pickup that marks itself collected on the first contact with a HeroMan body and starts its
 * Float animation.
 */
using UnityEngine;

public class GoldKeyLogic : MonoBehaviour {
    
    public Animator Anim;
    private bool _isCollected;

    // Central controller link
    private LevelContoller _controller;

    void Start () {
        // Attach link to LevelController
        if (_controller == null) {
            GameObject controllerObject = GameObject.FindGameObjectWithTag ("LevelController");
            _controller = controllerObject.GetComponent<LevelContoller> ();
        }
    }
    
    // Check if a body entered trigger
    void OnTriggerEnter (Collider other) {
        if (_isCollected) {
            return; // already collected
        }
        // Only colliders whose object has a HeroMan component collect the key; any other body
        // leaves it available.
        HeroMan man = other.gameObject.GetComponent<HeroMan> ();
        if (man == null) {
            return;
        }
        // Once set, any later trigger entry returns early.
        _isCollected = true;
        Anim.SetTrigger ("Float");

    }
}
