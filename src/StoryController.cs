/*
 * Runs a story screen. Awake prepares RenlatiaLife with BackPressed as the back handler and shows
 * the loading image. Start fills the assigned episode, starts music, reports the screen loaded and
 * hides the loading image. Back and Next both lead to GoToLevel.
 */
using UnityEngine;
using IxradexFramework.Helpers;

public class StoryController : MonoBehaviour
{
    public bool IsEndStory;

    public StoryEpisode Story;

    public LoadingImgUI LoadingImg;

    public ImageButtonUI NextBtn;

    bool _nextButtonAnim = false;
    float _nextButtonAnimTime = 0.0f;
    /// <summary>
    /// When PausePressReaction disables the next button, Update adds frame time and re-enables the
    /// button once this total is reached, for example after one second at the default.
    /// </summary>
    float _nextButtonAnimTimeTotal = 1.0f;

    void Awake()
    {
        RenlatiaLife.Init();

        RenlatiaLife.ScreenInit(BackPressed);
     
        LoadingImg.JustShow();
    }

    void Start()
    {
        if (Story != null)
        {
            Story.InitStory(this, 1);
        }

        NextBtn.UpdateLanguage();

        MusicLogic.Play();

        OnScreenSizeChange();

        RenlatiaLife.OnScreenLoaded();

        LoadingImg.AnimHide();
    }

    private void OnScreenSizeChange()
    {
        DisplayHelper.UpdateScreenSacle();
    }

    void OnDestroy()
    {
    }

    void BackPressed()
    {
        GoToLevel();
    }

    public void PressNext()
    {
        GoToLevel();
    }

    public void GoToLevel()
    {
        LoadingImg.AnimShow();

        // An end story returns to the menu with the music still playing; only the level path stops
        // it.
        if (IsEndStory)
        {
            RenlatiaLife.GoToMenu();
            return;
        }

        MusicLogic.Stop();

        RenlatiaLife.GoToLevel();    
    }

    void PausePressReaction()
    {
        NextBtn.ButtonDeactive();

        _nextButtonAnim = true;
        _nextButtonAnimTime = 0.0f;
    }

    void PressActivation()
    {
        NextBtn.ButtonActive();
        _nextButtonAnim = false;
    }

    void Update()
    {
        RenlatiaLife.Update();

        if (_nextButtonAnim)
        {
            _nextButtonAnimTime += Time.deltaTime;
            if (_nextButtonAnimTime >= _nextButtonAnimTimeTotal)
            {
                PressActivation();
            }
        }
    }
}
