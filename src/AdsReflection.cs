using System;
using UnityEngine.Events;

public class AdsReflection{

    public static void AddInterstitialCloseAction(UnityAction _callback)
    {
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var method = adsRoot.GetMethod("InterstitialCloseAddAction");
        if (method == null)
            return;
        method.Invoke(null, new object[] { _callback });
#endif

    }

    public static void RemoveInterstitialCloseAction(UnityAction _callback)
    {
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var method = adsRoot.GetMethod("InterstitialCloseRemoveAction");
        if (method == null)
            return;
        method.Invoke(null, new object[] { _callback });
#endif

    }

    public static void AddRewardCompleteAction(UnityAction _callback)
    {
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var method = adsRoot.GetMethod("RewardCompleteAddAction");
        if (method == null)
            return;
        method.Invoke(null, new object[] { _callback });
#endif
    }

    public static void RemoveRewardCompleteAction(UnityAction _callback)
    {
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var method = adsRoot.GetMethod("RewardCompleteRemoveAction");
        if (method == null)
            return;
        method.Invoke(null, new object[] { _callback });
#endif
    }


    /// <summary>
    /// 是否有激励视频可以播放
    /// </summary>
    /// <returns></returns>
    public static bool IsAvailableReward()
    {
#if UNITY_EDITOR
        return false;
#else

        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return false;
        var method = adsRoot.GetMethod("IsAvailableReward");
        if (method == null)
            return false;
        return (bool)method.Invoke(null, null);

#endif
    }

    /// <summary>
    /// 是否有插屏视频可以播放
    /// </summary>
    public static bool IsAvailableInterstitial()
    {
#if UNITY_EDITOR
        return false;
#else
        bool returnValue = false;

        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return false;
        var method = adsRoot.GetMethod("IsAvailableInterstitial");
        if (method == null)
            return false;
        returnValue = (bool)method.Invoke(null, null);
        UnityEngine.Debug.Log("[isCanShow ----- ]" + returnValue);
        return returnValue;
        
#endif
    }

    public static void ShowInter()
    {
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var method = adsRoot.GetMethod("ShowInterstitialAds");
        if (method == null)
            return;
        method.Invoke(null, null);
#endif
    }

    public static void ShowReward()
    {
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var method = adsRoot.GetMethod("ShowRewardAds");
        if (method == null)
            return;
        method.Invoke(null, null);
#endif
    }

    /// <summary>
    /// 初始化自研SDK
    /// </summary>
    public static void InitAds()
    { 
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var method = adsRoot.GetMethod("InitAdsSDK");
        if (method == null)
            return;
        method.Invoke(null, null);
#endif
    }

}
