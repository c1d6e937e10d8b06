using UnityEngine;

/// <summary>
/// A rolling stone, sent by RollstoneStarterLogic and stopped by another.
/// </summary>
public class RollstoneLogic : EnemyRunLogic
{
    public void SetDirection(HeroMoveDirection direction)
    {
        SetMightMoveDir(direction == HeroMoveDirection.Up, direction == HeroMoveDirection.Right, direction == HeroMoveDirection.Down, direction == HeroMoveDirection.Left);
        _moveDirection = direction;
    }

    public void Stopped()
    {
        _moveDirection = HeroMoveDirection.Idle;
        Destroy(gameObject);
    }
}
