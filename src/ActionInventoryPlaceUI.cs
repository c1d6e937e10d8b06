/*
 * Sets up an inventory panel. On Init it sets its localized title and collects each direct child
 * of CellItemPlacer that carries an ActionInventoryItemCellUI into a list, and the list's count
 * bounds later cell indices. Clearing the table walks that list and clears each cell's image. Show
 * and Hide switch the panel together with its substrate, guarded by IsShowed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ActionInventoryPlaceUI : MonoBehaviour {
    // Поля
    public SubstrateUI Substrate;
    public Text TitleBackTxt;
    public Text TitleTxt;
    
    public GameObject CellItemPlacer;
    
    // Переменные состояния
    private int _totalCells;

    private LevelContoller _controller;
    private TaskController _taskController;
    private readonly System.Collections.Generic.List<ActionInventoryItemCellUI> _cellItemList = new System.Collections.Generic.List<ActionInventoryItemCellUI>();

    // Публичные параметры

    public bool IsShowed { get; set; }

    // Публичные методы
    public void Init(LevelContoller controller) {
        _controller = controller;
        string title = "ИНВЕНТАРЬ";
        if (RenlatiaLife.Language == IxradexFramework.GameLanguages.English) {
            title = "INVENTORY";
        }
        TitleBackTxt.text = title;
        TitleTxt.text = title;

        // Ищем строки
        foreach (Transform item in CellItemPlacer.transform) {
            ActionInventoryItemCellUI itemUi = item.GetComponent<ActionInventoryItemCellUI>();
            if (itemUi != null) {
                _cellItemList.Add(itemUi);
            }
        }
        _totalCells = _cellItemList.Count();
    }
    
    public void InitInventOfHero() {
        // очистка ячеек инвентаря героя
        ClearTable();
    }
    

    private void ClearTable() {
        foreach (ActionInventoryItemCellUI row in _cellItemList) {
            row.ClearImage();
        }
    }

    private void PlaceItemInCell(int cellIndex, Sprite picSprite, string title) {
        if (cellIndex < 0) {
            return;
        }
        if (cellIndex >= _totalCells) {
            return;
        }
        _cellItemList[cellIndex].SetImage(picSprite, title);
    }

    // Показ/скрытые панели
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
