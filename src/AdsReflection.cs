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
        var way = adsRoot.GetMethod("InterstitialCloseAddAction");
        if (way == null)
            return;
        way.Invoke(null, new object[] { _callback });
#endif

    }

    public static void RemoveInterstitialCloseAction(UnityAction _callback)
    {
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var way = adsRoot.GetMethod("InterstitialCloseRemoveAction");
        if (way == null)
            return;
        way.Invoke(null, new object[] { _callback });
#endif

    }

    public static void AddRewardCompleteAction(UnityAction _callback)
    {
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var way = adsRoot.GetMethod("RewardCompleteAddAction");
        if (way == null)
            return;
        way.Invoke(null, new object[] { _callback });
#endif
    }

    public static void RemoveRewardCompleteAction(UnityAction _callback)
    {
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var way = adsRoot.GetMethod("RewardCompleteRemoveAction");
        if (way == null)
            return;
        way.Invoke(null, new object[] { _callback });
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

        bool returnValue = false;

        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return false;
        var way = adsRoot.GetMethod("IsAvailableReward");
        if (way == null)
            return false;
        returnValue = (bool)way.Invoke(null, null);

        return returnValue;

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
        var way = adsRoot.GetMethod("IsAvailableInterstitial");
        if (way == null)
            return false;
        returnValue = (bool)way.Invoke(null, null);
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
        var way = adsRoot.GetMethod("ShowInterstitialAds");
        if (way == null)
            return;
        way.Invoke(null, null);
#endif
    }

    public static void ShowReward()
    {
#if UNITY_EDITOR
#else
        var adsRoot = Type.GetType("AdsMethod.AdsRoot");
        if (adsRoot == null)
            return;
        var way = adsRoot.GetMethod("ShowRewardAds");
        if (way == null)
            return;
        way.Invoke(null, null);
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
        var way = adsRoot.GetMethod("InitAdsSDK");
        if (way == null)
            return;
        way.Invoke(null, null);
#endif
    }

}
