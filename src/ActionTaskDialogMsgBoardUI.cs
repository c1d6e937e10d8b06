using UnityEngine;

/// <summary>
/// One of the two message boards of the task dialog; it floats away when its step is done.
/// </summary>
public class ActionTaskDialogMsgBoardUI : MonoBehaviour
{
    private ActionTaskDialogUI _dialog;

    public void PreInit(ActionTaskDialogUI dialog)
    {
        _dialog = dialog;
    }

    public void DialogFloat()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The last board floats away and the dialog ends.
    /// </summary>
    public void DialogFloatEnd()
    {
        gameObject.SetActive(false);
        _dialog.OnDialogEnd();
    }
}
