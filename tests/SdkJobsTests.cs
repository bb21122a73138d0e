// The SDK's jobs, from the Player's Main scene; FakeAds (in no scene) from code.
using System.Collections.Generic;
using System.Linq;
using PELRINO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static PELRINO.Analytics;
using Device = com.velriria.tools.CommonUtils;

public class SdkJobsTests : EngineTest
{
    /// <summary>
    /// Expression-bodied, so the singleton is fetched again on every use and a new instance created
    /// by a reset is picked up without caching; the tests both read its counters and set its flags
    /// (gdprConsent, initFails, noFill, interstitialLoaded, initialized) through it.
    /// </summary>
    static com.velriria.ads.AdsManager Ads => com.velriria.ads.AdsManager.instance();
    /// <summary>
    /// Also fetched on every use; the tests read its recorded events, calls and userProperties to
    /// check what the sample buttons and static helpers sent.
    /// </summary>
    static com.velriria.analytics.Analytics Ana => com.velriria.analytics.Analytics.instance();

    // The Player's Main scene, started afresh, then one of its buttons.
    static void Menu(string button = null)
    {
        // Menu runs several times within one test (the loops below), so each pass resets and
        // re-registers the scenes to start from the same state.
        Engine.Reset();
        Scenes.RegisterAll();
        SceneManager.LoadScene("Main");
        // Scene loads finish on a later frame, so two frames pass before any button on Main is
        // pressed.
        Engine.Frames(2);
        if (button != null)
        {
            Click("Main", button);
        }
    }

    static void Click(string obj, string methods, string arg = null)
    {
        // methods is a space-separated list and each name is pressed in order with the same arg,
        // so "A B" presses A, then B.
        foreach (string m in methods.Split(' '))
        {
            Program.Click(obj, m, arg);
        }
    }

    // Each AdsManager event adds its name less "on" to the list.
    static List<string> Record()
    {
        var hits = new List<string>();
        // Only public UnityAction fields are hooked, and SetValue overwrites each one, so any
        // handler already on the singleton is replaced for the rest of the test; each lambda
        // captures its own f, so onBannerClick records "BannerClick" after Substring(2) drops the
        // first two characters.
        foreach (var f in typeof(AdsManager).GetFields().Where(f => f.FieldType == typeof(UnityAction)))
        {
            f.SetValue(AdsManager.instance, (UnityAction)(() => hits.Add(f.Name.Substring(2))));
        }
        return hits;
    }

    /// <summary>
    /// Substring match over every log line, so a message counts even with a prefix such as a class
    /// tag or trailing data after it.
    /// </summary>
    static bool Logged(string text) => Engine.Logs.Exists(l => l.Contains(text));

