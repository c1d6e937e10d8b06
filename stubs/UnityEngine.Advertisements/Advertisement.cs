// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network. Initialize marks it
// initialized, a placement is ready once it is, Show answers Skipped, and the banner keeps its
// state; each ad asked for is written to standard error, as a device's log would show it.
// Not Unity's code.
using System;

namespace UnityEngine.Advertisements
{
    public enum PlacementState
    {
        Ready,
        NotAvailable
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static string version => "stand-in";
        public static bool isSupported => false;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        public static PlacementState GetPlacementState(string placementId) => isInitialized ? PlacementState.Ready : PlacementState.NotAvailable;

        public static bool IsReady(string placementId) => isInitialized;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.Error.WriteLine("ad: show " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Skipped);
        }

        public static class Banner
        {
            public static bool IsShowing { get; private set; }

            public static void Show(string placementId)
            {
                IsShowing = true;
                Console.Error.WriteLine("ad: banner " + placementId);
            }

            public static void Hide(bool destroy)
            {
                IsShowing = false;
            }
        }
    }
}
