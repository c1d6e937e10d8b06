/*
 * Shows Unity Ads when the scene starts, choosing the ad from the saved count of games played.
 * There is no ad before the first game, the long placement when the count is a multiple of ten,
 * and the short one otherwise. The full-screen ad is polled until ready and shown with the banner
 * hidden, and any known result then brings up the banner placement. Every step shares
 * _bannerPlacmentForView, which each entry method sets before starting its coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class BannerAds : MonoBehaviour
{
    public const string gameID = "YOUR_UNITY_GAME_ID";
    /// <summary>
    /// Both coroutines read this on every poll, so the method that wrote it last decides what they
    /// wait for and show.
    /// </summary>
    private string _bannerPlacmentForView;
    string bannerPlacementFast = "banneringame";
    string bannerPlacementShort = "banneringameshort";
    string bannerPlacementLong = "banneringamelong";

    void Start()
    {
        // A count of 0 returns here; otherwise the modulo test would pick the long ad, since 0 %
        // 10 is 0.
        if (RenlatiaLife.UserState.StatGamesPlayedTotal < 1)
        {
            return;
        }

        // For example, 20 games gives 20 % 10 == 0 and the long placement, while 7 gives the short
        // one.
        if (RenlatiaLife.UserState.StatGamesPlayedTotal % 10 == 0)
        {
            AdvLong();
        }
        else
        {
            AdvShort();
        }
    }

    /// <summary>
    /// Reached only from HandleShowResult, once a full-screen ad has closed.
    /// </summary>
    private void BannerPlay()
    {
        _bannerPlacmentForView = bannerPlacementFast;
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameID);
        }

        // Used only in the debug text; showing waits on IsReady in the coroutine.
        PlacementState placementState = Advertisement.GetPlacementState(_bannerPlacmentForView);
        StartCoroutine(ShowBannerWhenReady());

        // Replaces earlier text, and the coroutine appends to it later.
        DebugLogic.DebugString = "v: " + Advertisement.version + "; " +
                                 "isInitialized: " + Advertisement.isInitialized + "; " +
                                 "isSupported: " + Advertisement.isSupported + "; " +
                                 "PlacementState '" + _bannerPlacmentForView + "': " + placementState;
    }

    IEnumerator ShowBannerWhenReady()
    {
        // Polls twice a second with no time limit.
        while (!Advertisement.IsReady(_bannerPlacmentForView))
        {
            yield return new WaitForSeconds(0.5f);
        }

        Advertisement.Banner.Show(_bannerPlacmentForView);
        DebugLogic.DebugString += "   -->BANNER SHOW<--   ";
    }

    private void AdvShort()
    {
        _bannerPlacmentForView = bannerPlacementShort;
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameID);
        }

        PlacementState placementState = Advertisement.GetPlacementState(_bannerPlacmentForView);
        StartCoroutine(ShowAdvWhenReady());

        DebugLogic.DebugString = "v: " + Advertisement.version + "; " +
                                 "isInitialized: " + Advertisement.isInitialized + "; " +
                                 "isSupported: " + Advertisement.isSupported + "; " +
                                 "PlacementState '" + _bannerPlacmentForView + "': " + placementState;
    }

    private void AdvLong()
    {
        _bannerPlacmentForView = bannerPlacementLong;
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameID);
        }

        PlacementState placementState = Advertisement.GetPlacementState(_bannerPlacmentForView);
        StartCoroutine(ShowAdvWhenReady());

        DebugLogic.DebugString = "v: " + Advertisement.version + "; " +
                                 "isInitialized: " + Advertisement.isInitialized + "; " +
                                 "isSupported: " + Advertisement.isSupported + "; " +
                                 "PlacementState '" + _bannerPlacmentForView + "': " + placementState;
    }


    IEnumerator ShowAdvWhenReady()
    {
        while (!Advertisement.IsReady(_bannerPlacmentForView))
        {
            yield return new WaitForSeconds(0.5f);
        }

        // Removes any banner still on screen before the full-screen ad.
        Advertisement.Banner.Hide(true);

        ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show(_bannerPlacmentForView, options);

        DebugLogic.DebugString += "   -->BANNER SHOW START<--   ";
    }

    private void HandleShowResult(ShowResult result)
    {
        // Skipped, Finished and Failed all lead to the banner, and only an unlisted value does
        // nothing.
        switch (result)
        {
            case ShowResult.Skipped:
                BannerPlay();
                break;
            case ShowResult.Finished:
                BannerPlay();
                break;
            case ShowResult.Failed:
                DebugLogic.DebugString += "   -->BANNER SHOW Failed<--   ";
                BannerPlay();
                break;
            default:
                break; 
        }
    }
}
