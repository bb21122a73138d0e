/*
 * Wraps a native Android ad SDK behind one MonoBehaviour that survives scene loads. The first
 * instance keeps itself as instance, gets two Java singletons in Awake and calls initAds with the
 * current activity. Show and availability methods forward straight to the Java AdsManager object,
 * passing the activity and, in some overloads, an id index or a scene string. Results come back as
 * string messages to Callback, which maps each known message to a UnityAction field, so callers
 * subscribe to those fields rather than read return values. Start later reads a channel track
 * token from ApplicationTools and passes it to a deep-conversion init call.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Object = System.Object;

namespace PELRINO
{
    public class AdsManager : MonoBehaviour
    {
        /// <summary>
        /// Set only by the first Awake; FakeAds also raises this object's actions through it.
        /// </summary>
        public static AdsManager instance;


        /// <summary>
        /// Raised by GetIDCallback with the id string it receives.
        /// </summary>
        public UnityAction<string> onGetAdvertismentID;

        /// <summary>
        /// False until Callback receives INIT_SUCCEED; INIT_FAIL sets it back to false.
        /// </summary>
        private bool isInitAdsSucceed;


        /// <summary>
        /// Java-side singleton that every ad request and query below is sent to.
        /// </summary>
        private AndroidJavaObject AndroidAdsManager = null;
        /// <summary>
        /// Read only in Start, to get the channel track token.
        /// </summary>
        private AndroidJavaObject ApplicationTools = null;


        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                // The manager from an earlier load lives on; this copy goes.
                Destroy(gameObject);
                return;
            }

            // Keeps the manager, its Java handles and its subscribed actions across scene loads.
            DontDestroyOnLoad(this.gameObject);

            // Obtained through the Java class's static instance method; every later ad call reuses
            // this one Java object.
            AndroidAdsManager =
                new AndroidJavaClass("com.velriria.ads.AdsManager").CallStatic<AndroidJavaObject>("instance");

            ApplicationTools =
                new AndroidJavaClass("com.velriria.ads.ApplicationTools").CallStatic<AndroidJavaObject>(
                    "getInstance");


            // Runs right after both Java objects are fetched, so initAds is sent before Start.
            Init();
        }


        private void Start()
        {
            // Delayed by 5 units of TimerSchedule and tied to this object. Because of the null
            // check, a missing tools object only logs an error.
            TimerSchedule.Schedule(this, 5, () =>
            {
                if (ApplicationTools != null)
                {
                    // CallStatic on an object instance calls the static getChannelTrack of that
                    // object's Java class.
                    string trackToken = ApplicationTools.CallStatic<string>("getChannelTrack");
                    Debug.Log("current channel trackToken ==== " + trackToken);
                    com.adjust.sdk.Adjust.instance.InitAdjustWithDeepConversion("YOUR_ADJUST_APP_TOKEN", 1, 0, 0, 0, 0, true, trackToken);
                }
                else
                {
                    Debug.LogError("获取tools对象异常");
                }
            });
        }

     
        /// <summary>
        /// 广告是否初始化成功
        /// </summary>
        /// <returns></returns>
        public bool IsAdsInitSucceed()
        {
            // Reflects only the last INIT message that Callback delivered.
            return isInitAdsSucceed;
        }


        /// <summary>
        /// 获取客户端所在国家
        /// </summary>
        /// <returns>The country.</returns>
        public string GetIPAddress()
        {
            // Returns the country string from the Java getRealCountry call, not an address.
            return AndroidAdsManager.Call<string>("getRealCountry");
        }

        /// <summary>
        /// 初始化广告组件
        /// </summary>
        public void Init()
        {
            Debug.Log("初始化广告");

            if (AndroidAdsManager != null)
            {
                // Nothing comes back here; isInitAdsSucceed changes only when Callback later
                // receives INIT_SUCCEED or INIT_FAIL.
                AndroidAdsManager.Call("initAds", AndroidManager.GetCurrentlyActivity());
            }
            else
            {
                Debug.LogError("聚合初始化异常");
            }
        }

        /// <summary>
        /// 检查当前GDPR状态
        /// </summary>
        /// <returns></returns>
        public bool CheckGdprStatus()
        {
            return AndroidAdsManager.Call<bool>("getGDPRStatus");
        }
        
        /// <summary>
        /// Callback compares incoming messages with these strings. They must match the native
        /// side's messages exactly, character for character.
        /// </summary>
        private const string INIT_SUCCEED = "INIT_SUCCEED";
        private const string INIT_FAIL = "INIT_FAIL";
        private const string NEED_SHOW_GDPR = "NEED_SHOW_GDPR";

        private const string SPLASH_REQUEST = "SPLASH_REQUEST";
        private const string SPLASH_LOADED = "SPLASH_LOADED";
        private const string SPLASH_FAILED = "SPLASH_FAILED";
        private const string SPLASH_IMPRESSION = "SPLASH_IMPRESSION";

        private const string BANNER_IMPRESSION = "BANNER_IMPRESSION";
        private const string BANNER_CLICK = "BANNER_CLICK";
        private const string BANNER_FAILED = "BANNER_FAILED";

        private const string INTERSTITIAL_REQUESTING = "INTERSTITIAL_REQUESTING";
        private const string INTERSTITIAL_LOADED = "INTERSTITIAL_LOADED";
        private const string INTERSTITIAL_FAILED = "INTERSTITIAL_FAILED";
        private const string INTERSTITIAL_OPEN = "INTERSTITIAL_OPEN";
        private const string INTERSTITIAL_CLOSE = "INTERSTITIAL_CLOSE";
        private const string INTERSTITIAL_CLICK = "INTERSTITIAL_CLICK";

        private const string REWARD_REQUESTING = "REWARD_REQUESTING";
        private const string REWARD_LOADED = "REWARD_LOADED";
        private const string REWARD_FAILED = "REWARD_FAILED";
        private const string REWARD_OPEN = "REWARD_OPEN";
        private const string REWARD_CLOSE = "REWARD_CLOSE";
        private const string REWARD_PLAY_ERROR = "REWARD_PLAY_ERROR";
        private const string REWARD_COMPLETE = "REWARD_COMPLETE";
        private const string REWARD_CLICK = "REWARD_CLICK";

        /// <summary>
        /// All actions below are null until subscribed and are invoked with ?., so an action with
        /// no subscribers is skipped without error.
        /// </summary>
        public UnityAction onInitAdsSucceed;
        public UnityAction onInitAdsFailed;

        //splash
        public UnityAction onSplashRequest;
        /// <summary>
        /// Raised for SPLASH_FAILED.
        /// </summary>
        public UnityAction onSplashLoadedFailed;
        public UnityAction onSplashLoaded;
        public UnityAction onSplashImpression;
        //banner
        public UnityAction onBannerImpression;
        /// <summary>
        /// Raised for BANNER_FAILED.
        /// </summary>
        public UnityAction onBannerLoadedFailed;
        public UnityAction onBannerClick;
        //interstitial
        public UnityAction onInterstitialRequest;
        /// <summary>
        /// Raised for INTERSTITIAL_LOADED, and by FakeAds after its simulated reload delay.
        /// </summary>
        public UnityAction onInterstitialLoaded;
        public UnityAction onInterstitialLoadedFailed;
        public UnityAction onInterstitialClick;
        public UnityAction onInterstitialOpen;
        public UnityAction onInterstitialClose;
        
        //reward
        public UnityAction onRewardRequest;
        /// <summary>
        /// FakeAds also raises this after a reward video is closed.
        /// </summary>
        public UnityAction onRewardLoaded;
        /// <summary>
        /// Raised for REWARD_FAILED.
        /// </summary>
        public UnityAction onRewardLoadFialed;
        public UnityAction onRewardOpen;
        public UnityAction onRewardClick;
        public UnityAction onRewardPlayError;
        /// <summary>
        /// Raised for REWARD_CLOSE, and by FakeAds when a video is closed before its countdown
        /// ends.
        /// </summary>
        public UnityAction onRewardInterrupt;
        public UnityAction onRewardComplete;


        public UnityAction<string> onImpressionDataCallback;
        /// <summary>
        /// Logs the raw data string and forwards it unparsed to onImpressionDataCallback.
        /// </summary>
        public void ImpressionCallback(string data)
        {
            Debug.Log("用户级别的数据返回" + data);
            onImpressionDataCallback?.Invoke(data);
        }

     
        /// <summary>
        /// 原生SDK返回的回调
        /// </summary>
        /// <param name="message">状态.</param>
        public void Callback(String message)
        {
            // Each known message raises its matching action. An unknown or null message matches no
            // case and does nothing.
            switch (message)
            {
                // The flag is set before the action runs, so handlers already see IsAdsInitSucceed
                // return true.
                case INIT_SUCCEED:
                    isInitAdsSucceed = true;
                    onInitAdsSucceed?.Invoke();
                    break;

                case INIT_FAIL:
                    isInitAdsSucceed = false;
                    onInitAdsFailed?.Invoke();
                    break;

                case SPLASH_REQUEST:
                    onSplashRequest?.Invoke();
                    break;
            
                case SPLASH_LOADED:
                    onSplashLoaded?.Invoke();
                    break;
                case SPLASH_FAILED:
                    onSplashLoadedFailed?.Invoke();
                    break;
                case SPLASH_IMPRESSION:
                    onSplashImpression?.Invoke();
                    break;

                case BANNER_IMPRESSION:
                    onBannerImpression?.Invoke();
                    break;
                case BANNER_FAILED:
                    onBannerLoadedFailed?.Invoke();
                    break;
                case BANNER_CLICK:
                    onBannerClick?.Invoke();
                    break;
                case INTERSTITIAL_REQUESTING:
                    onInterstitialRequest?.Invoke();
                    break;
                case INTERSTITIAL_LOADED:
                    onInterstitialLoaded?.Invoke();
                    break;
                case INTERSTITIAL_FAILED:
                    onInterstitialLoadedFailed?.Invoke();
                    break;
                case INTERSTITIAL_OPEN:
                    onInterstitialOpen?.Invoke();
                    break;
                case INTERSTITIAL_CLICK:
                    onInterstitialClick?.Invoke();
                    break;
                case INTERSTITIAL_CLOSE:
                    onInterstitialClose?.Invoke();
                    break;
                case REWARD_REQUESTING:
                    onRewardRequest?.Invoke();
                    break;
                case REWARD_LOADED:
                    onRewardLoaded?.Invoke();
                    break;
                case REWARD_FAILED:
                    onRewardLoadFialed?.Invoke();
                    break;
                case REWARD_OPEN:
                    onRewardOpen?.Invoke();
                    break;
                case REWARD_PLAY_ERROR:
                    onRewardPlayError?.Invoke();
                    break;
                case REWARD_CLICK:
                    onRewardClick?.Invoke();
                    break;
                // REWARD_CLOSE is routed to onRewardInterrupt; no other message raises that action
                // here.
                case REWARD_CLOSE:
                    onRewardInterrupt?.Invoke();
                    break;
                case REWARD_COMPLETE:
                    onRewardComplete?.Invoke();
                    break;
            }


        }

        
        #region SplashAd开屏广告
        /// <summary>
        /// 加载并且展示 Splash 广告
        /// </summary>
        /// <param name="isTop">是否希望顶部显示</param>
        public void LoadSplash(bool isTop = false)
        {
            // isTop is passed to the native call unchanged and is false by default.
            AndroidAdsManager.Call("loadSplash", AndroidManager.GetCurrentlyActivity(), isTop);
        }
        
        /// <summary>
        /// 展示 Splash 广告
        /// </summary>
        public void ShowSplash()
        {
            AndroidAdsManager.Call("showSplash", AndroidManager.GetCurrentlyActivity());
        }

        #endregion

        #region BannerAd横幅
        
        /// <summary>
        /// 展示 Banner
        /// </summary>
        /// <param name="isTop">是否希望顶部显示</param>
        public void ShowBanner(bool isTop = false)
        {
            AndroidAdsManager.Call("showBanner", AndroidManager.GetCurrentlyActivity(), isTop);
        }

        /// <summary>
        /// 隐藏 Banner
        /// </summary>
        public void HideBanenr()
        {
            // Unlike showBanner, this sends no activity.
            AndroidAdsManager.Call("hideBanner");
        }
        
        #endregion

        #region InterstitialAd插屏
        /// <summary>
        /// 插屏广告是否已准备好
        /// 0播放异常可忽略
        /// </summary>
        /// <returns></returns>
        public bool IsAvailableInterstitial()
        {
            return AndroidAdsManager.Call<bool>("hasInterstitial", AndroidManager.GetCurrentlyActivity());
        }
        
        /// <summary>
        /// 插屏广告是否已准备好
        /// 0播放异常可忽略
        /// </summary>
        /// <param name="id">广告id索引</param>
        /// <returns></returns>
        public bool IsAvailableInterstitial(int id)
        {
            // Same native query as the parameterless overload, with an id index added.
            return AndroidAdsManager.Call<bool>("hasInterstitial", AndroidManager.GetCurrentlyActivity(), id);
        }

        /// <summary>
        /// 播放插屏广告
        /// </summary>
        public void ShowInterstitial()
        {
            AndroidAdsManager.Call("showInterstitial", AndroidManager.GetCurrentlyActivity());
        }

        /// <summary>
        /// 播放插屏广告
        /// </summary>
        /// <param name="id">广告id索引</param>
        public void ShowInterstitial(int id)
        {
            // The int and string overloads use the same Java method name. The Java overload that
            // runs follows the argument's type: int here, String in the scene version.
            AndroidAdsManager.Call("showInterstitial", AndroidManager.GetCurrentlyActivity(), id);
        }
        
        /// <summary>
        /// 播放插屏广告
        /// </summary>
        /// <param name="scenes">投放场景标识符</param>
        public void ShowInterstitial(string scenes)
        {
            // Sends a scene identifier string instead of an id index.
            AndroidAdsManager.Call("showInterstitial", AndroidManager.GetCurrentlyActivity(),scenes);
        }
        #endregion

        #region RewardVideoAd
        /// <summary>
        /// 激励视频是否已准备好
        /// 0播放异常可忽略
        /// </summary>
        /// <returns></returns>
        public bool IsAvailableRewardVideo()
        {
            return AndroidAdsManager.Call<bool>("hasRewardVideo", AndroidManager.GetCurrentlyActivity());
        }
        /// <summary>
        /// 激励视频是否已准备好
        /// 0播放异常可忽略
        /// </summary>
        /// <param name="id">广告id索引</param>
        /// <returns></returns>
        public bool IsAvailableRewardVideo(int id)
        {
            // Same native query as the parameterless overload, with an id index added.
            return AndroidAdsManager.Call<bool>("hasRewardVideo", AndroidManager.GetCurrentlyActivity(), id);
        }
        
        /// <summary>
        /// 自定义参数激励视频
        /// </summary>
        public void ShowRewardVideoVerify(string customString)
        {
        }

        /// <summary>
        /// 播放激励视频
        /// </summary>
        public void ShowRewardVideo()
        {
            AndroidAdsManager.Call("showRewardVideo", AndroidManager.GetCurrentlyActivity());
        }
        public void ShowRewardVideo(string scenes)
        {
            // As with interstitials, the string and int overloads reach different Java overloads
            // of showRewardVideo.
            AndroidAdsManager.Call("showRewardVideo", AndroidManager.GetCurrentlyActivity(),scenes);
        }
       
        public void ShowRewardVideo(int id)
        {
            AndroidAdsManager.Call("showRewardVideo", AndroidManager.GetCurrentlyActivity(), id);
        }
      


        #endregion



     
  


        /// <summary>
        /// 安卓传过来的回调
        /// </summary>
        /// <param name="id"></param>
        private void GetIDCallback(string id)
        {
            // Does nothing when no one has subscribed to onGetAdvertismentID.
            onGetAdvertismentID?.Invoke(id);
        }

        /// <summary>
        ///  In order to obtain the IDFA, it requires that NSUserTracking UsageDescription be added to MainInfo.plist to explain to the user why you’re asking for permission.
        /// </summary>
        /// <returns></returns>
        public string GetIOSIDFA()
        {
            return string.Empty;
        }
        
        #region 地区法规相关
        
        /// <summary>
        /// 是否同意各类地区性法规
        /// </summary>
        /// <param name="isAuthorization"></param>
        public void AgreeGDPR(bool isAuthorization)
        {
            // Sends the consent flag to agreeGDPR without an activity.
            AndroidAdsManager.Call("agreeGDPR", isAuthorization);
        }

        /// <summary>
        /// 儿童隐私 Children's Online Privacy Protection Act
        /// </summary>
        /// <param name="state"></param>
        public void AgreeCOPPA(bool state)
        {
            // Sends the state flag to agreeCOPPA without an activity.
            AndroidAdsManager.Call("agreeCOPPA", state);
        }

        #endregion
    }

}
