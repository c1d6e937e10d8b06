/*
 * Static hub for the game's shared state: the GameLife screen manager, the saved user statistics,
 * and the language, sound and control settings. Methods that forward to GameLife need Init to have
 * run, since GameLife starts null. Init creates the manager and a default user, then starts the
 * load, and only in the load callback reads the settings and marks itself done. Settings persist
 * through PlayerPrefs keys, while statistics go through FileManager to one file as a fixed-order
 * list built by UserStateData.
 */
using Assets.Scripts.IxradexFramework.FileSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using IxradexFramework;
using IxradexFramework.FileSystem;
using IxradexFramework.Helpers;

public static class RenlatiaLife
{
    public enum ControlTypes
    {
        Dynamic = 1, 
        Stopper = 2
    }

    /// <summary>
    /// Becomes true only after loading has finished and the settings have been read.
    /// </summary>
    static bool _inited;
    public static int AdvBannerRunCount = 0;
    public static GameLife GameLife { get; private set; }
    public static UserStateData UserState { get; private set; }
    public static IxradexFramework.GameLanguages Language { get; private set; }
    public static bool SoundEnabled { get; private set; }
    public static ControlTypes ControlType { get; private set; }

    public static void Init()
    {
        if (_inited) { return; }


        if (GameLife == null)
        {
            GameLife = new GameLife();
            GameLife.Init("Images/LoadingScreen");
        }
        if (UserState == null)
        {
            UserState = UserStateData.DefaultUser();
        }

        LoadGame(() =>
        {
            InitLanguage();
            InitSound();
            InitControls();
            _inited = true;
        });
    }

    public static void ScreenInit(Action onBackPress)
    {
        GameLife.ScreenInit(onBackPress);
    }
    public static void ResetGame()
    {
        ResetGameDataToDefault();

        SaveGame();
    }

    private static void ResetGameDataToDefault()
    {
        UserState = UserStateData.DefaultUser();
    }

    /// <summary>
    /// Returns the Russian text only when Language is Russian, and the English text for every other
    /// language.
    /// </summary>
    public static string GetString(string strEn, string strRu)
    {
        return Language == GameLanguages.Russian ? strRu : strEn;
    }

    #region save/load

    public static void LoadGame(Action callBack)
    {
        // Starts from a fresh default instance, which the load fills through the list.
        ResetGameDataToDefault();

        FileManager.System.Load("sl.zld", new List<FileManagedClass>() { UserState }, (isSuccDyn) =>
        {
            // A failed load deletes the file and saves a fresh default state, and the callback
            // runs in both cases.
            if (!isSuccDyn)
            {
                //delete file
                FileManager.System.Delete("sl.zld");
                //reset game
                ResetGame();
            }

            callBack();
        });
    }
    public static void SaveGame()
    {
        SaveUserStateOnly();
    }
    public static void SaveUserStateOnly()
    {
        FileManager.System.Save("sl.zld", new List<FileManagedClass>() { UserState });
    }


    #endregion

    #region Language

    private static void InitLanguage()
    {
        Language = GameLanguages.English;
        // A missing key gives -1, and only a positive stored value counts as a choice; anything
        // else falls back to the system language.
        int lngInt = PlayerPrefs.GetInt("Lng", -1);
        if (lngInt > 0)
        {
            Language = (GameLanguages)lngInt;
            return;
        }

        //detect language
        if (Application.systemLanguage == SystemLanguage.Russian ||
            Application.systemLanguage == SystemLanguage.Ukrainian ||
            Application.systemLanguage == SystemLanguage.Belarusian)
        {
            Language = GameLanguages.Russian;
        }
        else
        {
            Language = GameLanguages.English;
        }
    }

    public static void SetLanguage(GameLanguages language)
    {
        Language = language;
        // The stored value lets InitLanguage skip detection on the next launch, provided it is
        // positive.
        PlayerPrefs.SetInt("Lng", (int)Language);
    }

    #endregion
    #region Sound
    
    private static void InitSound()
    {
        SoundEnabled = true;
        // A missing key defaults to on; only a stored 1 means on, and any other value means off.
        int sndInt = PlayerPrefs.GetInt("Snd", 1);
        SoundEnabled = sndInt == 1;
        SetAudioSound();
    }

    public static void SetSound(bool enabled)
    {
        SoundEnabled = enabled;
        PlayerPrefs.SetInt("Snd", SoundEnabled ? 1 : 0);
        SetAudioSound();
    }

    private static void SetAudioSound()
    {
        // Sets the global listener volume, so one switch mutes or restores all audio.
        AudioListener.volume = SoundEnabled ? 1f : 0f;
    }

    #endregion Sound
    #region Controls

    private static void InitControls()
    {
        // A missing key gives 1, which is Dynamic; the stored integer is cast straight to the
        // enum.
        int strInt = PlayerPrefs.GetInt("Ctrlt", 1);
        ControlType = (ControlTypes)strInt;
    }

