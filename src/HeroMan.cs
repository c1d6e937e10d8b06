/*
 * Moves a hero object across the level's x/z plane in four directions and decides when it starts,
 * keeps going, reverses or stops at checkpoints. It also drives the animator, turning, footprints,
 * sounds and camera tilt through the level controller. Input goes through NextMove, checkpoints
 * through CheckpointRun and jumps through Jump, and all three funnel into DoRunByDirection, which
 * calls one RunTo method to set the velocity, target yaw and animation. These paths share the
 * requested direction, the direction actually run, four allowed-direction flags and the jump and
 * landing flags. Each FixedUpdate moves the hero, eases its yaw and emits footprints, and Init
 * must come first because nearly every path calls the controller.
 */
using UnityEngine;

public class HeroMan : MonoBehaviour, IEntityRunning
{
    /// <summary>
    /// Height the hero stands at; SetPosition and FixPosition force local y to this value.
    /// </summary>
    private const float HeroVertPos = -1.5f;

    /// <summary>
    /// Units per second along the current direction; at a 0.02 s fixed step the hero moves 0.24
    /// units per step.
    /// </summary>
    public float Speed = 12.0f;

    public Animator Anim;

    /// <summary>
    /// Direction last requested by input, a checkpoint or a jump; DoRunByDirection compares it with
    /// _lastMoveDir to choose between start, reverse, continue or stop.
    /// </summary>
    public HeroMoveDirection MoveDirection;

    /// <summary>
    /// Current velocity direction in the plane, where x maps to world x and y to world z; zero
    /// means the hero is not moving.
    /// </summary>
    private Vector2 _direction = Vector2.zero;

    /// <summary>
    /// Which directions are open at the current spot; they are set by SetMightMoveDir and checked
    /// before a run starts, except when NextMove reverses a running hero.
    /// </summary>
    private bool _canMoveUp;
    private bool _canMoveRight;
    private bool _canMoveDown;
    private bool _canMoveLeft;

    /// <summary>
    /// Heading passed with each footprint; only the RunTo methods set it, so it keeps the last
    /// heading after stopping.
    /// </summary>
    private HeroMoveDirection _lookDir = HeroMoveDirection.Right;

    private LevelContoller _controller;

    /// <summary>
    /// True while the jump timer runs; DoUpdate adds time to _jumpTime until it reaches
    /// _jumpTotalTime.
    /// </summary>
    private bool _inJump;
    private float _jumpTime;

    /// <summary>
    /// False between a jump and the next RunTo or StopRun call; while false, InJump reports true
    /// and DoRunByDirection takes its post-jump branch.
    /// </summary>
    private bool _postJumpLanded = true;
    /// <summary>
    /// Direction the hero is actually running in, or Idle after StopRun.
    /// </summary>
    private HeroMoveDirection _lastMoveDir;

    // jumping parameters
    private float _jumpTotalTime = 0.3f;
    /// <summary>
    /// When false, NextMove cannot reverse a running hero; CheckpointRun clears it and
    /// HeroCanMoveBack sets it again.
    /// </summary>
    private bool _canMoveBack = true;

    /// <summary>
    /// Time since the last footprint and which foot comes next; the timer is not reset on stopping,
    /// so the first footprint after a restart can come before a full _stepPause.
    /// </summary>
    private float _stepTimer;
    private bool _stepLeft;

    public bool InStanding = true;

    /// <summary>
    /// Unit vectors for the four headings: Up moves toward negative world x, Down toward positive
    /// x, Right toward positive z and Left toward negative z.
    /// </summary>
    private Vector2 _dirU = new Vector2(-1, 0);
    private Vector2 _dirR = new Vector2(0, 1);
    private Vector2 _dirD = new Vector2(1, 0);
    private Vector2 _dirL = new Vector2(0, -1);

    /// <summary>
    /// Yaw the hero turns toward; DoRotateDo eases the transform to it each fixed step.
    /// </summary>
    private Quaternion _toRot = Quaternion.identity;

    private Vector3 _targetRot = Vector3.zero;
    /// <summary>
    /// Fraction of the remaining turn applied per DoRotateDo call, regardless of frame time.
    /// </summary>
    private float _rotateSpeed = 0.4f;

