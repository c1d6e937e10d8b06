/*
 * Controls one trigger point in the level. While the point is active, the first hero contact is
 * reported to the level controller and the point then deactivates itself. Init puts the point on
 * layer 16 and may move it to its stored alternate position at random. It starts inactive with
 * ForActive hidden. Activating the point shows ForActive, and deactivating it fires the Hide
 * animation trigger. Contacts are checked on trigger enter and also on trigger stay until a touch
 * registers. Because of this, a point that is activated while the hero already stands inside it is
 * still touched.
 */
using IxradexFramework;
using IxradexFramework.Helpers;
using UnityEngine;

/// <summary>
/// Точка Деда Мороза. (ActivatorPentagram -> MorozDotLogic) -> MorozManager
/// </summary>
public class MorozDotLogic : MonoBehaviour
{
    #region Public fields

    /// <summary>
    /// Идентификатор задания.
    /// </summary>
    public int TaskIndexNum;

    /// <summary>
    /// Скрыть стрелку.
    /// </summary>
    [TooltipAttribute("Скрыть стрелку")]
    public bool ArrowHide;

    /// <summary>
    /// Следующие точки для активации.
    /// </summary>
    [TooltipAttribute("Следующие для активации точки")]
    public int[] Next;

    /// <summary>
    /// Запасная позиция точки.
    /// </summary>
    [TooltipAttribute("Альтернативная позиция точки, если есть, то иногда тут может быть точка")]
    public Vector3 OtherPosition;

    public GameObject ForActive;
    public Animator Anim;

    /// <summary>
    /// Активна ли точка.
    /// </summary>
    public bool Active { get; private set; }

    #endregion

    private LevelContoller _controller;
    private bool _isHightLighted;
    /// <summary>
    /// Starts true. It is cleared when a touch registers and set again only when the hero leaves,
    /// so stay checks stop after one touch.
    /// </summary>
    private bool _onUpdateAccess = true;

    /// <summary>
    /// Инициализация.
    /// </summary>
    public void Init(LevelContoller controller)
    {
        _controller = controller;

        // Этот слой у точек
        gameObject.layer = 16;
        // A zero OtherPosition means no alternate is stored. Otherwise the point moves there only
        // when GetRandomNumber(0, 1) returns more than zero.
        if (OtherPosition != Vector3.zero && MathHelpers.GetRandomNumber(0, 1) > 0)
        {
            gameObject.transform.localPosition = OtherPosition;
        }

        Active = false;
        _isHightLighted = false;
        ForActive.SetActive(false);
    }

    /// <summary>
    /// Stores the current local position as the alternate. An alternate at the exact local origin
    /// would read as none.
    /// </summary>
    public void EditorSetAlterPosition()
    {
        // Установить позицию
        OtherPosition = gameObject.transform.localPosition;
    }

    public void EditorResetAlterPosition()
    {
        // Удалить позицию
        OtherPosition = Vector3.zero;
    }

    /// <summary>
    /// Обновить подсветку.
    /// </summary>
    void HightLightRefresh()
    {
        _isHightLighted = Active;
        HightLight(_isHightLighted);
    }

    /// <summary>
    /// Активировать.
    /// </summary>
    public void TaskMorozActive()
    {
        Active = true;
        HightLightRefresh();
    }

    /// <summary>
    /// Выключить.
    /// </summary>
    public void TaskMorozDisable()
    {
        Active = false;
        HightLightRefresh();
    }

    /// <summary>
    /// Получить позицию.
    /// </summary>
    /// <returns></returns>
    public Vector3 GetTriggerPosition()
    {
        return gameObject.transform.position;
    }

    /// <summary>
    /// Подсветка.
    /// </summary>
    /// <param name="enable"></param>
    private void HightLight(bool enable)
    {
        // Activation only turns ForActive on. Deactivation plays Hide rather than switching
        // ForActive off.
        if (Active)
        {
            ForActive.SetActive(true);
        }
        else
        {
            Anim.SetTrigger("Hide");
        }
    }

    #region Collider

    private void OnTriggerEnter(Collider other)
    {
        OnTouchDo(other);
    }

    private void OnTriggerStay(Collider other)
    {
        // After a touch, stay calls are ignored until OnTriggerExit sees the hero leave.
        if (_onUpdateAccess == false) return;
        OnTouchDo(other);
    }

    private void OnTriggerExit(Collider other)
    {
        var hero = other.gameObject.GetComponent<HeroMan>();
        if (hero != null)
        {
            _onUpdateAccess = true;
            return;
        }
    }

    private void OnTouchDo(Collider collider)
    {
        // Inactive points and a game that is not updating ignore contacts before the HeroMan
        // lookup is done.
        if (Active == false) return;
        if (_controller.IsGameNotUpdating()) return;

        var hero = collider.gameObject.GetComponent<HeroMan>();
        if (hero == null) return;

        // The flag is cleared before reporting. If the report reactivates this same point, the
        // hero still standing inside does not trigger it again until it exits and re-enters.
        _onUpdateAccess = false;
        _controller.ApiMorozTouched(this);
        TaskMorozDisable();
    }

    #endregion
}
