/*
 * Runs a task panel that chooses which start button to show from the task type: the dialog button
 * for dialog tasks, the action button for action tasks and neither for helper tasks. Any other
 * type leaves both buttons as they were. Showing also hides the dialog panel first, and a helper
 * task calls TaskActonDo at once instead of waiting for a button press.
 */
using UnityEngine;

/// <summary>
/// Task панель.
/// 
/// Содержит в себе:
/// - кнопку старт задания
/// - панель диалога
/// </summary>
public class ActionTaskUI : MonoBehaviour {
    public ImageButtonUI StartActionBtn;
    public ImageButtonUI StartDialogBtn;
    public ActionTaskDialogUI DialogUI;

    private LevelContoller _controller;

    public bool IsShowed { get; set; }

    // Публичные методы
    public void Init(LevelContoller controller) {
        _controller = controller;
        // The dialog panel is initialized here, so it shares the same level controller.
        DialogUI.Init(controller);
    }

    public void Show(TaskModel taskModel) {
        // While the panel is already shown, a new task model is ignored until Hide has been
        // called.
        if (IsShowed) {
            return;
        }
        IsShowed = true;
        
        if (taskModel.TaskType == TaskTypes.Dialog) {
            StartDialogBtn.gameObject.SetActive(true);
            StartActionBtn.gameObject.SetActive(false);
        }
        else if (taskModel.TaskType == TaskTypes.Action) {
            StartDialogBtn.gameObject.SetActive(false);
            StartActionBtn.gameObject.SetActive(true);
        }
        else if(taskModel.TaskType == TaskTypes.Helper) {
            StartDialogBtn.gameObject.SetActive(false);
            StartActionBtn.gameObject.SetActive(false);
        }

        DialogUI.Hide();
        
        gameObject.SetActive(true);
		if (taskModel.TaskType == TaskTypes.Helper) { // подсказка
			TaskActonDo();
        }
    }

    public void Hide() {
        if (!IsShowed) {
            return;
        }
        IsShowed = false;
        gameObject.SetActive(false);
    }
    
    // Срабатывает на нажатие кнопки начала задачи
    public void TaskActonDo() {
    }
}
