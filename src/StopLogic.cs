/*
 * An intersection checkpoint that tells the hero, or a runner with EnemyRunLogic, which of four
 * directions are open when it makes contact. In Stopper control mode with at least one open
 * direction, the hero's run is stopped. Otherwise the runner continues through CheckpointRun with
 * this checkpoint's local position. ChangeDirectionAccess edits one direction and re-arms the stay
 * check, so a runner already inside receives the new set on the next stay. When the hero leaves,
 * HeroCanMoveBack is called.
 */
using IxradexFramework;
using UnityEngine;

/// <summary>
/// Останавливает перед перекрестком.
/// </summary>
public class StopLogic : LevelCheckpoint
{
    public bool CanMoveUp;
    public bool CanMoveRight;
    public bool CanMoveDown;
    public bool CanMoveLeft;

    /// <summary>
    /// Starts false, so stay contacts are processed only after ChangeDirectionAccess has run.
    /// </summary>
    private bool _onUpdateAccess;

    public void ChangeDirectionAccess(LevelCheckpointDirection direction, bool state)
    {
        if (direction == LevelCheckpointDirection.Right)
        {
            CanMoveRight = state;
        }
        else if (direction == LevelCheckpointDirection.Left)
        {
            CanMoveLeft = state;
        }
        else if (direction == LevelCheckpointDirection.Up)
        {
            CanMoveUp = state;
        }
        else if (direction == LevelCheckpointDirection.Down)
        {
            CanMoveDown = state;
        }
        _onUpdateAccess = true;
    }

    /// <summary>
    /// Может разрешить хоть одно направление?
    /// </summary>
    private bool CanMoveAnyDirections()
    {
        return CanMoveUp || CanMoveRight || CanMoveLeft || CanMoveDown;
    }

    #region Collider

    private void OnTriggerEnter(Collider other)
    {
        OnTouchDo(other);
    }

    private void OnTriggerStay(Collider other)
    {
        if (_onUpdateAccess == false) return;
        OnTouchDo(other);
    }

    private void OnTriggerExit(Collider other)
    {
        var hero = other.gameObject.GetComponent<HeroMan>();
        if (hero != null)
        {
            hero.HeroCanMoveBack();
            return;
        }
    }

    private void OnTouchDo(Collider collider)
    {
        // The flag is cleared before the type checks, so any collider inside, even one that is not
        // a runner, uses up the re-arm.
        _onUpdateAccess = false;
        var hero = collider.gameObject.GetComponent<HeroMan>();
        if (hero != null)
        {
            hero.SetMightMoveDir(CanMoveUp, CanMoveRight, CanMoveDown, CanMoveLeft);
            // For example, in Stopper mode with only CanMoveUp set, the hero stops. With all four
            // false, the hero goes through CheckpointRun even in Stopper mode.
            if (RenlatiaLife.ControlType == RenlatiaLife.ControlTypes.Stopper && CanMoveAnyDirections())
            {
                hero.StopRun();
            }
            else
            {
                hero.CheckpointRun(gameObject.transform.localPosition);
            }
            return;
        }

        var enemy = collider.gameObject.GetComponent<EnemyRunLogic>();
        if (enemy != null)
        {
            // Enemies are never stopped, whatever the control type.
            enemy.SetMightMoveDir(CanMoveUp, CanMoveRight, CanMoveDown, CanMoveLeft);
            enemy.CheckpointRun(gameObject.transform.localPosition);
            return;
        }
    }

    #endregion
}
