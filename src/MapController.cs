/*
 * Drives the map screen. Awake sets up RenlatiaLife with BackPressed as the back handler and shows
 * the loading image at once. Start localises the friends title, initialises the rate, points and
 * lives panels, reports the screen loaded and fades the loading image out. The friend, lives and
 * rate panels share one pattern: opening one hides the play button, plays a click and shows the
 * panel, and closing one reverses those steps. Update forwards every frame to RenlatiaLife.Update.
 */
using UnityEngine;
using IxradexFramework.Helpers;

public class MapController : MonoBehaviour
{
    public LoadingImgUI LoadingImg;
    public ImageButtonUI PlayBtn;
    public ImageButtonUI TutorialBtn;

    public UnityEngine.UI.Text FriendTitleBackTxt;
    public UnityEngine.UI.Text FriendTitleTxt;
    public UnityEngine.UI.Text PurchLog;

    public GameObject Friend1Btn;
    public GameObject Friend2Btn;
    public GameObject Friend3Btn;
    public GameObject Friend4Btn;
    public GameObject Friend5Btn;

    public PanelFriendUI PanelFriend;
    public LevelPointsPanelUI PointsPlace;
    public PanelLivesUI PanelLives;
    public ActionLiveUI PanelActionLives;
    public PanelRateUI PanelRate;

    private AudioSource _audio;
    public AudioClip AudioClickSmall;

    /// <summary>
    /// Set by GoToCurrentLevel and never cleared in this class, so repeated play presses during the
    /// loading fade start only one level load.
    /// </summary>
    bool _inRestartDo = false;

    /// <summary>
    /// RenlatiaLife is initialised before anything else so the back handler and language are ready
    /// before Start runs.
    /// </summary>
    void Awake()
    {
        RenlatiaLife.Init();

        RenlatiaLife.ScreenInit(BackPressed);

        LoadingImg.JustShow();
    }

    void Start()
    {
        _audio = GetComponent<AudioSource>();

        // Russian is the default and only English overrides it, so any other language keeps the
        // Russian title.
        string FriendTxt = "Друзья";
        if (RenlatiaLife.Language == IxradexFramework.GameLanguages.English)
        {
            FriendTxt = "Friends";
        }
        FriendTitleBackTxt.text = FriendTxt;
        FriendTitleTxt.text = FriendTxt;

        PlayBtn.UpdateLanguage();
        TutorialBtn.UpdateLanguage();

        PanelRate.Init();
        PointsPlace.Init();
        PanelLives.Init();
        InitRatePanel();

        // Nothing else in this class calls this, so the scale is refreshed once, before the screen
        // reports itself loaded.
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
        // Only one panel closes per back press. The checks run friend, then lives, then rate, so
        // if several are open the friend panel goes first.
        if (PanelFriend.IsShowed)
        {
            HideFriendPanel();
            return;
        }

        if (PanelLives.IsShowed)
        {
            HideLivesPanel();
            return;
        }

        if (PanelRate.IsShowed)
        {
            HideRatePanel();
            return;
        }

        // A back press with no panel open leaves the map for the main menu.
        GoToMain();
    }

    public void PlayLevel()
    {
        GoToCurrentLevel();
    }

    public void GoToMain()
    {
        LoadingImg.AnimShow();

        RenlatiaLife.GoToMenu();
    }

    public void GoToCurrentLevel()
    {
        if (_inRestartDo)
        {
            return;
        }
        _inRestartDo = true;

        LoadingImg.AnimShow();

        RenlatiaLife.GoToLevel();
    }

    public void SoundClickSmall()
    {
        // PlayOneShot lets rapid clicks overlap instead of cutting each other off.
        _audio.PlayOneShot(AudioClickSmall);
    }

    void EnableMapControls()
    {
        // Only the play button is toggled; the tutorial button stays as it is while panels are
        // open.
        PlayBtn.gameObject.SetActive(true);
    }

    void DisableMapControls()
    {
        PlayBtn.gameObject.SetActive(false);
    }

    //Friend show
    public void ShowFriend(int friendNum)
    {
        DisableMapControls();

        PanelFriend.InitFriend(friendNum);

        SoundClickSmall();

        PanelFriend.Show();
    }

    public void HideFriendPanel()
    {
        EnableMapControls();

        SoundClickSmall();

        PanelFriend.Hide();
    }

    //Lives show
    public void ShowLivesPanel()
    {
        DisableMapControls();

        PanelLives.PreShowInit();

        SoundClickSmall();

        PanelLives.Show();
    }

    public void HideLivesPanel()
    {
        // Closing the lives panel also hides the purchase log text, which the show path never
        // touches.
        PurchLog.gameObject.SetActive(false);

        EnableMapControls();

        SoundClickSmall();

        PanelLives.Hide();
    }

    //Rate panel
    void InitRatePanel()
    {
    }

    public void ShowRatePanel()
    {
        DisableMapControls();

        SoundClickSmall();

        PanelRate.Show();
    }

    public void HideRatePanel()
    {
        EnableMapControls();

        SoundClickSmall();

        PanelRate.Hide();
    }

    /// <summary>
    /// Closes the panel exactly as a plain close does.
    /// </summary>
    public void HideRatePanelAndRated()
    {
        HideRatePanel();
    }

    void Update()
    {
        RenlatiaLife.Update();
    }
}
