// The SDK samples' scenes, built in code from the real classes with their fields wired as the
// scenes hold them: Main (the sample menu, with the AdsManager that lives on), SplashAdSample,
// AdsSample, AnalyticsSample and CommonUtilsSample.
using PELRINO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Each scene is registered as a lambda that builds it when it is loaded. AnalyticsSample and
    /// CommonUtilsSample get one object with their component and nothing wired.
    /// </summary>
    static void RegisterSdk()
    {
        Engine.RegisterScene("Main", () =>
        {
            GameObject cam = new GameObject("Main Camera", typeof(Camera));
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            new GameObject("EventSystem", typeof(EventSystem));
            // As in the Game scene, this object is named AdsManager so the ad network's
            // UnitySendMessage callbacks can reach it.
            new GameObject("AdsManager", typeof(AdsManager));
            new GameObject("Main", typeof(Main));
        });
        Engine.RegisterScene("SplashAdSample", () =>
        {
            GameObject root = new GameObject("SplashADSample");
            GameObject dialog = SdkChild(root, "GDPRDialog");
            // The GDPR dialog starts inactive. Its two buttons call OnClickGDPRBtn with true for
            // agree and false for disagree, through lambdas that capture splash once it is
            // assigned.
            dialog.SetActive(false);
            SdkChild(dialog, "Message").AddComponent<Text>().text = "GDPR consent";
            SplashADSample splash = root.AddComponent<SplashADSample>();
            splash.GDPRDialog = dialog;
            SdkBtn(dialog, "AgreeBtn", () => splash.OnClickGDPRBtn(true));
            SdkBtn(dialog, "DisagreeBtn", () => splash.OnClickGDPRBtn(false));
            splash.splashAD = SdkChild(root, "SplashAD");
            splash.skipBtn = SdkBtn(root, "SkipBtn", splash.OnClickSkipBtn);
            // After the splash sample, the next scene to load is AdsSample.
            splash.nextSceneName = "AdsSample";
        });
        Engine.RegisterScene("AdsSample", () =>
        {
            GameObject root = new GameObject("AdsSample");
            AdsSample ads = root.AddComponent<AdsSample>();
            ads.coinText = SdkChild(root, "CoinText").AddComponent<Text>();
            ads.coinText.text = "金币数量:0";
            ads.bannerBtn = SdkBtn(root, "BannerBtn", ads.OnClickShowBanner);
            ads.hideBannerBtn = SdkBtn(root, "HideBannerBtn", ads.OnClickHideBanner);
            // Of the ad buttons, only the banner button starts interactable; hide banner,
            // interstitial and reward video start disabled.
            ads.hideBannerBtn.interactable = false;
            ads.interstitialBtn = SdkBtn(root, "InterstitialBtn", ads.OnClickShowInterstitialBtn);
            ads.interstitialBtn.interactable = false;
            ads.rewardVideoBtn = SdkBtn(root, "RewardVideoBtn", ads.OnClickShowRewardVideoBtn);
            ads.rewardVideoBtn.interactable = false;
            // The floating ad button gets an empty action, so clicking it does nothing.
            ads.floatingAdBtn = SdkBtn(root, "FloatingAdBtn", () => { });
            ads.topToggleBtn = SdkChild(root, "TopToggle").AddComponent<Toggle>();
            ads.topToggleBtn.isOn = false;
            SdkBtn(root, "AdjustBtn", ads.initAdjustWithAndroid);
        });
        Engine.RegisterScene("AnalyticsSample", () => new GameObject("AnalyticsSample", typeof(AnalyticsSample)));
        Engine.RegisterScene("CommonUtilsSample", () => new GameObject("CommonUtilsSample", typeof(CommonUtilsSample)));
    }

    /// <summary>
    /// A new object sits at the world origin, and parenting it with worldPositionStays false keeps
    /// that zero as its local position. So every SdkChild starts at its parent's origin.
    /// </summary>
    static GameObject SdkChild(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // A button under parent whose click calls the method the scene binds it to.
    static Button SdkBtn(GameObject parent, string name, UnityAction click)
    {
        Button button = SdkChild(parent, name).AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }
}
