/*
 * Gives game code static shortcuts to the ads manager singleton: initialization, availability
 * checks, showing an interstitial or rewarded ad, and setting the close and reward callbacks. The
 * Add methods replace the whole callback list, so each event holds at most the callback added
 * last.
 */
using UnityEngine;
using UnityEngine.Events;

namespace AdsMethod
{
    public class AdsRoot
    {
        public static void InterstitialCloseAddAction(UnityAction _callback)
        {
            // Clearing first drops any callback that earlier code attached. Adding the same
            // callback twice still leaves only one.
            PELRINO.AdsManager.instance.onInterstitialClose = null;
            PELRINO.AdsManager.instance.onInterstitialClose += _callback;
        }

        public static void InterstitialCloseRemoveAction(UnityAction _callback)
        {
            // Removing a callback that is not currently attached leaves the delegate unchanged.
            PELRINO.AdsManager.instance.onInterstitialClose -= _callback;
        }

        public static void RewardCompleteAddAction(UnityAction _callback)
        {
            // Uses the same replace-then-add pattern as InterstitialCloseAddAction, so only the
            // newest reward callback is kept.
            PELRINO.AdsManager.instance.onRewardComplete = null;
            PELRINO.AdsManager.instance.onRewardComplete += _callback;
        }
        public static void RewardCompleteRemoveAction(UnityAction _callback)
        {
            PELRINO.AdsManager.instance.onRewardComplete -= _callback;
        }


        public static bool IsAvailableInterstitial()
        {
            return PELRINO.AdsManager.instance.IsAvailableInterstitial();
        }

        public static bool IsAvailableReward()
        {
            return PELRINO.AdsManager.instance.IsAvailableRewardVideo();
        }
        public static void ShowInterstitialAds()
        {
            PELRINO.AdsManager.instance.ShowInterstitial();
        }
        public static void ShowRewardAds()
        {
            PELRINO.AdsManager.instance.ShowRewardVideo();
        }

        public static void InitAdsSDK()
        {
            PELRINO.AdsManager.instance.Init();
        }
    }
}
