/*
 * A bonus pickup. On the first hero contact it reports its AddTime value to the level controller,
 * which it finds by the LevelController tag, and plays its Float animation.
 */
using UnityEngine;

/// <summary>
/// Логика времени на бонусном эелементе.
/// </summary>
public class PrizeTimeLogic : MonoBehaviour
{
    public Animator Anim;

    private LevelContoller _controller;
    private bool _isCollected;
    public PrizeTimes AddTime = PrizeTimes.Second5;

    #region Main

    private void Start()
    {
        if (_controller == null)
        {
            var controllerObj = GameObject.FindGameObjectWithTag("LevelController");
            _controller = controllerObj.GetComponent<LevelContoller>();
        }
    }

    #endregion

    private void OnTriggerEnter(Collider other)
    {
        // Собрать сработка

        if (_isCollected == true) return;
        var hero = other.gameObject.GetComponent<HeroMan>();
        if (hero == null) return;
        // The flag is set before reporting, so later trigger entries are ignored. The object
        // itself stays active.
        _isCollected = true;

        _controller.OnPrizeTimeCollected(AddTime, true);

        Anim.SetTrigger("Float");
    }
}