    /// <summary>
    /// Seconds between footprints while running.
    /// </summary>
    private float _stepPause = 0.2f;

    /// <summary>
    /// Must run before any update or move, since DoUpdate and the RunTo methods call the
    /// controller; the start yaw of 90 degrees is the Down heading.
    /// </summary>
    public void Init(LevelContoller controller)
    {
        _controller = controller;
        _toRot = Quaternion.AngleAxis(90, new Vector3(0,1,0));
    }

    public bool InJump()
    {
        // True from Jump until the 0.3 s timer has run out and a later RunTo or StopRun call has
        // landed the hero.
        return _inJump || !_postJumpLanded;
    }

    public void Jump(HeroMoveDirection dir, Vector3 pos)
    {
        // A second jump is ignored while the timer runs, but it is accepted once the timer expires
        // even if the hero has not landed.
        if( _inJump ) return;
        if( dir == HeroMoveDirection.Idle ) return;

        // Opens the jump direction on top of those already allowed so DoRunByDirection will take
        // it; with only Up open, a Right jump leaves Up and Right open.
        SetMightMoveDir(dir == HeroMoveDirection.Up || _canMoveUp, dir == HeroMoveDirection.Right || _canMoveRight, dir == HeroMoveDirection.Down || _canMoveDown, dir == HeroMoveDirection.Left || _canMoveLeft);

        MoveDirection = dir;
        // Runs in the jump direction and snaps to pos; this must come before the landing flag is
        // cleared, because the RunTo method sets that flag to true.
        DoRunByDirection(pos, false);

        _controller.SetActionArrowIdle();

        // Cleared last so the next DoRunByDirection call in the same direction gets past the RunTo
        // early return and lands the hero.
        _inJump = true;
        _postJumpLanded = false;
        _jumpTime = 0;

        _controller.SoundHeroJump();

        JumpAnimation();
    }

    public void SetMightMoveDir(bool up, bool right, bool down, bool left)
    {
        _canMoveUp = up;
        _canMoveRight = right;
        _canMoveDown = down;
        _canMoveLeft = left;
    }

    public void HeroCanMoveBack()
    {
        _canMoveBack = true;
    }

    public void CheckpointRun(Vector3 pos)
    {
        if( _inJump ) return;
        _canMoveBack = false;
        DoRunByDirection(pos, false);
    }

    public void SetPosition(Vector2 pos)
    {
        // Maps a 2D grid point to world x and z.
        gameObject.transform.localPosition = new Vector3(pos.x, HeroVertPos, pos.y);
    }

