using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace IxradexFramework
{
    public enum GameLanguages
    {
        Russian = 1,
        English = 2
    }

    /// <summary>
    /// The life of the game's screens: the current screen's back handler, screen changes and the
    /// application's pauses.
    /// </summary>
    public class GameLife
    {
        private Action _onBackPress;
        private Texture2D _loadingImage;
        private bool _screenLoading;

        public bool IsPaused { get; private set; }

        public void Init(string loadingImagePath)
        {
            _loadingImage = Resources.Load(loadingImagePath, typeof(Texture2D)) as Texture2D;
        }

        /// <summary>
        /// A new screen sets its back handler; back is not taken until it reports itself loaded.
        /// </summary>
        public void ScreenInit(Action onBackPress)
        {
            _onBackPress = onBackPress;
            _screenLoading = true;
        }

        /// <summary>
        /// Escape is the phone's back button.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (_screenLoading || _onBackPress == null)
            {
                return;
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _onBackPress();
            }
        }

        public void GoToScreen(int screenIndex)
        {
            _screenLoading = true;
            SceneManager.LoadScene(screenIndex);
        }

        public void OnScreenLoaded()
        {
            _screenLoading = false;
        }

        /// <summary>
        /// Nothing is drawn over the screens here: each screen's LoadingImgUI covers it while it loads.
        /// </summary>
        public void OnGUI()
        {
        }

        public void OnApplicationPause(bool pausing)
        {
            IsPaused = pausing;
        }
    }
}