    public static void SetControls(ControlTypes controlType)
    {
        ControlType = controlType;
        PlayerPrefs.SetInt("Ctrlt", (int)ControlType);
    }

    #endregion Controls

    #region screens loader and switcher

    public static void GoToMenu()
    {
        GameLife.GoToScreen((int)GameLifeScreenIndexes.Menu);
    }

    public static void GoToStory()
    {
        GameLife.GoToScreen((int)GameLifeScreenIndexes.Story);
    }

    public static void GoToLevel()
    {
        GameLife.GoToScreen((int)GameLifeScreenIndexes.Level);
    }

    public static void GoToStoryEnd()
    {
        GameLife.GoToScreen((int)GameLifeScreenIndexes.StoryEnd);
    }

    #endregion
    #region Analytics

    public static void AnalyticStartLevel()
    {
        Analytics.CustomEvent("Start level");
    }
    public static void AnalyticEndGame()
    {
        Analytics.CustomEvent("End game");
    }
    #endregion Analytics

    #region screens update iteration

    public static void OnScreenLoaded()
    {
        GameLife.OnScreenLoaded();
    }

    /// <summary>
    /// This static class receives no Unity messages, so a per-frame caller has to forward here; the
    /// frame time comes from Time.deltaTime.
    /// </summary>
    public static void Update()
    {
        GameLife.Update(Time.deltaTime);
    }

    #endregion 

    public static void OnGUI()
    {
        GameLife.OnGUI();
    }
}

public class UserStateData : FileManagedClass
{
    public int StatGamesPlayedTotal; //count of play current lvl launch level scene


    public int StatGiftCollectedTotal; //count of total collected gifts on all levels for all time
    public int StatGamesCompletedTotal; //count of total game restart commands runs


    /// <summary>
    /// It is left out of the save list, so it lasts only for the current session.
    /// </summary>
    public int CurrentGiftCollectedTotal; //count of total collected gifts on current level
    public int RecordGiftsCollectedTotal; //record gifts collected count on current level


    public UserStateData()
    {
        StatGamesPlayedTotal = 0;
        StatGiftCollectedTotal = 0;
        StatGamesCompletedTotal = 0;
        CurrentGiftCollectedTotal = 0;
        RecordGiftsCollectedTotal = 0;
    }

    public static UserStateData DefaultUser()
    {
        return new UserStateData();
    }

    #region Run methods

    /// <summary>
    /// Only the per-level counter resets; lifetime statistics and the record are kept.
    /// </summary>
    public void ResetBeforeRunLevel()
    {
        //init current level states if needed
        CurrentGiftCollectedTotal = 0;
    }

    #endregion

    #region framework

    /// <summary>
    /// The order defines the file layout, because LoadFromSaveData reads entries back purely by
    /// position, so any added, removed or reordered entry must change both methods at the same
    /// index. Positions 0, 1, 3 and 6 hold filler that loading reads and discards, and the random
    /// ones differ on every save.
    /// </summary>
    public override List<FileManagerData> ConvertToSaveData(bool fromLoad)
    {
        List<FileManagerData> datas = new List<FileManagerData>()
        {
            new FileManagerData(FileManagerTypes.Int32, MathHelpers.GetRandomNumber(10,98)), //for security garbage 
            new FileManagerData(FileManagerTypes.Single, MathHelpers.GetRandomNumber(99.999f,1983.33f)), //for security garbage 
            new FileManagerData(FileManagerTypes.Int32, StatGamesPlayedTotal),
            new FileManagerData(FileManagerTypes.String, "чё пялишься what"), //for security garbage 
            new FileManagerData(FileManagerTypes.Int32, StatGiftCollectedTotal),
            new FileManagerData(FileManagerTypes.Int32, StatGamesCompletedTotal),
            new FileManagerData(FileManagerTypes.Single, MathHelpers.GetRandomNumber(3.33f,83.83f)),
            new FileManagerData(FileManagerTypes.Int32, RecordGiftsCollectedTotal),
        };
        return datas;
    }


    public override void LoadFromSaveData(List<FileManagerData> datas)
    {
        int id = 0;
        // Each cast must match the type written at that position, so reading in another order
        // would fail the casts.
        int stub1 = (int)datas[id++].DataValue;
        float stub2 = (float)datas[id++].DataValue;

        StatGamesPlayedTotal = (int)datas[id++].DataValue;

        string stub3 = (string)datas[id++].DataValue;

        StatGiftCollectedTotal = (int)datas[id++].DataValue;
        StatGamesCompletedTotal = (int)datas[id++].DataValue;

        float stub4 = (float)datas[id++].DataValue;
        // Eight entries are read to match the eight written, so a shorter list would raise an
        // index error.
        RecordGiftsCollectedTotal = (int)datas[id++].DataValue;

    }


    #endregion
}
