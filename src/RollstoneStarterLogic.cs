/*
 * Spawns rolling-stone prefabs in RollDir at a fixed interval after an initial delay. With RollDir
 * set to Idle it spawns nothing and instead stops stones that enter its trigger. Start finds the
 * controller by tag, loads the prefab from Resources and finds the Enemies object used as the
 * parent. Update does nothing while the controller reports that the game is not updating.
 * Otherwise it counts down PreStartTime once, then calls StartRolling every TimeStart seconds.
 */
using IxradexFramework;
using UnityEngine;

/// <summary>
/// Заставляет падать камни.
/// </summary>
public class RollstoneStarterLogic : MonoBehaviour
{
    public float PreStartTime;
    public float TimeStart = 6f;
    public HeroMoveDirection RollDir;

    #region Private fields
    private float _preStartTime;
    private bool _rolled;
    private bool _preStartDoing = true;
    private GameObject _parentCubePlacer;
    private GameObject _rollStone;
    private LevelContoller _controller;
    private float _rollTime;
    #endregion

    #region Main

    private void Start()
    {
        if (_controller == null)
        {
            var controllerObj = GameObject.FindGameObjectWithTag("LevelController");
            _controller = controllerObj.GetComponent<LevelContoller>();
        }

        _rollStone = Resources.Load("Prefabs/Traps/rollstonePref", typeof(GameObject)) as GameObject;
        _parentCubePlacer = GameObject.Find("Enemies");

        // _rolled marks this object as a spawner: it is true for any direction except Idle.
        _rolled = RollDir != HeroMoveDirection.Idle;
    }

    #endregion

    #region Collider

    private void OnTriggerEnter(Collider other)
    {
        // Spawners never stop stones, so their own newly spawned stones roll freely.
        if (_rolled == true) return;
        var rollStone = other.gameObject.GetComponent<RollstoneLogic>();
        if (rollStone != null)
        {
            rollStone.Stopped();
        }
    }

    #endregion

    /// <summary>
    /// Начало бросания.
    /// </summary>
    private void StartRolling()
    {
        if (RollDir == HeroMoveDirection.Idle) return;
        // The stone is offset by 0.3 along the roll axis: Right gives +z, Down +x, Left -z and Up
        // -x.
        const float gab = 0.3f;
        var shiftPos = new Vector3(0, 0, 0);
        switch (RollDir)
        {
            case HeroMoveDirection.Right :
                shiftPos = new Vector3(0, 0, gab);
                break;

            case HeroMoveDirection.Down:
                shiftPos = new Vector3(gab, 0, 0);
                break;

            case HeroMoveDirection.Left:
                shiftPos = new Vector3(0, 0, -gab);
                break;

            case HeroMoveDirection.Up:
                shiftPos = new Vector3(-gab, 0, 0);
                break;
        }

        var roll = Instantiate(_rollStone, _parentCubePlacer.transform.position, Quaternion.identity);
        roll.transform.SetParent(_parentCubePlacer.transform);
        // The spawner's world x and z are used as the local position under Enemies, with y forced
        // to 0.
        roll.transform.localPosition = new Vector3(transform.position.x, 0, transform.position.z) + shiftPos;
        var rollLogic = roll.GetComponent<RollstoneLogic>();
        rollLogic.SetDirection(RollDir);
    }

    #region Main

    /// <summary>
    /// Обновление.
    /// </summary>
    private void Update()
    {
        // Проверен на игру.
        if (_controller.IsGameNotUpdating()) return;

        if (_rolled)
        {
            if (_preStartDoing)
            {
                _preStartTime += Time.deltaTime;
                if (_preStartTime >= PreStartTime)
                {
                    _preStartDoing = false;
                }
                // The frame that ends the delay also returns, so interval timing starts on the
                // next frame. For example, PreStartTime 2 and TimeStart 6 give the first stone
                // after about 8 seconds of running game time, then one every 6 seconds.
                return;
            }

            _rollTime += Time.deltaTime;
            if (_rollTime >= TimeStart)
            {
                // Resetting to 0 rather than subtracting TimeStart drops any overshoot, so each
                // interval is measured from the frame that spawned the last stone.
                _rollTime = 0;
                StartRolling();
            }
        }
    }

    #endregion
}
