/*
 * Places a UI arrow at a world target's on-screen position, or pins it to the screen edge when the
 * target is out of view, and rotates it to point from the hero toward the target. Init stores the
 * camera, hero and target, gets the Animator and places the arrow once. Init must run before
 * UpdateDo, and its owner must then call UpdateDo to repeat the placement, since this class has no
 * Update of its own. Each placement also picks an animator trigger and a CanvasGroup alpha from
 * whether the target was clamped and how close the hero is.
 */
using UnityEngine;

/// <summary>
/// Индикатор расположения Деда Мороза.
/// </summary>
public class MorozArrow : MonoBehaviour
{
    #region Public fields
    public CanvasGroup CanvasGroupRef;
    #endregion

    #region Private fields
    private Camera _cam;
    private HeroMan _hero;
    private Vector3 _targetPos;
    private Animator _anim;
    /// <summary>
    /// World distance under which an on-screen target's arrow starts to fade.
    /// </summary>
    private float _distHide = 20f;
    #endregion

    /// <summary>
    /// Инициализация.
    /// </summary>
    /// <param name="cam"></param>
    /// <param name="hero"></param>
    /// <param name="targetPos"></param>
    public void Init(Camera cam, HeroMan hero, Vector3 targetPos)
    {
        _cam = cam;
        _hero = hero;
        _targetPos = targetPos;

        _anim = GetComponent<Animator>();

        UpdatePosition();
    }

    /// <summary>
    /// Уничтожить.
    /// </summary>
    public void ArrowDestroy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Получить экранную позицию.
    /// </summary>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    private Vector3 GetScreenPosition(Vector3 worldPos)
    {
        // Viewport coordinates span 0 to 1 across the visible screen on x and y.
        return _cam.WorldToViewportPoint(worldPos);
    }

    /// <summary>
    /// Обновить позицию.
    /// </summary>
    private void UpdatePosition()
    {
        var targetPos = GetScreenPosition(_targetPos);

        bool onOutSide = false;
        if (targetPos.x < 0)
        {
            targetPos.x = 0;
            onOutSide = true;
        }
        if (targetPos.x > 1)
        {
            targetPos.x = 1;
            onOutSide = true;
        }
        // The lower bound is 0.07 rather than 0, which keeps the arrow clear of the bottom strip
        // of the screen.
        if (targetPos.y < 0.07f)
        {
            targetPos.y = 0.07f;
            onOutSide = true;
        }
        if (targetPos.y > 1)
        {
            targetPos.y = 1;
            onOutSide = true;
        }

        var rectTrans = GetComponent<RectTransform>();
        // Both anchors are set to the same viewport point, so the arrow sits at that fraction of
        // its parent. For example, (1, 0.5) is the middle of the right edge.
        rectTrans.anchorMin = targetPos;
        rectTrans.anchorMax = targetPos;

        var heroPos = GetScreenPosition(_hero.transform.position);
        Vector2 from = targetPos - heroPos;
        // Vector2.Angle is unsigned (0 to 180), so the sign adds the below-hero half. For example,
        // from = (0, -1) gives 90 * -1 = -90, which points down.
        float sign = (targetPos.y < heroPos.y) ? -1.0f : 1.0f;
        var angle = Vector2.Angle(Vector2.right, from) * sign;
        transform.localRotation = Quaternion.Euler(0, 0, angle);

        if (onOutSide == true)
        {
            _anim.SetTrigger("Idle");
        }
        else
        {
            _anim.SetTrigger("Float");
        }

        float dist = Vector3.Distance(_targetPos, _hero.transform.position);
        if (onOutSide == false && dist < _distHide)
        {
            // Прозрачность по дистанции
            float alpha = IxradexFramework.Helpers.MathHelpers.Percent(_distHide, dist) / 100f;
            // A closer hero dims the arrow further: under 8 units the alpha is halved, from 8 to
            // 14 it is scaled by 0.8, and from 14 to 20 it is left unchanged.
            if (dist < 8)
            {
                alpha *= 0.5f;
            }
            else if (dist < 14)
            {
                alpha *= 0.8f;
            }
            CanvasGroupRef.alpha = alpha;
        }
        else
        {
            // An arrow that is clamped to the edge, or whose target is at least _distHide away, is
            // fully opaque.
            CanvasGroupRef.alpha = 1f;
        }
    }

    /// <summary>
    /// Обновление, вызывается из LevelController.
    /// </summary>
    public void UpdateDo()
    {
        UpdatePosition();
    }
}
