/*
 * Runs a dialog panel that alternates between two message boards. Each step raises the step
 * counter, makes the current board float away and switches to the other board. TaskActonDialogEnd,
 * the next/end handler, does nothing while the panel is hidden or while any board animation is
 * still counted as running. In the end state it starts the current board's closing animation if
 * that board is active; otherwise it finishes at once by clearing the dialog data and hiding the
 * panel.
 */
using UnityEngine;
/// <summary>
/// Управление панелью диалога (все что касается кнопки действий в числе)
/// </summary>
public class ActionTaskDialogUI : MonoBehaviour {
    public ActionTaskDialogMsgBoardUI Board1;
    public ActionTaskDialogMsgBoardUI Board2;
    public ImageButtonUI NextBtn;

    private ActionTaskDialogMsgBoardUI _currentDialogBoard;
    private LevelContoller _controller;
    private TaskModel _taskModel;
    private int _stepInCurrentTask;
    private TaskDialogData _dialogData;
    /// <summary>
    /// Counts running board animations. It is raised and lowered through OnIncreaseAnimationCount
    /// and OnDecreaseAnimationCount, and any value above zero blocks the next/end handling.
    /// </summary>
    private int _animCount;

    private bool _isCurrentBoardOne = true;
    private bool _isEndBtn = true;
    private bool _hided = true;
    
    public bool IsShowed { get; set; }

    public void Init(LevelContoller controller) {
        _controller = controller;
        // предварительная инициализация
        Board1.PreInit(this);
        Board2.PreInit(this);
		NextBtn.UpdateLanguage();
    }

    public void InitDialog(TaskModel taskModel) {
    }

    private void NextTaskStep() {
        _stepInCurrentTask++;
        _currentDialogBoard.DialogFloat();
        if (_isCurrentBoardOne) {
            _currentDialogBoard = Board2;
        }
        else {
            _currentDialogBoard = Board1;
        }

        _isCurrentBoardOne = !_isCurrentBoardOne;
        UpdateDialogStatuses();
    }

    private void UpdateDialogStatuses() {
    }
    
    public void TaskActonDialogEnd() {
        if (!IsShowed) {
            return;
        }
        if (_animCount > 0) {
            // не завершаем - анимация выполняется
            return;
        }
        if (!_isEndBtn) {
            NextTaskStep();
            return;
        }
        // закрываем окно - конец выполнения задачи
        _hided = true;
        if (_currentDialogBoard.gameObject.activeSelf) {
            _currentDialogBoard.DialogFloatEnd();
        }
        else {
            OnDialogEnd();
        }
    }

    public void OnDialogEnd() {
        _dialogData = null;
        Hide();
    }
    public void OnDialogCanInteraction() {
        _hided = false;
    }
    
    // Для  расчета анимации
    public void OnIncreaseAnimationCount() {
        _animCount++;
    }
    public void OnDecreaseAnimationCount() {
        _animCount--;
    }

    public void Show() {
        if (IsShowed) {
            return;
        }
        IsShowed = true;
        gameObject.SetActive(true);
    }

    public void Hide() {
        if (!IsShowed) {
            return;
        }
        IsShowed = false;
        gameObject.SetActive(false);
    }
}
