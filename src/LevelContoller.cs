/*
 * Runs one level: it loads prefabs and the save through RenlatiaLife, spawns the hero at a fixed
 * start point, wires up the UI panels, and then, each frame, counts down the timer, moves the
 * camera, refreshes the Moroz arrows and turns arrow keys or mouse swipes into hero runs. Start
 * sets layer collision rules and asks RenlatiaLife to load the game, passing InitAfterSaveLoad as
 * the callback that builds the scene and sets _inited. The _onPause and _gameIsEnd flags gate
 * Update; the panel, win, lose and timer methods all change them. Collecting
 * BalanceTotalMorozCollected Moroz dots wins the level, and the timer reaching zero while the hero
 * is not jumping loses it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using IxradexFramework.Helpers;

public class LevelContoller : MonoBehaviour
{
    /// <summary>
    /// Shown at once in Awake, hidden with an animation at the end of InitAfterSaveLoad, and
    /// animated back in before each scene change in GoToMap, GoToEndStory and RestartLevel.
    /// </summary>
    public LoadingImgUI LoadingImg;
    public MorozManager MorozManager;
    public LevelCameraLogic CameraLogic;
    public ExitLogic ExitLogic;
    public PanelPauseUI PanelPause;
    public PanelLoseUI PanelLose;
    public PanelWinUI PanelWin;
    public PanelTutorialUI PanelTutorial;
    public PanelActionUI PanelAction;
    public PanelIntroUI PanelIntro;
    public DarkerUI Darker;
    public MorozActionGiftsUI ActionGifts;
    /// <summary>
    /// Activated by LevelGo and deactivated by the first left or right input, and that same input
    /// starts the countdown.
    /// </summary>
    public GameObject PanelMorozTutorial;

    /// <summary>
    /// Fetched from this GameObject in Start; every one-shot Sound method plays through it, so none
    /// of them may run before Start.
    /// </summary>
    private AudioSource _audio;

    [Space]
    public AudioClip AudioClick;
    public AudioClip AudioDialogDo;
    public AudioClip AudioActionFail;
    public AudioClip AudioActionSucc;
    public AudioClip AudioKeyCollected;
    public AudioClip AudioTimeCollected;
    public AudioClip AudioGiftDropped;
    public AudioClip AudioHoHoHo;
    public AudioClip AudioRollStartCollected;
    public AudioClip AudioBlow1;    
    public AudioClip AudioHurryUp;
    public AudioClip AudioTimeTick;
    public AudioClip AudioGameLose;
    public AudioClip AudioGameWin;
    public AudioClip AudioButtonTap;
    public AudioClip AudioJumpYo;
    public AudioClip AudioHeroMove;
    public AudioClip AudioMoneySpend;
    public AudioClip AudioQuestCompleted;

    [Space]
    public AudioSource AudioSteps;

    [Space]
    public GameObject SpriteRounds;
    public GameObject TreeObjs;
    public GameObject BuildsObjs;

    [Space]
    public Transform MorozArrowPlacer;
    public Transform MorozStepsPlacer;
    public Transform MorozEffectPlacer;
    

    private GameObject _hero1Pref;
    private GameObject _morozArrowPref;
    private GameObject _morozStepPref;
    private GameObject _efWizardMagicPref;
    private GameObject _efConfettiPref;

    private HeroMan _hero;
    private bool _gameIsEnd = false;
    /// <summary>
    /// Starts true, so Update does no gameplay until LevelGo clears it; the pause and tutorial
    /// panels and JustPauseOn set it again.
    /// </summary>
    private bool _onPause = true;
    private bool _heroCanMove = true;
    /// <summary>
    /// Seconds left on the clock. It is shown on the action panel at init, but Update only
    /// decreases it while _timeOnGoing is set.
    /// </summary>
    private float _totalTime = 999f;
    /// <summary>
    /// The countdown length handed to StartTimer when the Moroz tutorial is hidden; time prizes add
    /// to the running value.
    /// </summary>
    private float _balanceStartTime = 90f;
    private bool _timeOnGoing = false;
    private bool _inited = false;
    private bool _soundStepPlay = false;
    private float _soundStepTimePing = 0;
    private float _soundStepTimePingStep = 0.5f;
    private bool _soundHeroModeOn = false;
    private float _soundHeroMoveTime = 0;
    private float _soundHeroMoveStepTime = 0.2f;
    /// <summary>
    /// Set by the first RestartLevel call, so repeated taps cause only one save and scene load.
    /// </summary>
    private bool _inRestartDo = false;
    private bool _isShowedLosePanel = false;
    /// <summary>
    /// Makes OnHeroInExit run its win sequence once, even if the Moroz count reaches the total
    /// again.
    /// </summary>
    private bool _isHeroOnExit = false;

    private int _morozCollected = 0;
    /// <summary>
    /// Keyed by Moroz index, so each target has at most one arrow; Place ignores an index already
    /// present and Remove ignores an unknown one.
    /// </summary>
    private Dictionary<int, MorozArrow> _morozArrows = new Dictionary<int, MorozArrow>();
    private bool _morozTutorialHided = false;
    private bool _canHoHoHo = true;
    /// <summary>
    /// One cached WaitForSeconds, reused by every ResetHoHoHo coroutine instead of allocating one
    /// per gift.
    /// </summary>
    private WaitForSeconds _delayHohoho = new WaitForSeconds(1.2f);


    /// <summary>
    /// The win threshold: ApiMorozTouched compares the collected count with it, and ActionGifts
    /// receives it as the total it counts down from.
    /// </summary>
    public static int BalanceTotalMorozCollected {
        get {
            return 100;
        }
    }

    /// <summary>
    /// RenlatiaLife is initialised here, before any Start runs, and BackPressed is registered as
    /// the back-button handler.
    /// </summary>
    private void Awake()
    {



        RenlatiaLife.Init();
        RenlatiaLife.ScreenInit(BackPressed);

        LoadingImg.JustShow();
    }

    /// <summary>
    /// The prefabs must be loaded before LoadGame, because its callback spawns the hero from
    /// _hero1Pref.
    /// </summary>
    private void Start()
    {
        this._audio = GetComponent<AudioSource>();


        InitPrefabs();

        // ignore collision herman and obstacles
        Physics.IgnoreLayerCollision(8, 10);// layer hermen, moroz zone
        Physics.IgnoreLayerCollision(11, 8);// layer forest to
        Physics.IgnoreLayerCollision(11, 10);// layer forest to
        Physics.IgnoreLayerCollision(12, 10);// 12 house walls 10 zone
        Physics.IgnoreLayerCollision(12, 11);// 12 house walls to
        Physics.IgnoreLayerCollision(12, 8);// 12 house walls to

        Physics.IgnoreLayerCollision(13, 10);// 13 argus to
        Physics.IgnoreLayerCollision(13, 12);// 13 argus to

        Physics.IgnoreLayerCollision(14, 8);// 14 rocks to
        Physics.IgnoreLayerCollision(14, 9);// 14 rocks to
        Physics.IgnoreLayerCollision(14, 10);// 14 rocks to
        Physics.IgnoreLayerCollision(14, 11);// 14 rocks to
        Physics.IgnoreLayerCollision(14, 12);// 14 rocks to
        Physics.IgnoreLayerCollision(14, 13);// 14 rocks to

        Physics.IgnoreLayerCollision(15, 8);// 15 box to
        Physics.IgnoreLayerCollision(15, 10);// 15 box to
        Physics.IgnoreLayerCollision(15, 12);// 15 box to
        Physics.IgnoreLayerCollision(15, 13);// 15 box to

        Physics.IgnoreLayerCollision(16, 8);// 16 fence to
        Physics.IgnoreLayerCollision(16, 10);// 16 fence to
        Physics.IgnoreLayerCollision(16, 11);// 16 fence to
        Physics.IgnoreLayerCollision(16, 12);// 16 fence to
        Physics.IgnoreLayerCollision(16, 13);// 16 fence to
        Physics.IgnoreLayerCollision(16, 14);// 16 fence to
        Physics.IgnoreLayerCollision(16, 15);// 16 fence to
            
        Physics.IgnoreLayerCollision(17, 8);// 17 decorations to
        Physics.IgnoreLayerCollision(17, 10);// 17 decorations to
        Physics.IgnoreLayerCollision(17, 11);// 17 decorations to
        Physics.IgnoreLayerCollision(17, 12);// 17 decorations to
        Physics.IgnoreLayerCollision(17, 13);// 17 decorations to
        Physics.IgnoreLayerCollision(17, 14);// 17 decorations to
        Physics.IgnoreLayerCollision(17, 15);// 17 decorations to
        Physics.IgnoreLayerCollision(17, 16);// 17 decorations to

        Physics.IgnoreLayerCollision(18, 8);// 18 decorations triggers to
        Physics.IgnoreLayerCollision(18, 10);// 18 decorations triggers to
        Physics.IgnoreLayerCollision(18, 11);// 18 decorations triggers to
        Physics.IgnoreLayerCollision(18, 12);// 18 decorations triggers to
        Physics.IgnoreLayerCollision(18, 13);// 18 decorations triggers to
        Physics.IgnoreLayerCollision(18, 14);// 18 decorations triggers to
        Physics.IgnoreLayerCollision(18, 15);// 18 decorations triggers to
        Physics.IgnoreLayerCollision(18, 16);// 18 decorations triggers to
        Physics.IgnoreLayerCollision(18, 17);// 18 decorations triggers to

        RenlatiaLife.LoadGame(InitAfterSaveLoad);

    }

    /// <summary>
    /// Callback from RenlatiaLife.LoadGame. It builds the hero, camera, panels and Moroz state in
    /// that order, then sets _inited so OnApplicationPause starts reacting.
    /// </summary>
    private void InitAfterSaveLoad()
    {
        // Holds the fixed start: position (-30.1, -82.1), with only left and right allowed at
        // first.
        TaskHeroDatasChanges tasks = new TaskHeroDatasChanges();
        tasks.Hero1Changes.Position = new Vector2(-30.1f, -82.1f);
        tasks.Hero1Changes.CanMoveUp = false;
        tasks.Hero1Changes.CanMoveRight = true;
        tasks.Hero1Changes.CanMoveDown = false;
        tasks.Hero1Changes.CanMoveLeft = true;

        // The Vector2's y becomes world z in GenerateHero, so the hero spawns at (-30.1, 0,
        // -82.1).
        _hero = GenerateHero(tasks.Hero1Changes.Position.x, tasks.Hero1Changes.Position.y);
        _hero.Init(this);
        _hero.SetMightMoveDir(tasks.Hero1Changes.CanMoveUp, tasks.Hero1Changes.CanMoveRight, tasks.Hero1Changes.CanMoveDown, tasks.Hero1Changes.CanMoveLeft);

        _hero.FixPosition();
        // Layer 9 is set after spawning. Of the pairs ignored in Start, only rocks (14) are
        // ignored against it.
        _hero.gameObject.layer = 9;// hero layer

        HeroesSetCurrent();

        CameraLogic.Init();
        CameraLogic.UpdateCameraPos(_hero, false);

        PanelWin.Init(this);
        PanelLose.Init(this);
        PanelPause.Init(this);
        PanelAction.Init(this);
        PanelIntro.Init(this);
        // ActionGifts gets the win threshold so it can show how many dots remain.
        ActionGifts.Init(this, LevelContoller.BalanceTotalMorozCollected);

        // The timer is not running yet, so the panel shows the initial _totalTime of 999.
        PanelAction.SetGoingTime(_timeOnGoing);
        PanelAction.UpdateTime(_totalTime);
        MorozInits();

        PanelIntro.InitLevelData(null);
        PanelIntro.Show();

        OnScreenSizeChange();

        RenlatiaLife.OnScreenLoaded();
        LoadingImg.AnimHide();

        _inited = true;
    }


    private void InitPrefabs()
    {
        this._hero1Pref = Resources.Load("Prefabs/HeroRichPref", typeof(GameObject)) as GameObject;
        this._morozArrowPref = Resources.Load("Prefabs/Moroz/morozArrowPref", typeof(GameObject)) as GameObject;
        this._morozStepPref = Resources.Load("Prefabs/Moroz/morozStepPref", typeof(GameObject)) as GameObject;
        this._efWizardMagicPref = Resources.Load("Prefabs/Effects/efWizardMagicPref", typeof(GameObject)) as GameObject;
        this._efConfettiPref = Resources.Load("Prefabs/Effects/ConfettiBlastRainbow", typeof(GameObject)) as GameObject;
    }

    /// <summary>
    /// Instantiates at the origin, then places the hero on the ground plane: x stays x, y becomes
    /// z, and height is 0.
    /// </summary>
    public HeroMan GenerateHero(float x, float y)
    {
        GameObject heroGo = GameObject.Instantiate(_hero1Pref, Vector3.zero, Quaternion.identity);
        heroGo.transform.localPosition = new Vector3(x, 0, y);
        heroGo.transform.localScale = Vector3.one;
        return heroGo.GetComponent<HeroMan>();
    }
    
    /// <summary>
    /// Converts the world target to viewport coordinates, which run from 0 to 1 across the visible
    /// screen, and uses them as both anchors. The arrow therefore sits at the same proportional
    /// spot inside MorozArrowPlacer whatever the canvas size; a target at screen centre gives
    /// anchors (0.5, 0.5). After that, Update calls the arrow's UpdateDo each frame.
    /// </summary>
    public MorozArrow GenerateMorozArrow(Vector3 targetPos)
    {
        Vector3 screenPos = CameraLogic.GetCamera().WorldToViewportPoint(targetPos);

        GameObject arrowGo = GameObject.Instantiate(_morozArrowPref, Vector3.zero, Quaternion.identity);
        arrowGo.transform.SetParent(MorozArrowPlacer);
        arrowGo.transform.localPosition = screenPos;
        arrowGo.transform.localScale = Vector3.one;
        arrowGo.transform.localRotation = Quaternion.identity;

        RectTransform rt = arrowGo.GetComponent<RectTransform>();
        rt.anchorMin = screenPos;
        rt.anchorMax = screenPos;

        MorozArrow arrow = arrowGo.GetComponent<MorozArrow>();
        arrow.Init(CameraLogic.GetCamera(), _hero, targetPos);

        return arrow;
    }

    /// <summary>
    /// Places a footprint under MorozStepsPlacer, turned -90 degrees about X, and starts the
    /// footstep audio if it is not already flagged as playing.
    /// </summary>
    public void GenerateMorozStep(Vector3 pos, HeroMoveDirection moveDirection, bool isLeftFoot)
    {
        GameObject stepGo = GameObject.Instantiate(_morozStepPref, Vector3.zero, Quaternion.identity);
        stepGo.transform.SetParent(MorozStepsPlacer);
        stepGo.transform.localPosition = pos;
        stepGo.transform.localScale = Vector3.one;
        stepGo.transform.localRotation = Quaternion.Euler(-90,0,0);

        MorozStep step = stepGo.GetComponent<MorozStep>();
        step.Init(pos, moveDirection, isLeftFoot);

        SoundStep(isLeftFoot);
    }

    /// <summary>
    /// Unparented. It is offset 1.94 along x at a fixed height of 2.268 and destroyed after 5
    /// seconds.
    /// </summary>
    public void GenerateEffectWizard1(Vector3 pos)
    {
        GameObject effGo = GameObject.Instantiate(_efWizardMagicPref, Vector3.zero, Quaternion.identity);
        effGo.transform.localPosition = new Vector3(pos.x + 1.94f, 2.268f, pos.z);
        effGo.transform.localScale = Vector3.one;
        Destroy(effGo.gameObject, 5.0f);
    }

    /// <summary>
    /// Parented under MorozEffectPlacer at height 0.5 and destroyed after 5 seconds.
    /// </summary>
    public void GenerateEffectConfetti(Vector3 pos)
    {
        GameObject effGo = GameObject.Instantiate(_efConfettiPref, Vector3.zero, Quaternion.identity);
        effGo.transform.SetParent(MorozEffectPlacer);
        effGo.transform.localPosition = new Vector3(pos.x, 0.5f, pos.z);
        effGo.transform.localScale = Vector3.one;
        Destroy(effGo.gameObject, 5.0f);
    }


    /// <summary>
    /// Unity calls this on both suspend and resume. Suspending during live play sets _onPause
    /// through ShowPausePanel, so the resume call then returns early and the player stays on the
    /// pause panel.
    /// </summary>
    public void OnApplicationPause(bool pausing)
    {
        if (!_inited)
        {
            return;
        }

        if (_onPause || _gameIsEnd)
        {
            return;
        }

        RenlatiaLife.GameLife.OnApplicationPause(pausing);
        ShowPausePanel();
    }

    private void OnScreenSizeChange()
    {
        DisplayHelper.UpdateScreenSacle();
    }

    void OnDestroy()
    {

    }

    // --------------------------- sounds ------------------------

    public void SoundDo(AudioClip clip)
    {
        // Plays any clip through the shared source; the named Sound methods below do the same with
        // fixed clips.
        _audio.PlayOneShot(clip);
    }

    public void SoundClick()
    {
        _audio.PlayOneShot(AudioClick);
    }

    public void SoundActionDialog()
    {
        _audio.PlayOneShot(AudioDialogDo);
    }

    public void SoundHeroDoActionTask()
    {
        _audio.PlayOneShot(AudioActionSucc);
    }

    public void SoundHeroDoActionBadTask()
    {
        _audio.PlayOneShot(AudioActionFail);
    }

    public void SoundQuestCompleted()
    {
        _audio.PlayOneShot(AudioQuestCompleted);
    }

    public void SoundDoorOpen1()
    {
    }

    public void SoundDoorClose1()
    {
    }

    public void SoundDoor2Open1()
    {
    }

    public void SoundDoor2Close1()
    {
    }

    public void SoundDoor3Open1()
    {
    }


    public void SoundHurryUp()
    {
        _audio.PlayOneShot(AudioHurryUp);
    }

    public void SoundMoneySpend()
    {
        _audio.PlayOneShot(AudioMoneySpend);
    }

    public void SoundTimeTick()
    {
        _audio.PlayOneShot(AudioTimeTick);
    }

    public void SoundGroundButtonClick1()
    {
        _audio.PlayOneShot(AudioButtonTap);
    }

    public void SoundButtonJumpClick()
    {
        _audio.PlayOneShot(AudioButtonTap);
    }

    public void SoundWin()
    {
        _audio.PlayOneShot(AudioGameWin);
    }

    public void SoundLose()
    {
        _audio.PlayOneShot(AudioGameLose);
    }

    public void SoundGoldKey()
    {
        _audio.PlayOneShot(AudioKeyCollected);
    }

    public void SoundPrizeTime()
    {
        _audio.PlayOneShot(AudioTimeCollected);
    }

    public void SoundExitActivated()
    {
    }

    public void SoundTrapHlop()
    {
    }

    public void SoundItemCollected() {
        _audio.PlayOneShot(AudioKeyCollected);
    }

    /// <summary>
    /// The drop clip plays on every call, but the HoHoHo clip plays at most once per 1.2 seconds.
    /// For example, three gifts within 0.5 seconds give three drop sounds and one HoHoHo.
    /// </summary>
    public void SoundGigtDropped()
    {
        _audio.PlayOneShot(AudioGiftDropped);

        if (!_canHoHoHo)
        {
            return;
        }
        _canHoHoHo = false;
        StartCoroutine(ResetHoHoHo());
        _audio.PlayOneShot(AudioHoHoHo);
    }

    private IEnumerator ResetHoHoHo()
    {
        yield return _delayHohoho;
        _canHoHoHo = true;
    }

    /// <summary>
    /// The flag is cleared only here; the pause, lose and win paths and JustPauseOn call this.
    /// </summary>
    public void SoundStepStop()
    {
        if (!_soundStepPlay)
        {
            return;
        }
        AudioSteps.Stop();
        _soundStepPlay = false;
    }

    /// <summary>
    /// While the flag is set, later footprints do not restart the clip.
    /// </summary>
    public void SoundStep(bool isLeft)
    {
        if (_soundStepPlay)
        {
            return;
        }
        _soundStepPlay = true;
        AudioSteps.Play();
    }

    public void SoundHeroJump()
    {
        _audio.PlayOneShot(AudioJumpYo);
    }

    public void SoundRollStart()
    {
        _audio.PlayOneShot(AudioRollStartCollected);
    }

    private void SoundHeroMoveDo()
    {
        _audio.PlayOneShot(AudioHeroMove);
    }

    public void SoundHeroMovePlay()
    {
        if (_soundHeroModeOn)
        {
            return;
        }

        _soundHeroModeOn = true;
        _soundHeroMoveTime = _soundHeroMoveStepTime;
    }

    public void SoundHeroMoveStop()
    {
        _soundHeroModeOn = false;
    }
    
    // -------------------  flow ---------------------

    private void BackPressed()
    {
        if (PanelIntro.IsShowed)
        {
            return;
        }

        if (PanelTutorial != null && PanelTutorial.IsShowed)
        {
            HideTutorialPanel();
            return;
        }

        if (PanelAction.TryCloseAnyPanel())
        {
            return;
        }

        if (!PanelPause.IsShowed && !_gameIsEnd)
        {
            ShowPausePanel();
            return;
        }

        if (PanelPause.IsShowed)
        {
            HidePausePanel();
            return;
        }

        if (PanelLose.IsShowed)
        {
            GoToMap();
            return;
        }

        if (PanelWin.IsShowed)
        {
            GoToMap();
            return;
        }

        GoToMap();
    }

    /// <summary>
    /// Raises the gift record only if this run beat it, then saves before leaving so the record is
    /// stored.
    /// </summary>
    public void GoToMap()
    {
        LoadingImg.AnimShow();
        if(RenlatiaLife.UserState.RecordGiftsCollectedTotal < RenlatiaLife.UserState.CurrentGiftCollectedTotal)
        {
            RenlatiaLife.UserState.RecordGiftsCollectedTotal = RenlatiaLife.UserState.CurrentGiftCollectedTotal;
        }
        RenlatiaLife.SaveGame();
        RenlatiaLife.GoToMenu();
    }

    public void GoToEndStory()
    {
        LoadingImg.AnimShow();
        RenlatiaLife.SaveGame();
        RenlatiaLife.GoToStoryEnd();
    }

    /// <summary>
    /// Saves, then reloads the level through RenlatiaLife; _inRestartDo is never reset here, so
    /// only the first call acts.
    /// </summary>
    public void RestartLevel(bool withLiveDie)
    {
        if (_inRestartDo)
        {
            return;
        }

        _inRestartDo = true;

        RenlatiaLife.SaveGame();
        LoadingImg.AnimShow();
        RenlatiaLife.GoToLevel();
    }

    /// <summary>
    /// Footsteps are stopped and sub-panels closed before the pause panel opens, so none stays
    /// active underneath it.
    /// </summary>
    public void ShowPausePanel()
    {
        _onPause = true;
        SoundStepStop();
        PanelAction.TryCloseAnyPanel();
        PanelPause.Show();
    }

    public void HidePausePanel()
    {
        PanelPause.Hide();
        _onPause = false;
    }

    /// <summary>
    /// Runs once per run, because LevelGo resets the guard. dieNum is -1 when the clock ran out.
    /// </summary>
    private void ShowLosePanel(bool isTimeEnd, int dieNum)
    {
        if (_isShowedLosePanel)
        {
            return;
        }
        _isShowedLosePanel = true;


        PanelAction.TryCloseAnyPanel();

        _gameIsEnd = true;
        SoundStepStop();
        

        if (isTimeEnd)
        {
            PanelLose.SetAsTimeEnd();
        }
        else
        {
            PanelLose.SetAsDieEnd(dieNum);
        }

        SoundLose();

        PanelLose.Show();
    }

    /// <summary>
    /// Has no guard of its own; OnHeroInExit's _isHeroOnExit check keeps it to one call.
    /// </summary>
    private void ShowWinPanel()
    {
        _gameIsEnd = true;
        SoundStepStop();

        PanelAction.TryCloseAnyPanel();

        SoundWin();
        PanelWin.Show();
    }

    /// <summary>
    /// The tutorial panel is optional; when it is null, the game is not paused either.
    /// </summary>
    public void ShowTutorialPanel(int step)
    {
        if (PanelTutorial == null)
        {
            return;
        }
        _onPause = true;
        PanelTutorial.Show(step);
    }

    public void HideTutorialPanel()
    {
        PanelTutorial.Hide();
        _onPause = false;
    }

    /// <summary>
    /// Starts a run: it unpauses, resets the per-run counters, counts the game played and saves.
    /// The countdown waits until the Moroz tutorial is hidden.
    /// </summary>
    public void LevelGo()
    {
        _onPause = false;
        _isShowedLosePanel = false;

        _morozCollected = 0;
        

        RenlatiaLife.AnalyticStartLevel();

        RenlatiaLife.UserState.ResetBeforeRunLevel();

        RenlatiaLife.UserState.StatGamesPlayedTotal++;
        RenlatiaLife.SaveGame();

        MorozTutorialShow();
    }

    public void JustPauseOn()
    {
        _onPause = true;
        SoundStepStop();
    }

    public void JustPauseOff()
    {
        _onPause = false;
    }

    /// <summary>
    /// True while the game is paused or has ended, the same two conditions that stop Update early.
    /// </summary>
    public bool IsGameNotUpdating()
    {
        return _gameIsEnd || _onPause;
    }

    public bool IsGameOnPause()
    {
        return _onPause;
    }

    public bool IsGameEnd()
    {
        return _gameIsEnd;
    }

    /// <summary>
    /// Unlike the lose paths, this sets the record to the current total without comparing, then
    /// saves before the win panel opens.
    /// </summary>
    public void OnHeroInExit()
    {
        if (_isHeroOnExit)
        {
            return;
        }
        _isHeroOnExit = true;

        _hero.WinAnimation(1);

        RenlatiaLife.UserState.StatGamesCompletedTotal++;
        RenlatiaLife.UserState.RecordGiftsCollectedTotal = RenlatiaLife.UserState.CurrentGiftCollectedTotal;

        RenlatiaLife.SaveGame();
        RenlatiaLife.AnalyticEndGame();

        ShowWinPanel();


    }


    public void NextToWin()
    {
        GoToEndStory();
    }

    /// <summary>
    /// Update calls this only once the clock hits 0 and the hero is not mid-jump. A jump in
    /// progress postpones the loss, because the check repeats each frame with the time held at 0.
    /// </summary>
    private void OnTimeEnd()
    {
        if (_gameIsEnd)
        {
            return;
        }

        if (RenlatiaLife.UserState.RecordGiftsCollectedTotal < RenlatiaLife.UserState.CurrentGiftCollectedTotal)
        {
            RenlatiaLife.UserState.RecordGiftsCollectedTotal = RenlatiaLife.UserState.CurrentGiftCollectedTotal;
        }
        RenlatiaLife.SaveGame();

        _hero.LoseTimeAnimation();

        ShowLosePanel(true, -1);
    }

    /// <summary>
    /// Does nothing once the game has ended, so a death after a win or a time-out changes nothing.
    /// </summary>
    public void OnHeroDie(int loseAnimNum)
    {
        if (_gameIsEnd)
        {
            return;
        }

        if (RenlatiaLife.UserState.RecordGiftsCollectedTotal < RenlatiaLife.UserState.CurrentGiftCollectedTotal)
        {
            RenlatiaLife.UserState.RecordGiftsCollectedTotal = RenlatiaLife.UserState.CurrentGiftCollectedTotal;
        }
        RenlatiaLife.SaveGame();

        _hero.LoseBadAnimation(loseAnimNum);

        ShowLosePanel(false, loseAnimNum);
    }

    public void OnMoneyCollected()
    {
    }

    public void OnItemCollected(int itemIndex, Vector3 pos)
    {

    }

    /// <summary>
    /// Maps the enum to seconds, and any value not listed keeps the default of 5. For example, 12.4
    /// seconds left plus Second15 gives 27.4.
    /// </summary>
    public void OnPrizeTimeCollected(PrizeTimes addTime, bool withSound = true)
    {
        if (withSound)
        {
            SoundPrizeTime();
        }

        float addTimeValue = 5f;
        switch (addTime)
        {
            case PrizeTimes.Second5:
                addTimeValue = 5f;
                break;
            case PrizeTimes.Second15:
                addTimeValue = 15f;
                break;
            case PrizeTimes.Second30:
                addTimeValue = 30f;
                break;
        }
        _totalTime += addTimeValue;
        PanelAction.OnAddTime(addTime);
    }

    public void SetActionArrowIdle()
    {
        PanelAction.TouchMove(MoveDirection.Idle, false);
    }

    public bool TimerIsGoing()
    {
        return _timeOnGoing;
    }

    /// <summary>
    /// Overwrites the remaining time rather than adding to it, and turns on the countdown in
    /// Update.
    /// </summary>
    public void StartTimer(float time)
    {
        _timeOnGoing = true;
        _totalTime = time;

        PanelAction.SetGoingTime(_timeOnGoing);
        PanelAction.UpdateTime(_totalTime);
    }

    /// <summary>
    /// Zeroes the display; no loss follows, because Update counts down only while _timeOnGoing is
    /// set.
    /// </summary>
    public void StopTimer()
    {
        _timeOnGoing = false;
        _totalTime = 0;

        PanelAction.SetGoingTime(_timeOnGoing);
        PanelAction.UpdateTime(_totalTime);
    }

    /// <summary>
    /// Puts the hero in a standing pose facing down, then starts the wave, for the intro screen.
    /// </summary>
    private void HeroesSetCurrent()
    {
        if(_hero != null)
        {
            _hero.AnimationStanding();
        }
        _hero.JustRotateDown();
        _hero.AnimationWaving();
    }

    /// <summary>
    /// The dictionary is recreated before MorozManager.Init gets this controller, so any arrows it
    /// places land in the new dictionary.
    /// </summary>
    private void MorozInits()
    {
        _morozArrows = new Dictionary<int, MorozArrow>();
        MorozManager.Init(this);
    }

    /// <summary>
    /// Counts the dot, lets the manager handle it, plays the sound, updates the remaining count and
    /// the user totals, and then checks for the win. For example, the 100th dot calls OnHeroInExit;
    /// any later dot still counts, but the exit guard stops a second win.
    /// </summary>
    public void ApiMorozTouched(MorozDotLogic morozDot)
    {
        _morozCollected++;

        MorozManager.ApiMorozTouched(morozDot);

        SoundGigtDropped();

        ActionGifts.UpdateCount(_morozCollected);

        RenlatiaLife.UserState.CurrentGiftCollectedTotal++;
        RenlatiaLife.UserState.StatGiftCollectedTotal++;

        if (_morozCollected >= LevelContoller.BalanceTotalMorozCollected)
        {
            OnHeroInExit();
        }

        GenerateEffectConfetti(morozDot.gameObject.transform.position);
    }

    /// <summary>
    /// Destroys the arrow before dropping its key, so no arrow object outlives its entry.
    /// </summary>
    public void ApiMorozArrowRemove(int morozIndex)
    {
        if (!_morozArrows.ContainsKey(morozIndex)){
            return;
        }

        _morozArrows[morozIndex].ArrowDestroy();
        _morozArrows.Remove(morozIndex);
    }

    public void ApiMorozArrowPlace(int morozIndex, Vector3 pos)
    {
        if (_morozArrows.ContainsKey(morozIndex))
        {
            return;
        }
        _morozArrows[morozIndex] = GenerateMorozArrow(pos);
    }

    /// <summary>
    /// Re-arms MorozTutorialHide, so the next left or right input starts the timer again.
    /// </summary>
    private void MorozTutorialShow()
    {
        _morozTutorialHided = false;
        PanelMorozTutorial.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only left or right input calls this, so up or down alone never starts the countdown; later
    /// calls do nothing until LevelGo shows the tutorial again.
    /// </summary>
    private void MorozTutorialHide()
    {
        if (_morozTutorialHided)
        {
            return;
        }
        _morozTutorialHided = true;

        PanelMorozTutorial.gameObject.SetActive(false);

        StartTimer(_balanceStartTime);
    }

    public Text DebugText;

    public void DebugTextDo(string msg)
    {
        DebugText.text = msg;
    }

    string _debugMsgBuilder = string.Empty;
    /// <summary>
    /// Appends without separators, so consecutive messages run together in the text field.
    /// </summary>
    public void DebugTextAddDo(string msg)
    {
        _debugMsgBuilder += msg;
        DebugText.text = _debugMsgBuilder;
    }

    public void DoTest()
    {
    }


    bool _dbgTreesOn = true;
    bool _dbgRoadsOn = true;
    bool _dbgBuildsOn = true;

    /// <summary>
    /// The toggle flags start true, so the first call deactivates the object.
    /// </summary>
    public void DebugToggleTrees()
    {
        if (TreeObjs == null)
        {
            return;
        }
        _dbgTreesOn = !_dbgTreesOn;
        TreeObjs.SetActive(_dbgTreesOn);
    }

    public void DebugToggleRoads()
    {
        if (SpriteRounds == null)
        {
            return;
        }
        _dbgRoadsOn = !_dbgRoadsOn;
        SpriteRounds.SetActive(_dbgRoadsOn);
    }

    public void DebugToggleBuilds()
    {
        if (BuildsObjs == null)
        {
            return;
        }
        _dbgBuildsOn = !_dbgBuildsOn;
        BuildsObjs.SetActive(_dbgBuildsOn);
    }



    /// <summary>
    /// These Vector3 fields take Vector2.zero through implicit conversion, with z set to 0.
    /// </summary>
    Vector3 fingerStart = Vector2.zero;
    Vector3 fingerEnd = Vector2.zero;
    Vector2 _currTapPos = Vector2.zero;
    bool _fingerDown = false;

    bool _androInMove = false;

    /// <summary>
    /// RenlatiaLife.Update runs every frame, even while paused or ended; everything after it is
    /// gated.
    /// </summary>
    void Update()
    {


        RenlatiaLife.Update();

        if (_onPause)
        {
            return;
        }

        if (_gameIsEnd)
        {
            return;
        }

        if (_timeOnGoing)
        {
            _totalTime -= Time.deltaTime;
            PanelAction.UpdateTime(_totalTime);
            // Clamps to 0 so the panel never shows negative time.
            if (_totalTime <= 0)
            {
                _totalTime = 0;
                PanelAction.UpdateTime(_totalTime);
                if (!_hero.InJump())
                {
                    OnTimeEnd();
                    return;
                }
            }
        }

        CameraLogic.UpdateCameraPos(_hero, true);

        foreach (KeyValuePair<int, MorozArrow> arrowPair in _morozArrows)
        {
            arrowPair.Value.UpdateDo();
        }

        if (!_heroCanMove)
        {
            return;
        }

        bool needPingSound = false;

        // keyboard control
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            _hero.DoRunUp();
            PanelAction.TouchMove(MoveDirection.Up, needPingSound);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            _hero.DoRunDown();
            PanelAction.TouchMove(MoveDirection.Down, needPingSound);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            _hero.DoRunLeft();
            PanelAction.TouchMove(MoveDirection.Left, needPingSound);
            MorozTutorialHide();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            _hero.DoRunRight();
            PanelAction.TouchMove(MoveDirection.Right, needPingSound);
            MorozTutorialHide();
        }

        // mouse control
        if (Input.GetMouseButtonDown(0))
        {
            fingerStart = Input.mousePosition;
            fingerEnd = Input.mousePosition;
            _fingerDown = true;
        }

        // Once a drag passes SwipeTolerance on either axis, the larger axis picks the direction,
        // and equal lengths go to the vertical branch. For example, a drag from (100,100) to
        // (160,120) has dx 60 and dy 20, so the hero runs right. Resetting fingerStart lets a
        // continued drag trigger further moves.
        if (Input.GetMouseButton(0) && _fingerDown)
        {
            fingerEnd = Input.mousePosition;
            if (Mathf.Abs(fingerEnd.x - fingerStart.x) > GestHelpers.SwipeTolerance ||
                Mathf.Abs(fingerEnd.y - fingerStart.y) > GestHelpers.SwipeTolerance)
            {
                if (Mathf.Abs(fingerStart.x - fingerEnd.x) > Mathf.Abs(fingerStart.y - fingerEnd.y))
                {
                    if (fingerEnd.x - fingerStart.x > 0)
                    {
                        _hero.DoRunRight();
                        PanelAction.TouchMove(MoveDirection.Right, needPingSound);
                        MorozTutorialHide();
                    }
                    else
                    {
                        _hero.DoRunLeft();
                        PanelAction.TouchMove(MoveDirection.Left, needPingSound);
                        MorozTutorialHide();
                    }
                }
                else if (fingerEnd.y - fingerStart.y > 0)
                {
                    _hero.DoRunUp();
                    PanelAction.TouchMove(MoveDirection.Up, needPingSound);
                }
                else
                {
                    _hero.DoRunDown();
                    PanelAction.TouchMove(MoveDirection.Down, needPingSound);
                }
                fingerStart = fingerEnd;
            }
        }

        // Releasing clears the drag, so the next press starts a fresh swipe.
        if (Input.GetMouseButtonUp(0))
        {
            fingerStart = Vector2.zero;
            fingerEnd = Vector2.zero;
            _fingerDown = false;
        }

    }
}
