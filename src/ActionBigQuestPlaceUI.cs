/*
 * Drives a quest panel with one completed-quest row and five active-quest rows, all bound to the
 * same level controller during Init. A new active quest goes into the first empty row in slot
 * order. When a quest completes, every active row holding that number is cleared, the remaining
 * quests are packed toward the first slot so no gaps are left, and the completed row then shows
 * that quest. Show and Hide switch the panel and its substrate together, and IsShowed makes
 * repeated calls do nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ActionBigQuestPlaceUI : MonoBehaviour {
    public SubstrateUI Substrate;
    public Text TitleBackTxt;
    public Text TitleTxt;
    
    public ActionBigQuestRowUI RowCompleted1;
    
    public ActionBigQuestRowUI RowActive1;
    public ActionBigQuestRowUI RowActive2;
    public ActionBigQuestRowUI RowActive3;
    public ActionBigQuestRowUI RowActive4;
    public ActionBigQuestRowUI RowActive5;
    
    private LevelContoller _controller;

    public bool IsShowed { get; set; }

    public void Init(LevelContoller controller) {
        _controller = controller;
        string title = "ЗАДАЧИ";
        // The default title stays unless the game language is English, and the back and front
        // title texts always get the same string.
        if (RenlatiaLife.Language == IxradexFramework.GameLanguages.English) {
            title = "QUESTS";
        }
        
        TitleBackTxt.text = title;
        TitleTxt.text = title;

        // Each row's Init hides the row and resets it to the empty state, so the panel starts with
        // no quests listed.
        RowCompleted1.Init(_controller);
        
        RowActive1.Init(_controller);
        RowActive2.Init(_controller);
        RowActive3.Init(_controller);
        RowActive4.Init(_controller);
        RowActive5.Init(_controller);
    }

    public void ShowCompletedQuest(short questNum) {
        // Negative numbers mean an empty row, so they are ignored here. All five rows are checked
        // instead of stopping at the first match, so every row holding this quest is cleared.
        if (questNum >= 0) {
            bool rowIsClear = false;
            if (RowActive1.HideRowIfQuest(questNum)) {
                rowIsClear = true;
            }
            if (RowActive2.HideRowIfQuest(questNum)) {
                rowIsClear = true;
            }
            if (RowActive3.HideRowIfQuest(questNum)) {
                rowIsClear = true;
            }
            if (RowActive4.HideRowIfQuest(questNum)) {
                rowIsClear = true;
            }
            if (RowActive5.HideRowIfQuest(questNum)) {
                rowIsClear = true;
            }
            // Сортируем если была очищена хоть одна строка
            if (rowIsClear) {
                SortActiveRows();
            }
            // There is only one completed row, so each call replaces the quest it showed before.
            RowCompleted1.ShowRow(questNum);
        }
    }
    
    public void ShowActiveQuest(short questNum) {
        // If all five active rows are occupied, the new quest is dropped without any error.
        ActionBigQuestRowUI row = GetEmptyActiveRow(); 
        if (row == null) {
            return;
        }
        row.ShowRow(questNum);
    }

    /// <summary>
    /// Returns the first empty row in slot order 1 to 5, or null when all five hold quests.
    /// </summary>
    private ActionBigQuestRowUI GetEmptyActiveRow() {
        if (RowActive1.IsEmptyRow()) {
            return RowActive1;
        }
        if (RowActive2.IsEmptyRow()) {
            return RowActive2;
        }
        if (RowActive3.IsEmptyRow()) {
            return RowActive3;
        }
        if (RowActive4.IsEmptyRow()) {
            return RowActive4;
        }
        if (RowActive5.IsEmptyRow()) {
            return RowActive5;
        }
        return null;
    }

    /// <summary>
    /// Weight is 0 for filled rows and 1 for empty ones. OrderBy is a stable sort, so filled rows
    /// keep their relative order. Example: slots holding 4, empty, 7, empty, 9 become 4, 7, 9,
    /// empty, empty.
    /// </summary>
    private void SortActiveRows() {
        // Заполняем строки с данными по рейтингу
        var list = new System.Collections.Generic.List<TaskBigQuestOrder> {
            new TaskBigQuestOrder(RowActive1.IsEmptyRow() ? 1 : 0, RowActive1.GetQuestNum()),
            new TaskBigQuestOrder(RowActive2.IsEmptyRow() ? 1 : 0, RowActive2.GetQuestNum()),
            new TaskBigQuestOrder(RowActive3.IsEmptyRow() ? 1 : 0, RowActive3.GetQuestNum()),
            new TaskBigQuestOrder(RowActive4.IsEmptyRow() ? 1 : 0, RowActive4.GetQuestNum()),
            new TaskBigQuestOrder(RowActive5.IsEmptyRow() ? 1 : 0, RowActive5.GetQuestNum()),
        };
        // Сортируем по рейтингу, чтобы приоритетными были строки с данными
        list = list.OrderBy(o => o.Weight).ToList();
        // Расставляем по строкам
        for (int ind = 1; ind <= list.Count(); ind++) {
            ActionBigQuestRowUI row = null;
            switch (ind) {
                case 1: row = RowActive1; break;
                case 2: row = RowActive2; break;
                case 3: row = RowActive3; break;
                case 4: row = RowActive4; break;
                case 5: row = RowActive5; break;
            }
            // Чтобы ничего не выпало поставим проверку
            if (row == null) {
                break;
            }
            TaskBigQuestOrder obj = list[ind-1];
            // Every slot is rewritten. Filled entries fetch their quest text again through
            // ShowRow, and negative entries hide the row.
            if (obj.QuestNum >= 0) {
                row.ShowRow(obj.QuestNum);
            }
            else {
                row.HideRow();
            }
        }
    }

    public void Show() {
        if (IsShowed) {
            return;
        }
        IsShowed = true;
        Substrate.Show();
        gameObject.SetActive(true);
    }

    public void Hide() {
        if (!IsShowed) {
            return;
        }
        IsShowed = false;
        Substrate.Hide();
        gameObject.SetActive(false);
    }
}
