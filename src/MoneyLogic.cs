/*
 * A pickup that, on its first trigger contact with a HeroMan, reports to the tagged level
 * controller, plays a float animation and destroys itself one second later.
 */
using UnityEngine;

public class MoneyLogic : MonoBehaviour
{
    public Animator Anim;
    private LevelContoller _controller;
    private bool _isCollected;
    void Start()
    {
        if(_controller == null)
        {
            GameObject contrGo = GameObject.FindGameObjectWithTag("LevelController");
            _controller = contrGo.GetComponent<LevelContoller>();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(_isCollected)
        {
            return;
        }
        HeroMan hero = other.gameObject.GetComponent<HeroMan>();
        if(hero == null)
        {
            return;
        }
        // Set before reporting so further contacts during the one-second destroy delay return
        // early instead of counting the money again.
        _isCollected = true;
        _controller.OnMoneyCollected();
        float delay = 1f;
        Anim.SetTrigger("Float");
        Destroy(this.gameObject, delay);
    }
}
