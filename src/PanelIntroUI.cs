/*
 * Runs an intro panel that sets its title to a localized string and clears the description. Update
 * counts down from 1.6 seconds each frame. When the countdown reaches zero, the panel hides
 * itself, tells the level controller to start the level and destroys its game object. Init must
 * have set the controller before the countdown ends.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Управление панелью въезда в луть
/// </summary>
public class PanelIntroUI : MonoBehaviour {
    // Поля
    public SubstrateUI Substrate;
    public Text TitleTxt;
    public Text TitleBackTxt;
    public Text DescTxt;
    public Text DescBackTxt;

    // Переменные состояния
    private LevelContoller _controller;

    private bool _onDestroy;
    /// <summary>
    /// Counts down in seconds from Update whether or not the panel is shown.
    /// </summary>
    private float _timeToDie = 1.6f;

    // Публичные параметры

    public bool IsShowed { get; set; }

    private void Start() {
    }

    // Публичные методы
    public void Init(LevelContoller controller) {
        _controller = controller;
    }

    public void InitLevelData(TaskController taskController) {
        string title = RenlatiaLife.GetString("Go go","Погнали");
        string description = string.Empty;
        SetText(title, description);
    }

    private void SetText(string title, string description) {
        TitleTxt.text = title;
        TitleBackTxt.text = title;
        DescTxt.text = description;
        DescBackTxt.text = description;
    }
    
    // Панели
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

    private void DestroyPanel() {
        if (_onDestroy) {
            return;
        }
        // The flag makes sure LevelGo is called only once, even if DestroyPanel is reached again.
        _onDestroy = true;
        Hide();
        _controller.LevelGo();
        Destroy(gameObject);
    }

    // Факторные методы
    private void Update() {
        _timeToDie -= Time.deltaTime;
        if (_timeToDie <= 0) {
            DestroyPanel();
        }
    }
}
