/*
 * Follows the hero on x and z at a fixed offset and tilts the camera slightly toward the direction
 * the hero runs, easing back to the start rotation when it stops. Init records the start pose and
 * derives four tilted rotations, HeroMan's calls to the Rotate methods choose the target, and each
 * UpdateCameraPos call moves the camera and advances one Lerp step. If the target changes during a
 * tilt, blending slows to a fifth of normal speed until a 2 second window passes.
 */
using UnityEngine;

public class LevelCameraLogic : MonoBehaviour
{
    float CameraLeft = -25.0f;
    float CameraRight = 30.0f;

    private Camera _cam;

    private Vector3 _cameraPosition = Vector3.zero;

    private float _rotateSpeedDif = 1.0f;
    public float RotateSpeed = 5.0f;
    public float RotateAngleStep = 1.0f;
    private Quaternion _targetRotate = Quaternion.identity;
    private Quaternion _idleRotate = Quaternion.identity;

    private bool _rotInChanging;

    private Quaternion _rightRotate = Quaternion.Euler(44.996f, -91.4f, 0.0f);
    private Quaternion _leftRotate = Quaternion.Euler(44.996f, -95.552f, 0.0f);
    private Quaternion _upRotate = Quaternion.Euler(44.0000f, -93.47601f, 0.0f);
    private Quaternion _downRotate = Quaternion.Euler(46.0000f, -93.47601f, 0.0f);

    private float _camClampTopY = 20.0f;
    private float _camClampBottomY = 40.0f;

    private float _rotIntervalBetween = 2.0f;
    /// <summary>
    /// Starts high so that, unless RotateIdle has reset it, the first tilt window closes on the
    /// first RotateDo call.
    /// </summary>
    private float _rotCurrIntervalBetween = 99.0f;

    public void Init()
    {
        _cam = this.gameObject.GetComponent<Camera>();
        _cameraPosition = this.gameObject.transform.localPosition;
        _idleRotate = this.gameObject.transform.rotation;
        _targetRotate = _idleRotate;

        // calc 4 rotation
        Vector3 currEuler = _idleRotate.eulerAngles;

        // Replaces the field defaults with offsets of RotateAngleStep degrees from the start pose:
        // yaw for right and left, pitch for up and down.
        _rightRotate = Quaternion.Euler(currEuler.x, currEuler.y + RotateAngleStep, currEuler.z);
        _leftRotate = Quaternion.Euler(currEuler.x, currEuler.y - RotateAngleStep, currEuler.z);
        _upRotate = Quaternion.Euler(currEuler.x - RotateAngleStep, currEuler.y, currEuler.z);
        _downRotate = Quaternion.Euler(currEuler.x + RotateAngleStep, currEuler.y, currEuler.z);
    }

    public Camera GetCamera()
    {
        return _cam;
    }

    public void UpdateCameraPos(HeroMan hero, bool withLerp)
    {
        if( hero == null ) return;

        float heroPosZ = hero.gameObject.transform.localPosition.z;
        float heroPosX = hero.gameObject.transform.localPosition.x;

        float nexPos_Z = heroPosZ;

        // The camera sits 30 units along +x from the hero, level with it in z, at its starting
        // height.
        float nexPos_X = heroPosX + 30.0f;

        this.gameObject.transform.localPosition = new Vector3(nexPos_X, _cameraPosition.y, nexPos_Z);

        // Rotation only advances when this is called, so the caller's rate sets how fast the
        // easing runs.
        RotateDo();
    }

    public void RotateIdle()
    {
        _targetRotate = _idleRotate;
        _rotateSpeedDif = 1.0f;
        _rotCurrIntervalBetween = 0.0f;
        _rotInChanging = false;
    }

    public void RotateRight()
    {
        _targetRotate = _rightRotate;
        CheckRotateSpeedDif();
    }

    public void RotateLeft()
    {
        _targetRotate = _leftRotate;
        CheckRotateSpeedDif();
    }

    public void RotateUp()
    {
        _targetRotate = _upRotate;
        CheckRotateSpeedDif();
    }

    public void RotateDown()
    {
        _targetRotate = _downRotate;
        CheckRotateSpeedDif();
    }

    /// <summary>
    /// Slow down rotation when the target changes while the camera is still rotating
    /// </summary>
    private void CheckRotateSpeedDif()
    {
        if( _rotInChanging )
        {
            // A fifth of normal speed; with RotateSpeed 5 and a 0.02 s step, the blend factor
            // drops from 0.1 to 0.02.
            _rotateSpeedDif = 0.2f;
        }
        else
        {
            _rotateSpeedDif = 1.0f;
        }

        _rotInChanging = true;
    }

    private void RotateDo()
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, _targetRotate, Time.deltaTime * RotateSpeed * _rotateSpeedDif);

        if( _rotInChanging )
        {
            // A new target does not restart this count, so the window runs from the first change
            // in a series.
            _rotCurrIntervalBetween += Time.deltaTime;

            if( _rotCurrIntervalBetween >= _rotIntervalBetween )
            {
                _rotateSpeedDif = 1.0f;
                _rotCurrIntervalBetween = 0.0f;
                _rotInChanging = false;
            }
        }
    }
}