    public void FixPosition()
    {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, HeroVertPos, gameObject.transform.localPosition.z);
    }

    public void DoTest()
    {
    }

    public void HeroTaskChangePos(TaskDialogHeroChanges heroChanges)
    {
        // Skipped when the task asks to place the hero later, so position and allowed directions
        // stay unchanged.
        if(heroChanges.HasChangePosition && !heroChanges.NotPlaceHeroAtTime)
        {
            // CorrectPosition ignores the y given here; FixPosition then restores the standing
            // height.
            CorrectPosition(new Vector3(heroChanges.Position.x, 0, heroChanges.Position.y));
            SetMightMoveDir(heroChanges.CanMoveUp, heroChanges.CanMoveRight, heroChanges.CanMoveDown, heroChanges.CanMoveLeft);
            FixPosition();
        }
    }

    /// <summary>
    /// Анимация финиша
    /// </summary>
    /// <param name="completedLevelNum"></param>
    public void WinAnimation(int completedLevelNum)
    {
        // Clears the state bools before setting the target one, so only one looping state stays
        // active in the animator.
        Anim.SetBool("Running", false);
        Anim.SetBool("Stopping", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Talking", false);

        Anim.SetBool("Stopping", true);
    }

    /// <summary>
    /// Анимация падения в яму времени
    /// </summary>
    public void LoseTimeAnimation()
    {
        Anim.SetBool("Running", false);
        Anim.SetBool("Stopping", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Talking", false);

        Anim.SetBool("Losing", true);
    }

    /// <summary>
    /// Дебаг анимация падения в яму времени
    /// </summary>
    /// <param name="loseNum"></param>
    public void LoseBadAnimation(int loseNum)
    {
        LoseTimeAnimation();
    }

    /// <summary>
    /// Анимация разгон прыжка
    /// </summary>
    private void JumpAnimation()
    {
        // Clears Losing and NotWork as well, which WinAnimation does not do, before firing the
        // jump trigger.
        Anim.SetBool("Running", false);
        Anim.SetBool("Stopping", false);
        Anim.SetBool("Losing", false);
        Anim.SetBool("NotWork", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Talking", false);

        Anim.SetTrigger("JumpTr");
    }

    /// <summary>
    /// Экшен анимация (положительная фаза)
    /// </summary>
    public void AnimationDoAction()
    {
        // Makes the same parameter changes and fires the same trigger as JumpAnimation.
        Anim.SetBool("Running", false);
        Anim.SetBool("Stopping", false);
        Anim.SetBool("Losing", false);
        Anim.SetBool("NotWork", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Talking", false);

        Anim.SetTrigger("JumpTr");
    }

    /// <summary>
    /// Бэд анимация (нулевая фаза)
    /// </summary>
    public void AnimationDoBadAction()
    {
        Anim.SetBool("Running", false);
        Anim.SetBool("Stopping", false);
        Anim.SetBool("Losing", false);
        Anim.SetBool("Jump", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Talking", false);

        Anim.SetTrigger("NotWorkTr");
    }

    public void AnimationStanding()
    {
        // Talking is cleared here, which HeroAfterTalking relies on to end the dialog pose;
        // Stopping is the same rest state that StopRun sets.
        Anim.SetBool("Jump", false);
        Anim.SetBool("Running", false);
        Anim.SetBool("NotWork", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Talking", false);

        Anim.SetBool("Stopping", true);
    }

    public void AnimationTalking()
    {
        Anim.SetBool("Jump", false);
        Anim.SetBool("Running", false);
        Anim.SetBool("NotWork", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Stopping", false);

        Anim.SetBool("Talking", true);
    }

    /// <summary>
    /// Просто разворот в сторону камеры
    /// </summary>
    public void JustRotateDown()
    {
        // Sets both the transform and the target yaw, so DoRotateDo does not turn the hero back to
        // an older heading.
        this.gameObject.transform.localRotation = Quaternion.AngleAxis(90, new Vector3(0,1,0));
        _toRot = Quaternion.AngleAxis(90, new Vector3(0,1,0));
    }

    public void AnimationWaving()
    {
        Anim.SetBool("Jump", false);
        Anim.SetBool("Running", false);
        Anim.SetBool("NotWork", false);
        Anim.SetBool("Stopping", false);
        Anim.SetBool("Talking", false);

        Anim.SetBool("Waving", true);
    }

    public void HeroLookAtPerc(TaskDotLogic taskDot)
    {
        // With None, the current target yaw is kept and only the talking animation starts.
        if(taskDot.LookDirection != HeroLookDirectionOnDialog.None)
        {
            switch(taskDot.LookDirection)
            {
                case HeroLookDirectionOnDialog.Up:
                    // Yaw angles match the RunTo methods (Up -90, Right 0, Down 90, Left 180),
                    // with each diagonal halfway between its neighbours.
                    _toRot = Quaternion.AngleAxis(-90, new Vector3(0,1,0));
                    break;

                case HeroLookDirectionOnDialog.UpRight:
                    _toRot = Quaternion.AngleAxis(-45, new Vector3(0,1,0));
                    break;

                case HeroLookDirectionOnDialog.Right:
                    _toRot = Quaternion.AngleAxis(0, new Vector3(0,1,0));
                    break;

                case HeroLookDirectionOnDialog.RightDown:
                    _toRot = Quaternion.AngleAxis(45, new Vector3(0,1,0));
                    break;

                case HeroLookDirectionOnDialog.Down:
                    _toRot = Quaternion.AngleAxis(90, new Vector3(0,1,0));
                    break;

                case HeroLookDirectionOnDialog.DownLeft:
                    _toRot = Quaternion.AngleAxis(135, new Vector3(0,1,0));
                    break;

                case HeroLookDirectionOnDialog.Left:
                    _toRot = Quaternion.AngleAxis(180, new Vector3(0,1,0));
                    break;

                case HeroLookDirectionOnDialog.LeftUp:
                    _toRot = Quaternion.AngleAxis(-135, new Vector3(0,1,0));
                    break;
            }
        }

        AnimationTalking();
    }

    public void HeroAfterTalking()
    {
        AnimationStanding();
    }

    /// <summary>
    /// Корректировка позиции
    /// </summary>
    /// <param name="pos"></param>
    private void CorrectPosition(Vector3 pos)
    {
        // Keeps the current height and only takes x and z from pos.
        gameObject.transform.localPosition = new Vector3(pos.x, gameObject.transform.localPosition.y, pos.z);
    }

    public void StopRun()
    {
        // Clears motion and both direction fields and counts as landed, but leaves _inJump and its
        // timer untouched.
        _direction = Vector2.zero;
        _lastMoveDir = HeroMoveDirection.Idle;
        MoveDirection = HeroMoveDirection.Idle;
        _postJumpLanded = true;

        Anim.SetBool("Jump", false);
        Anim.SetBool("Running", false);
        Anim.SetBool("NotWork", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Stopping", true);

        _controller.SoundHeroMoveStop();

        _controller.CameraLogic.RotateIdle();

        // Ends footprint generation in DoUpdate.
        InStanding = true;
    }

    private void RunToUp()
    {
        // If the hero is already running this way and has landed, the call returns so repeated
        // requests do not restart the animation, sound and camera tilt. After a jump the landing
        // flag is false, so the call goes through and lands the hero.
        if( _lastMoveDir == MoveDirection && _postJumpLanded ) return;
        _postJumpLanded = true;
        _toRot = Quaternion.AngleAxis(-90, new Vector3(0,1,0));
        _direction = _dirU;
        // Stores the requested direction; callers that keep an older direction overwrite it
        // afterwards.
        _lastMoveDir = MoveDirection;
        Anim.SetBool("Jump", false);
        Anim.SetBool("Stopping", false);
        Anim.SetBool("NotWork", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Running", true);

        _lookDir = HeroMoveDirection.Up;

        _controller.SoundHeroMovePlay();
        _controller.CameraLogic.RotateUp();

        InStanding = false;
    }

    /// <summary>
    /// Same steps as RunToUp, for yaw 0 and movement toward positive z.
    /// </summary>
    private void RunToRight()
    {
        if( _lastMoveDir == MoveDirection && _postJumpLanded ) return;
        _postJumpLanded = true;
        _direction = _dirR;
        _lastMoveDir = MoveDirection;
        _toRot = Quaternion.AngleAxis(0, new Vector3(0,1,0));
        Anim.SetBool("Jump", false);
        Anim.SetBool("Stopping", false);
        Anim.SetBool("NotWork", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Running", true);

        _lookDir = HeroMoveDirection.Right;

        _controller.SoundHeroMovePlay();
        _controller.CameraLogic.RotateRight();

        InStanding = false;
    }

    private void RunToDown()
    {
        if( _lastMoveDir == MoveDirection && _postJumpLanded ) return;
        _postJumpLanded = true;
        _direction = _dirD;
        _lastMoveDir = MoveDirection;
        _toRot = Quaternion.AngleAxis(90, new Vector3(0,1,0));
        Anim.SetBool("Jump", false);
        Anim.SetBool("Stopping", false);
        Anim.SetBool("NotWork", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Running", true);

        _lookDir = HeroMoveDirection.Down;

        _controller.SoundHeroMovePlay();
        _controller.CameraLogic.RotateDown();

        InStanding = false;
    }

    private void RunToLeft()
    {
        if( _lastMoveDir == MoveDirection && _postJumpLanded ) return;
        _postJumpLanded = true;
        _direction = _dirL;
        _lastMoveDir = MoveDirection;
        _toRot = Quaternion.AngleAxis(180, new Vector3(0,1,0));
        Anim.SetBool("Jump", false);
        Anim.SetBool("Stopping", false);
        Anim.SetBool("NotWork", false);
        Anim.SetBool("Waving", false);
        Anim.SetBool("Running", true);

        _lookDir = HeroMoveDirection.Left;

        _controller.SoundHeroMovePlay();
        _controller.CameraLogic.RotateLeft();

        InStanding = false;
    }

    private void DoRotateDo()
    {
        Quaternion fromRot = this.transform.rotation;
        // Turns 40% of the remaining angle per call; a 90 degree turn reaches 36, then 57.6, then
        // 70.56 degrees.
        Quaternion toRot = Quaternion.Slerp(fromRot, _toRot, _rotateSpeed);

        // Only the yaw comes from the blend, and the x and z tilt stay as they were.
        this.transform.eulerAngles = new Vector3(fromRot.eulerAngles.x, toRot.eulerAngles.y, fromRot.eulerAngles.z);
    }

    private void DoRunByDirection(Vector3 stopPos, bool onlyInvers = false)
    {
        // An Idle request does nothing here; stopping goes through StopRun directly.
        if( MoveDirection == HeroMoveDirection.Idle ) return;

        // Checkpoint and jump path: an open requested direction always wins, and the hero is
        // snapped to stopPos whenever it turns or stops.
        if( !onlyInvers )
        {
            if( MoveDirection == HeroMoveDirection.Right && _canMoveRight )
            {
                RunToRight();
                CorrectPosition(stopPos);
                return;
            }

            if( MoveDirection == HeroMoveDirection.Left && _canMoveLeft )
            {
                RunToLeft();
                CorrectPosition(stopPos);
                return;
            }

            if( MoveDirection == HeroMoveDirection.Up && _canMoveUp )
            {
                RunToUp();
                CorrectPosition(stopPos);
                return;
            }

            if( MoveDirection == HeroMoveDirection.Down && _canMoveDown )
            {
                RunToDown();
                CorrectPosition(stopPos);
                return;
            }

            // After a jump and before landing, a reversal stops the hero; otherwise the direction
            // from before the jump continues if it is still open, and if not, the hero stops.
            if( !_postJumpLanded )
            {
                if( (_lastMoveDir == HeroMoveDirection.Right && MoveDirection == HeroMoveDirection.Left) || (_lastMoveDir == HeroMoveDirection.Left && MoveDirection == HeroMoveDirection.Right) || (_lastMoveDir == HeroMoveDirection.Up && MoveDirection == HeroMoveDirection.Down) || (_lastMoveDir == HeroMoveDirection.Down && MoveDirection == HeroMoveDirection.Up) )
                {
                    StopRun();
                    CorrectPosition(stopPos);
                    return;
                }

                if( _lastMoveDir == HeroMoveDirection.Right && _canMoveRight )
                {
                    RunToRight();
                    // RunToRight stored the requested direction, so this restores the direction
                    // actually run.
                    _lastMoveDir = HeroMoveDirection.Right;
                    CorrectPosition(stopPos);
                    return;
                }

                if( _lastMoveDir == HeroMoveDirection.Left && _canMoveLeft )
                {
                    RunToLeft();
                    _lastMoveDir = HeroMoveDirection.Left;
                    CorrectPosition(stopPos);
                    return;
                }

                if( _lastMoveDir == HeroMoveDirection.Up && _canMoveUp )
                {
                    RunToUp();
                    _lastMoveDir = HeroMoveDirection.Up;
                    CorrectPosition(stopPos);
                    return;
                }

                if( _lastMoveDir == HeroMoveDirection.Down && _canMoveDown )
                {
                    RunToDown();
                    _lastMoveDir = HeroMoveDirection.Down;
                    CorrectPosition(stopPos);
                    return;
                }

                StopRun();
                CorrectPosition(stopPos);

                return;
            }

            // Landed and the current direction is still open, so the hero keeps running without
            // being snapped.
            if( _lastMoveDir == HeroMoveDirection.Right && _canMoveRight ) return;

            if( _lastMoveDir == HeroMoveDirection.Left && _canMoveLeft ) return;

            if( _lastMoveDir == HeroMoveDirection.Up && _canMoveUp ) return;

            if( _lastMoveDir == HeroMoveDirection.Down && _canMoveDown ) return;

            // Current direction blocked: the hero stops at the checkpoint. For example, running
            // Right with Up requested and only Left open matches no branch, so it stops at
            // stopPos.
            StopRun();
            CorrectPosition(stopPos);
        }
        else
        {
            // inverse
            if( _lastMoveDir == HeroMoveDirection.Idle && _postJumpLanded )
            {
                // Input path: from standing, start in the requested direction if it is open;
                // stopPos is never read here, so the hero is not snapped.
                if( MoveDirection == HeroMoveDirection.Right && _canMoveRight ) RunToRight();
                else if( MoveDirection == HeroMoveDirection.Left && _canMoveLeft ) RunToLeft();
                else if( MoveDirection == HeroMoveDirection.Up && _canMoveUp ) RunToUp();
                else if( MoveDirection == HeroMoveDirection.Down && _canMoveDown ) RunToDown();

                return;
            }

            // While running and landed, only the exact opposite of the current direction is taken,
            // without checking the allowed flags, and only if no checkpoint has blocked going
            // back; sideways input and input before landing are dropped.
            if( _postJumpLanded && _canMoveBack )
            {
                if( _lastMoveDir == HeroMoveDirection.Right && MoveDirection == HeroMoveDirection.Left ) RunToLeft();
                else if( _lastMoveDir == HeroMoveDirection.Left && MoveDirection == HeroMoveDirection.Right ) RunToRight();
                else if( _lastMoveDir == HeroMoveDirection.Up && MoveDirection == HeroMoveDirection.Down ) RunToDown();
                else if( _lastMoveDir == HeroMoveDirection.Down && MoveDirection == HeroMoveDirection.Up ) RunToUp();
                return;
            }
        }
    }

    public void NextMove(HeroMoveDirection dir)
    {
        MoveDirection = dir;
        // The zero stop position is never read in the inverse branch.
        DoRunByDirection(Vector3.zero, true);
    }

    public void DoIdle()
    {
        StopRun();
    }

    public void DoRunRight()
    {
        NextMove(HeroMoveDirection.Right);
    }

    public void DoRunUp()
    {
        NextMove(HeroMoveDirection.Up);
    }

    public void DoRunDown()
    {
        NextMove(HeroMoveDirection.Down);
    }

    public void DoRunLeft()
    {
        NextMove(HeroMoveDirection.Left);
    }

    private void DoMove()
    {
        if( _direction != Vector2.zero )
        {
            Vector3 pos = gameObject.transform.localPosition;

            // Direction components are 0 or ±1, so only the axis of travel changes.
            if( _direction.y < 0 || _direction.y > 0 ) pos.z += _direction.y * Speed * Time.deltaTime;

            if( _direction.x < 0 || _direction.x > 0 ) pos.x += _direction.x * Speed * Time.deltaTime;

            gameObject.transform.localPosition = pos;
        }
    }

    private void DoUpdate()
    {
        // While paused, the animator is frozen and nothing moves, turns or counts time.
        if( _controller.IsGameOnPause() )
        {
            Anim.enabled = false;
            return;
        }
        else
        {
            Anim.enabled = true;
        }

        // After the game ends the animator keeps playing, but movement, turning, jump timing and
        // footprints stop.
        if( _controller.IsGameEnd() ) return;

        DoMove();
        DoRotateDo();

        // The jump ends after _jumpTotalTime of running; the next run or stop lands the hero.
        if( _inJump )
        {
            // At a 0.02 s step the 0.3 s jump lasts 15 steps.
            _jumpTime += Time.deltaTime;
            if( _jumpTime >= _jumpTotalTime ) _inJump = false;
        }

        // Footprints appear only while running; _lastMoveDir is Idle after StopRun.
        if( !InStanding && _lastMoveDir != HeroMoveDirection.Idle )
        {
            _stepTimer += Time.deltaTime;

            if( _stepTimer >= _stepPause )
            {
                _stepTimer = 0;
                _controller.GenerateMorozStep(this.transform.position, _lookDir, _stepLeft);
                _stepLeft = !_stepLeft;
            }
        }
        else
        {
            // Runs on every step while the hero is standing.
            _controller.SoundStepStop();
        }
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so movement and every timer
        // here run at the physics rate.
        DoUpdate();
    }
}
