using UnityEngine;

/// <summary>
/// An enemy that runs the level's roads as the hero does: each stop point it passes sets the ways
/// it may take. One that touches the hero ends the level, caught.
/// </summary>
public class EnemyRunLogic : MonoBehaviour
{
    public float Speed = 8.0f;

    protected HeroMoveDirection _moveDirection = HeroMoveDirection.Idle;
    protected LevelContoller _controller;

    private bool _canMoveUp;
    private bool _canMoveRight;
    private bool _canMoveDown;
    private bool _canMoveLeft;

    private void Start()
    {
        if (_controller == null)
        {
            GameObject controllerObject = GameObject.FindGameObjectWithTag("LevelController");
            _controller = controllerObject.GetComponent<LevelContoller>();
        }
    }

    public void SetMightMoveDir(bool up, bool right, bool down, bool left)
    {
        _canMoveUp = up;
        _canMoveRight = right;
        _canMoveDown = down;
        _canMoveLeft = left;
    }

    /// <summary>
    /// At a stop point it runs on while its way is open, and halts on the point when it is closed.
    /// </summary>
    public void CheckpointRun(Vector3 pos)
    {
        if (CanMove(_moveDirection))
        {
            return;
        }
        _moveDirection = HeroMoveDirection.Idle;
        transform.localPosition = new Vector3(pos.x, transform.localPosition.y, pos.z);
    }

    private bool CanMove(HeroMoveDirection dir)
    {
        return (dir == HeroMoveDirection.Up && _canMoveUp) || (dir == HeroMoveDirection.Right && _canMoveRight) ||
            (dir == HeroMoveDirection.Down && _canMoveDown) || (dir == HeroMoveDirection.Left && _canMoveLeft);
    }

    /// <summary>
    /// Screen directions map onto world axes as the hero's do: up is -x, right is +z.
    /// </summary>
    private void FixedUpdate()
    {
        if (_controller.IsGameNotUpdating())
        {
            return;
        }
        Vector3 pos = transform.localPosition;
        float step = Speed * Time.deltaTime;
        switch (_moveDirection)
        {
            case HeroMoveDirection.Up: pos.x -= step; break;
            case HeroMoveDirection.Right: pos.z += step; break;
            case HeroMoveDirection.Down: pos.x += step; break;
            case HeroMoveDirection.Left: pos.z -= step; break;
        }
        transform.localPosition = pos;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<HeroMan>() == null)
        {
            return;
        }
        _controller.OnHeroDie(2);
    }
}
