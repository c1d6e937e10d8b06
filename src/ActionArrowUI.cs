using IxradexFramework.Helpers;
using UnityEngine;

/// <summary>
/// The arrow of the way the hero was last sent; none for Idle.
/// </summary>
public class ActionArrowUI : MonoBehaviour
{
    public GameObject ArrowUp;
    public GameObject ArrowRight;
    public GameObject ArrowDown;
    public GameObject ArrowLeft;

    public void TouchMove(MoveDirection dir)
    {
        ArrowUp.SetActive(dir == MoveDirection.Up);
        ArrowRight.SetActive(dir == MoveDirection.Right);
        ArrowDown.SetActive(dir == MoveDirection.Down);
        ArrowLeft.SetActive(dir == MoveDirection.Left);
    }
}