    /// <summary>
    /// Flattens recorded events into "name json" pairs joined by "|", so one string comparison
    /// checks order, names and properties together.
    /// </summary>
    static string Events() => string.Join("|", Ana.events.Select(e => e.name + " " + e.properties.ToJsonString()));

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        // Each tuple holds the Main button, the scene expected to be active after it, the object
        // expected on the second rendered line (empty for the promotion entry) and the log text
        // the press writes.
        foreach (var (button, scene, root, message) in new[] {
            ("OnClickAdsSampleBtn", "SplashAdSample", "SplashADSample", "进入广告测试场景"),
            ("OnClickPromotionSampleBtn", "KKAnalyticsSample", "", "进入TapButton场景"),
            ("OnClickUtilsSampleBtn", "CommonUtilsSample", "CommonUtilsSample", "进入工具类测试场景"),
            ("onClickAnalyticsSample", "AnalyticsSample", "AnalyticsSample", "进入打点测试场景") })
        {
            Menu(button);
            Assert.True(Logged(message) && scene == Engine.ActiveScene);
            string[] screen = Engine.Render().Split('\n');
            // The first rendered line stays AdsManager after each load, and the second is the new
            // scene's root object.
            Assert.Equal(("AdsManager", root), (screen[0], screen[1]));
        }
    }

    [Fact]
    public void SplashAsksGdprConsentThenLoadsAdsSample()
    {
        Menu("OnClickAdsSampleBtn");
        Engine.Frame();
        Assert.True(Logged("广告初始化完成,国家位于:US") && Logged("数数的访客ID:" + Ana.distinctId));
        // Found before the wait, since GameObject.Find skips inactive objects and the dialog is
        // checked again after it is hidden.
        GameObject dialog = GameObject.Find("GDPRDialog");
        // Three frames pass yet the scene stays on the splash, so moving on waits for the consent
        // answer.
        Engine.Frames(3);
        Assert.Equal("SplashAdSample", Engine.ActiveScene);
        // The "true" argument is the consent answer; storing consent, hiding the dialog and
        // loading AdsSample all happen within this call, with no frame before the checks.
        Click("SplashADSample", "OnClickGDPRBtn", "true");
        Assert.True(Ads.gdprConsent);
        Assert.False(dialog.activeSelf);
        Assert.Equal("AdsSample", Engine.ActiveScene);
    }

    [Fact]
    public void SplashFallsThroughAndNeedsAName()
    {
        // consent; init fails; splash fails
        foreach (var (consent, initFails, noFill, shows) in new[] { (true, false, false, 1), (false, true, false, 0), (true, false, true, 0) })
        {
            Menu();
            (Ads.gdprConsent, Ads.initFails, Ads.noFill) = (consent, initFails, noFill);
            // Flags are set after Menu because its reset would otherwise undo them.
            Click("Main", "OnClickAdsSampleBtn");
            Engine.Frames(3);
            Assert.Equal("AdsSample", Engine.ActiveScene);
            Assert.Equal(shows, Ads.splashShows);
            Assert.False(Logged("完成，显示GDPR界面"));
        }
        Menu();
        // Cleared so Assert.Single below sees only what the hand-built splash logs.
        Engine.Logs.Clear();
        // A splash built in code with an empty next scene name must log exactly one error, leave
        // onInitAdsSucceed unset and stay on Main.
        new GameObject("SplashADSample").AddComponent<SplashADSample>().nextSceneName = "";
        Engine.Frames(3);
        Assert.Equal("Error: 请设置下一个要显示的场景名称", Assert.Single(Engine.Logs));
        Assert.Null(AdsManager.instance.onInitAdsSucceed);
        Assert.Equal("Main", Engine.ActiveScene);
    }

    [Fact]
    public void AdsSampleRewardsCoinsShowsAdsAndAnswersAdjust()
    {
        Menu();
        Ads.gdprConsent = true;
        Click("Main", "OnClickAdsSampleBtn");
        Engine.Frames(3);
        AdsSample s = GameObject.Find("AdsSample").GetComponent<AdsSample>();
        // Each rewarded video adds one coin, read after a frame: the text reads 1 after the first
        // press and 2 after the second.
        for (int coins = 1; coins <= 2; coins++)
        {
            Click("AdsSample", "OnClickShowRewardVideoBtn");
            Engine.Frame();
            Assert.Equal("金币数量:" + coins, s.coinText.text);
        }
        Click("AdsSample", "OnClickShowInterstitialBtn");
        // With interstitialLoaded cleared, the second press shows nothing and logs no "no
        // interstitial" line, so the show count stays 1 with placement inter1.
        Ads.interstitialLoaded = false;
        Click("AdsSample", "OnClickShowInterstitialBtn");
        Assert.Equal((1, "inter1"), (Ads.interstitialShows, Ads.lastPlacement));
        Assert.False(Logged("no interstitial"));
        // Tapped before showing, so the banner appears at the top, as the bannerTop check
        // confirms.
        Engine.Tap(s.topToggleBtn.gameObject);
        Click("AdsSample", "OnClickShowBanner");
        Engine.Frame();
        // While shown, the show button is disabled and the hide button enabled; hiding flips both
        // back below.
        Assert.True(Ads.bannerShown && Ads.bannerTop && !s.bannerBtn.interactable && s.hideBannerBtn.interactable);
        // The first log carries the splash impression from the start-up path, the second the top
        // banner's impression data.
        Assert.True(Logged("广告展示数据：{\"format\":\"splash\",\"placement\":\"bottom\"}") && Logged("用户级别的数据返回{\"format\":\"banner\",\"placement\":\"top\"}"));
        Click("AdsSample", "OnClickHideBanner");
        Assert.True(!Ads.bannerShown && s.bannerBtn.interactable && !s.hideBannerBtn.interactable);
        Click("AdsSample", "initAdjustWithAndroid");
        Assert.True(Logged("appToken=YOUR_ADJUST_APP_TOKEN longTokenId=0 shortTokenId=0 currentRevenueId=0 normalRevenueId=0 adRevenueId=0 flag=False"));
        // The strategy answer is delayed: absent after 4.5 s, present once the total reaches 5 s
        // (4.5 + 0.5).
        Engine.Run(4.5f);
        Assert.False(Logged("Adjust深处转策略返回"));
        Engine.Run(0.5f);
        Assert.True(Logged("=====AdsSample:Adjust深处转策略返回{\"distinct_id\":\"" + Ana.distinctId));
    }

    [Fact]
    public void CallbackRaisesTheEventOfEachMessage()
    {
        Menu();
        AdsManager m = AdsManager.instance;
        var hits = Record();
        // Read as pairs of message and expected event; names follow the fields as spelled, so
        // REWARD_CLOSE raises RewardInterrupt and REWARD_FAILED raises RewardLoadFialed.
        string[] w = ("INIT_SUCCEED InitAdsSucceed INIT_FAIL InitAdsFailed SPLASH_REQUEST SplashRequest "
            + "SPLASH_LOADED SplashLoaded SPLASH_FAILED SplashLoadedFailed SPLASH_IMPRESSION SplashImpression "
            + "BANNER_IMPRESSION BannerImpression BANNER_FAILED BannerLoadedFailed BANNER_CLICK BannerClick "
            + "INTERSTITIAL_REQUESTING InterstitialRequest INTERSTITIAL_LOADED InterstitialLoaded "
            + "INTERSTITIAL_FAILED InterstitialLoadedFailed INTERSTITIAL_OPEN InterstitialOpen "
            + "INTERSTITIAL_CLICK InterstitialClick INTERSTITIAL_CLOSE InterstitialClose "
            + "REWARD_REQUESTING RewardRequest REWARD_LOADED RewardLoaded REWARD_FAILED RewardLoadFialed "
            + "REWARD_OPEN RewardOpen REWARD_PLAY_ERROR RewardPlayError REWARD_CLICK RewardClick "
            + "REWARD_CLOSE RewardInterrupt REWARD_COMPLETE RewardComplete").Split(' ');
        for (int i = 0; i < w.Length; i += 2)
        {
            // Cleared per message so each one must raise exactly its one event and nothing else.
            hits.Clear();
            m.Callback(w[i]);
            Assert.Equal(new[] { w[i + 1] }, hits);
            // Only INIT_SUCCEED at i = 0 reports success; INIT_FAIL at i = 2 turns it off and no
            // later message turns it back on.
            Assert.Equal(i == 0, m.IsAdsInitSucceed());
        }
    }

    [Fact]
    public void AdsRootKeepsNewestCallbackViaReflection()
    {
        Menu();
        AdsManager m = AdsManager.instance;
        string got = "";
        UnityAction a = () => got += "a", b = () => got += "b";
        // Adds a, b, b to interstitial close and b, a to reward complete; firing both gives "ba",
        // so only the newest add is kept per event and adding b twice does not call it twice.
        AdsReflection.AddInterstitialCloseAction(a);
        AdsReflection.AddInterstitialCloseAction(b);
        AdsReflection.AddInterstitialCloseAction(b);
        AdsReflection.AddRewardCompleteAction(b);
        AdsReflection.AddRewardCompleteAction(a);
        m.onInterstitialClose();
        m.onRewardComplete();
        Assert.Equal("ba", got);
        // Removing a, which is no longer the handler, leaves b in place, so the next close appends
        // another "b".
        AdsReflection.RemoveInterstitialCloseAction(a);
        m.onInterstitialClose();
        AdsReflection.RemoveInterstitialCloseAction(b);
        AdsReflection.RemoveRewardCompleteAction(a);
        Assert.Equal("bab", got);
        // Removing the current handler sets the field back to null.
        Assert.True(m.onInterstitialClose == null && m.onRewardComplete == null);
        Assert.True(AdsReflection.IsAvailableInterstitial() && AdsReflection.IsAvailableReward());
        AdsReflection.ShowInter();
        AdsReflection.ShowReward();
        Assert.Equal((1, 1), (Ads.interstitialShows, Ads.rewardShows));
        // Cleared so InitAds must set initialized again through the reflection path.
        Ads.initialized = false;
        AdsReflection.InitAds();
        Assert.True(Ads.initialized);
    }

    [Fact]
    public void FakeAdsSimulatesBannerInterstitialAndRewardVideo()
    {
        Menu();
        var hits = Record();
        FakeAds fake = new GameObject("FakeAds").AddComponent<FakeAds>();
        GameObject[] parts = new GameObject[4];
        // Four inactive children stand for the top banner, bottom banner, interstitial and reward
        // video, in that order.
        for (int i = 0; i < 4; i++)
        {
            parts[i] = new GameObject("Ad" + i);
            parts[i].transform.SetParent(fake.transform, false);
            parts[i].SetActive(false);
        }
        (fake.TopBanner, fake.BottomBanner, fake.Interstitial, fake.RewardVideo) = (parts[0], parts[1], parts[2], parts[3]);
        Text count = fake.rewardVideoCountTimeText = parts[3].AddComponent<Text>();
        Engine.Frame();
        // true selects the top banner only; the plain ShowBanner and HideBanner after it leave
        // both banners hidden before the interstitial shows.
        fake.ShowBanner(true);
        Assert.True(parts[0].activeSelf && !parts[1].activeSelf);
        fake.ShowBanner();
        fake.HideBanner();
        fake.ShowInterstitial();
        Assert.True(!parts[0].activeSelf && !parts[1].activeSelf && parts[2].activeSelf);
        fake.OnCloseInterstitial();
        Assert.False(parts[2].activeSelf);
        Engine.Run(10);
        // Two impressions, one per ShowBanner call, then open and close for the interstitial and,
        // within the 10 s run, a new InterstitialLoaded.
        Assert.Equal("BannerImpression BannerImpression InterstitialOpen InterstitialClose InterstitialLoaded", string.Join(" ", hits));
        hits.Clear();
        fake.ShowRewardVideo();
        // The countdown starts at "5", reads "3" after 2.5 s and is empty after 5.5 s, when
        // closing counts as completion.
        Assert.Equal("5", count.text);
        Engine.Run(2.5f);
        Assert.Equal("3", count.text);
        Engine.Run(3);
        Assert.Equal("", count.text);
        fake.OnClickCloseRewardVideo();
        Assert.False(parts[3].activeSelf);
        // Closed at once, the video raises RewardInterrupt instead of RewardComplete; each closed
        // video is followed by its own RewardLoaded within 10 s.
        fake.ShowRewardVideo();
        fake.OnClickCloseRewardVideo();
        Engine.Run(10);
        Assert.Equal("RewardOpen RewardComplete RewardOpen RewardInterrupt RewardLoaded RewardLoaded", string.Join(" ", hits));
    }

    [Fact]
    public void AnalyticsSampleButtonsReachTheService()
    {
        Menu("onClickAnalyticsSample");
        // SetThinkTrackEvent is pressed twice, before and after UnsetThinkProperties, and
        // SetThinkUserAdd twice, so test_user_add reads 4.
        Click("AnalyticsSample", "LogAdjustEvent LogAdjustRevenueEvent SetThinkSuperProperties SetThinkTrackEvent "
            + "UnsetThinkProperties SetThinkTrackEvent SetThinkLoginID SetThinkVistorID SetThinkLogout SetThinkTimeTrackEvent "
            + "SetThinkUser SetThinkUserOnce SetThinkUserAdd SetThinkUserAdd");
        Assert.Equal("{\"Propertie1\":2,\"Propertie2\":true,\"Propertie3\":\"p3\",\"p1\":2,\"p2\":true,\"p3\":\"p3\",\"p4\":\"p4\",\"test_user_add\":4}",
            Ana.userProperties.ToJsonString());
        Assert.Contains("setThinkingDataUserOnce({\"p1\":2,\"p2\":true,\"p3\":\"p3\",\"p4\":\"p4\"})", Ana.calls);
        Click("AnalyticsSample", "DeleteThinkUser");
        Engine.Run(10);
        // Only calls with no JSON argument are listed, in press order; DeleteThinkUser lands
        // between logout and the timed event.
        Assert.Equal("logAdjustEvent(fxrqsi)|logAdjustRevenueEvent(mercz3, 1, USD)|unSetThinkingDataUserSuperProperty(superPropertie1)"
            + "|setThinkingDataUserID(Test_user_id)|setThinkingDataVisitorID(Test_vistor_id)|setThinkingDataLogout()"
            + "|deleteThinkingDataUser()|logThinkingDataTimeEvent(test_duration_times)", string.Join("|", Ana.calls.Where(c => !c.Contains('{'))));
        // sup and p are the shared tails: the first test_key event still has superPropertie1, the
        // second lacks it after the unset, and the timed event carries only super properties.
        string sup = "\"superPropertie2\":false,\"superPropertie3\":\"s3\"", p = ",\"param1\":1,\"param2\":true,\"param3\":\"test\"}";
        Assert.Equal("test_key {\"superPropertie1\":2," + sup + p + "|test_key {" + sup + p + "|test_duration_times {" + sup + "}", Events());
        // Emptied by DeleteThinkUser.
        Assert.Empty(Ana.userProperties);
    }

    [Fact]
    public void AnalyticsDropsEmptyNamesAndNullDictionaries()
    {
        // Each empty or null input is dropped before anything is sent, so no call is recorded.
        LogAdjustEvent("");
        LogReYunEvent(null);
        LogAdjustRevenueEvent("", 1, "USD");
        SetThinkTrackEvent("");
        SetThinkVistorID("");
        SetThinkLoginID(null);
        UnsetThinkProperties("");
        SetThinkTimeTrackEvent("");
        SetThinkSuperProperties(null);
        SetThinkUser(null);
        SetThinkUserOnce(null);
        SetThinkUserAdd(null);
        Assert.Empty(Ana.calls);
        SetThinkTrackEvent("e");
        // An empty dictionary is sent as {}, and the register call goes through with an empty
        // string.
        SetThinkUserAdd(new Dictionary<string, object>());
        LogReYunRevenueEvent("t1", 2.5, "USD", "card");
        LogReYunEvent("tok");
        LogReYunRegisterEvent("");
        // The revenue call lists its arguments as token, payment type, currency, amount, not in
        // the order passed.
        Assert.Equal("logThinkingDataEvent(e, {})|setThinkingDataUserAdd({})|logReYunRevenue(t1, card, USD, 2.5)"
            + "|setTrackingEvent(tok)|logReYunRegister()", string.Join("|", Ana.calls));
    }

    [Fact]
    public void TgaEventsArriveAsTheGameSendsThem()
    {
        // The product name becomes app_open, the pod level finish becomes win, and both
        // user-property calls write userProperties instead of events.
        TGAEvent.TrackProductNameEvent("brain");
        TGAEvent.TrackIndexEvent("levelstart", 3);
        TGAEvent.TrackIndexEvent("lv", "2");
        TGAEvent.TrackFinishEvent("complete", 12.5f);
        TGAEvent.TrackCommonEvent("ad_show");
        TGAEvent.TrackPodLevelFinishEvent(2, 1.5f, 1);
        TGAEvent.TrackUserUpdateProperty("config_version", "1");
        TGAEvent.TrackUserCumulativeProperty("coins", 5);
        Assert.Equal("app_open {\"name\":\"brain\"}|levelstart {\"index\":3}|lv {\"index\":\"2\"}|complete {\"duration\":12.5}"
            + "|ad_show {}|win {\"stage\":2,\"duration\":1.5,\"skip\":1}", Events());
        Assert.Equal("{\"config_version\":\"1\",\"coins\":5}", Ana.userProperties.ToJsonString());
    }

    [Fact]
    public void CommonUtilsSampleButtonsReachTheDevice()
    {
        Menu("OnClickUtilsSampleBtn");
        // The screenshot that share and save send is the one the press takes, written as its frame ends.
        System.IO.File.Delete(System.IO.Path.Combine(Application.persistentDataPath, "test_image.png"));
        // CheckAndroidPermission runs before and after the request, giving "not owned" then
        // "owned" in the toasts.
        Click("CommonUtilsSample", "Vibrator CopyTextToClipboard CheckAndroidPermission RequestAndroidPermission "
            + "CheckAndroidPermission IsAppInstall GetChannelName GetVerName GetVersionCode OpenStore DownloadPromotionUrl SendEmail "
            + "ShareInstagram ShareMoreInLocal SaveVideo RequestIosCameraPermission RequestIosAlbumPermission RequestIosIDFAPermission "
            + "IsIphoneXAboveDivice");
        // Exactly one vibration, lasting 2.
        Assert.Equal(2L, Assert.Single(Device.vibrations));
        Assert.Equal("测试粘贴板", Device.clipboard);
        Assert.Equal("未拥有本地存储权限|已经拥有本地存储权限|是否安装app:False|获取清单文件值为：google|获取应用的版本名称 :1.0.0"
            + "| 获取应用的版本号 :1|=====结果:分享成功", string.Join("|", Device.toasts));
        // The store opens the sample's package, and the single download is the URL kept in
        // shopUrl.
        Assert.Equal(("com.talranor.color.paint.cn", Device.shopUrl), (Device.shopPackage, Assert.Single(Device.downloads)));
        Assert.Equal("https://downloads.example/colorpaint/apk/paintColor_20200313_test_02.apk", Device.shopUrl);
        Assert.True(Device.downloadRegistered && Device.shared.Count == 2 && Device.savedMedia.Count == 1);
        Assert.True(Logged("OpenURL mailto:tester@mail.example?subject=%E4%B8%BB%E9%A2%98&body=test_project"));
        Assert.True(Logged("返回的代码：0") && Logged("====保存成功") && Logged("save image") && Logged("是否为刘海平手机False"));
        // Exactly four of the presses log the message for a call that does nothing on this
        // platform.
        Assert.Equal(4, Engine.Logs.Count(l => l == "当前平台调用无效"));
    }

    [Fact]
    public void DeviceMissingFileAndChannel()
    {
        Menu("OnClickUtilsSampleBtn");
        // Missing files make share and save fail with their error messages, and nothing is
        // recorded in shared.
        CommonUtils.ShareInstagram("CommonUtilsSample", "ShareInstagramCallback", "/no/file.png");
        CommonUtils.ShareNative("CommonUtilsSample", "ShareMoreInLocalCallback", "/no/file.png", "");
        CommonUtils.SaveMedia("CommonUtilsSample", "SaveMediaCallback", "/no/file.mp4", MediaType.Video);
        Engine.Frame();
        Assert.Equal("=====结果:路径错误，文件错误", Device.lastToast);
        Assert.True(Logged("分享失败，文件或路径错误") && Logged("======保存失败，文件或路径错误"));
        Assert.Empty(Device.shared);
        // With no metadata, the channel lookup returns an empty string, not null.
        Device.metaData.Clear();
        Assert.Equal("", CommonUtils.GetChannelName("CHANNEL_NAME"));
    }

    [Fact]
    public void ProductDetailPrintsNullFieldsAsEmptyText()
    {
        // Unset description, title and price print as empty text; the type prints by enum name.
        Assert.Equal("[PurchaseBean: productIdentifier=p1, localizedDescription=, localizedTitle=, price=, purchasetype=Consumable]",
            new ProductDetail("p1", ProductType.Consumable).ToString());
    }
}
