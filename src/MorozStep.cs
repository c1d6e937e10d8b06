/*
 * Shows a footprint sprite on the ground that stays fully visible for a fixed time, then fades out
 * and destroys itself. Init flattens the position to y = 0, turns the print to the move direction
 * and shows only the left or the right sprite. Update counts down _lifeTime and then switches to
 * fading, where alpha drops by 2 per second.
 */
using UnityEngine;

/// <summary>
/// Следы от ног Деда Мороза.
/// </summary>
public class MorozStep : MonoBehaviour
{
    public SpriteRenderer RightRef;
    public SpriteRenderer LeftRef;

    private SpriteRenderer _currentImage;
    private CanvasGroup _canvasGroup;
    private bool _inHiding;

    #region Private fields
    /// <summary>
    /// With these values a print is opaque for 5 seconds and fades over 0.5 seconds (alpha 1 to 0
    /// at 2 per second), about 5.5 seconds in all.
    /// </summary>
    private float _lifeTime = 5.0f;
    private Color _stepColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    private float _alpha = 1f;
    #endregion

    /// <summary>
    /// Инициализация.
    /// </summary>
    public void Init(Vector3 pos, HeroMoveDirection moveDirection, bool isLeftFoot)
    {
        _canvasGroup = GetComponent<CanvasGroup>();

        // Установка позиции.
        pos.y = 0;
        transform.localPosition = pos;
        transform.localScale = Vector3.one;
        float angle = 0;
        if (moveDirection == HeroMoveDirection.Left) angle = 90;
        if (moveDirection == HeroMoveDirection.Up) angle = 180;
        // Directions not listed here, such as Down, keep a y angle of 0.
        if (moveDirection == HeroMoveDirection.Right) angle = -90;

        transform.localRotation = Quaternion.Euler(-90, angle, 0);

        // След какой ноги
        if (isLeftFoot)
        {
            LeftRef.gameObject.SetActive(true);
            RightRef.gameObject.SetActive(false);
            _currentImage = LeftRef;
        }
        else
        {
            LeftRef.gameObject.SetActive(false);
            RightRef.gameObject.SetActive(true);
            _currentImage = RightRef;
        }
    }

    /// <summary>
    /// Обновить прозрачность.
    /// </summary>
    private void HideDoing()
    {
        _alpha -= Time.deltaTime * 2.0f;
        _stepColor.a = _alpha;
        // The color is written with white RGB, so only alpha changes and any other sprite tint is
        // replaced.
        _currentImage.color = _stepColor;
        if (_alpha <= 0)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Обновление.
    /// </summary>
    private void Update()
    {
        if (_inHiding)
        {
            HideDoing();
            return;
        }

        _lifeTime -= Time.deltaTime;
        if (_lifeTime <= 0)
        {
            _inHiding = true;
        }
    }
}
