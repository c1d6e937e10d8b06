/*
 * Shows one quest row, whose only state is the quest number it displays; -1 means the row is
 * empty. ShowRow stores the number, fills the title from TaskBigQuestController and activates the
 * object. HideRow resets the number and deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionBigQuestRowUI : MonoBehaviour {
    // Поля
    public Text TitleTxt;
    
    // Переменные состояния
    private LevelContoller _controller;
    private short _currentQuestNum = -1;

    // Публичные методы

    public void Init(LevelContoller contoller) {
        _controller = contoller;
        HideRow();
    }

    public short GetQuestNum() {
        return _currentQuestNum;
    }

    public bool IsEmptyRow() {
        return _currentQuestNum < 0;
    }

    public void ShowRow(short questNum) {
        _currentQuestNum = questNum;
        TitleTxt.text = new TaskBigQuestController().GetBigQuestData(questNum);
        gameObject.SetActive(true);
    }

    public void HideRow() {
        _currentQuestNum = -1;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns true only when this row held the quest, which tells the caller it needs to re-sort.
    /// </summary>
    public bool HideRowIfQuest(short questNum) {
        if (_currentQuestNum == questNum) {
            HideRow();
            return true;
        }
        return false;
    }
}
