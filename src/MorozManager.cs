/*
 * Keeps a lookup of the trigger points under MorozContainer, keyed by TaskIndexNum, and drives a
 * chain of activations through them. Init runs once: it initializes each child point with the
 * level controller and then activates point 0. When a point is touched, ApiMorozTouched asks the
 * controller to remove that point's arrow and activates each id in the point's Next list. An
 * activated point gets an arrow placed at its position or, when ArrowHide is set, a wizard effect
 * there instead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Менеджер точек Деда Мороза.
/// LevelContoller -> MorozManager, MorozManager -> MorozDotLogic
/// </summary>
public class MorozManager : MonoBehaviour
{
    #region Public fields

    public GameObject MorozContainer;

    #endregion

    #region Private fields

    private Dictionary<int, MorozDotLogic> _dots = new Dictionary<int, MorozDotLogic>();
    private bool _inited;
    private LevelContoller _levelContoller;

    #endregion

    /// <summary>
    /// Инициализация объектов.
    /// </summary>
    public void Init(LevelContoller levelContoller)
    {
        // Repeated Init calls are ignored, so the points are not re-initialized or re-randomized.
        if (_inited) return;
        _inited = true;

        _levelContoller = levelContoller;

        _dots = new Dictionary<int, MorozDotLogic>();

        // Инициализация всех точек
        foreach (Transform trans in MorozContainer.transform)
        {
            // Точки
            var dot = trans.GetComponent<MorozDotLogic>();
            // Only direct children are scanned, and children without a MorozDotLogic are skipped.
            if (dot == null)
            {
                continue;
            }
            dot.Init(_levelContoller);
            // With a duplicate id, the later child overwrites the earlier one. The earlier point
            // is still initialized but can no longer be activated by id.
            if (_dots.ContainsKey(dot.TaskIndexNum)) Debug.LogError("Точка Moroz с Id = '" + dot.TaskIndexNum + "' уже есть в наборе.", dot.gameObject);
            _dots[dot.TaskIndexNum] = dot;
        }

        // Первую точку сразу в активное состояние
        MorozDotActivate(0);
    }

    /// <summary>
    /// Активировать точку.
    /// </summary>
    /// <param name="morozIndex"></param>
    private void MorozDotActivate(int morozIndex)
    {
        // Активация
        var morozDot = GetDot(morozIndex);
        // GetDot has already logged the missing id, so activation is simply skipped.
        if (morozDot == null) return;
        morozDot.TaskMorozActive();
        var arrowPlace = !morozDot.ArrowHide;
        if (arrowPlace)
        {
            _levelContoller.ApiMorozArrowPlace(morozDot.TaskIndexNum, morozDot.GetTriggerPosition());
        }
        else
        {
            _levelContoller.GenerateEffectWizard1(morozDot.gameObject.transform.position);
        }
    }

    /// <summary>
    /// Получить точку мороза.
    /// </summary>
    /// <param name="morozId"></param>
    /// <returns></returns>
    private MorozDotLogic GetDot(int morozId)
    {
        // Получение из словаря
        if (morozId < 0 || !_dots.ContainsKey(morozId))
        {
            Debug.LogError("Не найдена точка мороза с Id '" + morozId + "'.");
            return null;
        }
        return _dots[morozId];
    }

    #region ApiDots

    /// <summary>
    /// Api. Дед мороз был коснулся точки.
    /// </summary>
    public void ApiMorozTouched(MorozDotLogic morozDot)
    {
        _levelContoller.ApiMorozArrowRemove(morozDot.TaskIndexNum);

        // Активировать следующие точки
        if (morozDot.Next != null && morozDot.Next.Length > 0)
        {
            // Ids are activated in array order. A missing id logs an error and the loop continues.
            // A repeated id activates its point and requests its arrow twice.
            for (var i = 0; i < morozDot.Next.Length; i++)
            {
                MorozDotActivate(morozDot.Next[i]);
            }
        }
    }

    #endregion
}
