// Stand-in for com.velriria.ads.AdsManager, the Java side of the ad network: init, splash, banner,
// interstitial and reward video. It answers through UnitySendMessage to the GameObject "AdsManager"
// (method "Callback", "GetIDCallback" for the advertising id, and "ImpressionCallback" with the
// format and placement of each ad shown, as JSON) and prints what it does.
using System;
using System.Text.Json;
using android.app;
using com.unity3d.player;
using UnityEngine;

namespace com.velriria.ads
{
    public class AdsManager
    {
        static readonly AdsManager single = new AdsManager();

        // Settings (tests may change them).
        public string country;
        public bool noFill;         // every load fails
        public bool initFails;      // initAds answers INIT_FAIL
        public bool rewardSkipped;  // reward videos are closed before the end (REWARD_CLOSE)

        // State.
        public bool initialized;
        public string advertisingId;
        public bool gdprConsent;
        public bool coppa;
        public bool splashLoaded;
        public bool splashTop;
        public bool bannerShown;
        public bool bannerTop;
        public bool interstitialLoaded;
        public bool rewardLoaded;
        public int splashShows;
        public int interstitialShows;
        public int rewardShows;
        public string lastPlacement;    // id or scene of the last show, "" when none was given

        AdsManager()
        {
            ResetState();
        }

        internal void ResetState()
        {
            country = "US";
            noFill = false;
            initFails = false;
            rewardSkipped = false;
            initialized = false;
            advertisingId = Guid.NewGuid().ToString();
            gdprConsent = false;
            coppa = false;
            splashLoaded = false;
            splashTop = false;
            bannerShown = false;
            bannerTop = false;
            interstitialLoaded = false;
            rewardLoaded = false;
            splashShows = 0;
            interstitialShows = 0;
            rewardShows = 0;
            lastPlacement = "";
        }

        public static AdsManager instance()
        {
            return single;
        }

        public void initAds(Activity activity)
        {
            if (initFails)
            {
                Print("init failed");
                Send("INIT_FAIL");
                return;
            }
            initialized = true;
            Print("init succeeded, advertising id " + advertisingId);
            Send("INIT_SUCCEED");
            UnityPlayer.UnitySendMessage("AdsManager", "GetIDCallback", advertisingId);
            if (!interstitialLoaded)
            {
                LoadInterstitial();
            }
            if (!rewardLoaded)
            {
                LoadReward();
            }
        }

        public string getRealCountry()
        {
            Print("country " + country);
            return country;
        }

        public bool getGDPRStatus()
        {
            Print("GDPR consent " + gdprConsent);
            return gdprConsent;
        }

        public void agreeGDPR(bool isAuthorization)
        {
            gdprConsent = isAuthorization;
            Print("GDPR consent set to " + isAuthorization);
        }

        public void agreeCOPPA(bool state)
        {
            coppa = state;
            Print("COPPA set to " + state);
        }

        // Splash

        public void loadSplash(Activity activity, bool isTop)
        {
            Print("load splash" + (isTop ? " (top)" : ""));
            Send("SPLASH_REQUEST");
            if (!initialized || noFill)
            {
                splashLoaded = false;
                Print("splash failed to load");
                Send("SPLASH_FAILED");
                return;
            }
            splashLoaded = true;
            splashTop = isTop;
            Send("SPLASH_LOADED");
        }

        public void showSplash(Activity activity)
        {
            if (!splashLoaded)
            {
                Print("no splash loaded, nothing shown");
                return;
            }
            splashLoaded = false;
            splashShows++;
            Print("splash shown");
            Send("SPLASH_IMPRESSION");
            SendImpression("splash", splashTop ? "top" : "bottom");
        }

        // Banner

        public void showBanner(Activity activity, bool isTop)
        {
            if (!initialized || noFill)
            {
                Print("banner failed to load");
                Send("BANNER_FAILED");
                return;
            }
            bannerShown = true;
            bannerTop = isTop;
            Print("banner shown at the " + (isTop ? "top" : "bottom"));
            Send("BANNER_IMPRESSION");
            SendImpression("banner", isTop ? "top" : "bottom");
        }

        public void hideBanner()
        {
            bannerShown = false;
            Print("banner hidden");
        }

        // Interstitial

        public bool hasInterstitial(Activity activity)
        {
            return interstitialLoaded;
        }

        public bool hasInterstitial(Activity activity, int id)
        {
            return interstitialLoaded;
        }

        public void showInterstitial(Activity activity)
        {
            ShowInterstitial("");
        }

        public void showInterstitial(Activity activity, int id)
        {
            ShowInterstitial(id.ToString());
        }

        public void showInterstitial(Activity activity, string scenes)
        {
            ShowInterstitial(scenes);
        }

        void ShowInterstitial(string placement)
        {
            if (!interstitialLoaded)
            {
                Print("no interstitial loaded");
                Send("INTERSTITIAL_FAILED");
                return;
            }
            interstitialLoaded = false;
            interstitialShows++;
            lastPlacement = placement;
            Print("interstitial shown " + placement);
            Send("INTERSTITIAL_OPEN");
            SendImpression("interstitial", placement);
            Send("INTERSTITIAL_CLOSE");
            LoadInterstitial();
        }

        void LoadInterstitial()
        {
            Send("INTERSTITIAL_REQUESTING");
            if (noFill)
            {
                Print("interstitial failed to load");
                Send("INTERSTITIAL_FAILED");
                return;
            }
            interstitialLoaded = true;
            Print("interstitial loaded");
            Send("INTERSTITIAL_LOADED");
        }

        // Reward video

        public bool hasRewardVideo(Activity activity)
        {
            return rewardLoaded;
        }

        public bool hasRewardVideo(Activity activity, int id)
        {
            return rewardLoaded;
        }

        public void showRewardVideo(Activity activity)
        {
            ShowReward("");
        }

        public void showRewardVideo(Activity activity, int id)
        {
            ShowReward(id.ToString());
        }

        public void showRewardVideo(Activity activity, string scenes)
        {
            ShowReward(scenes);
        }

        void ShowReward(string placement)
        {
            if (!rewardLoaded)
            {
                Print("no reward video loaded");
                Send("REWARD_PLAY_ERROR");
                return;
            }
            rewardLoaded = false;
            rewardShows++;
            lastPlacement = placement;
            Print("reward video shown " + placement + (rewardSkipped ? ", closed before the end" : ", watched to the end"));
            Send("REWARD_OPEN");
            SendImpression("reward_video", placement);
            Send(rewardSkipped ? "REWARD_CLOSE" : "REWARD_COMPLETE");
            LoadReward();
        }

        void LoadReward()
        {
            Send("REWARD_REQUESTING");
            if (noFill)
            {
                Print("reward video failed to load");
                Send("REWARD_FAILED");
                return;
            }
            rewardLoaded = true;
            Print("reward video loaded");
            Send("REWARD_LOADED");
        }

        static void Send(string message)
        {
            UnityPlayer.UnitySendMessage("AdsManager", "Callback", message);
        }

        static void SendImpression(string format, string placement)
        {
            UnityPlayer.UnitySendMessage("AdsManager", "ImpressionCallback", JsonSerializer.Serialize(new { format, placement }));
        }

        static void Print(string text)
        {
            Debug.Log("[ads] " + text);
        }
    }
}
