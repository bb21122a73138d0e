/*
 * Shows how to use the AdsManager ad calls on one screen: buttons for banner, interstitial and
 * rewarded ads, and a coin counter that goes up each time a reward completes. Start attaches all
 * ad-event handlers, but only when AdsManager already reports that init succeeded. Five seconds
 * later it asks Analytics to upload Adjust user data, and the reply comes back by name to
 * OnAdjustServerCallback. After that, the ad buttons are enabled or disabled by the load and open
 * events.
 */
using UnityEngine;
using UnityEngine.UI;
using PELRINO;
using com.adjust.sdk;


/// <summary>
/// 以下是API的使用示例，详细参数解释可以到文档中查找
///
/// </summary>
public class AdsSample : MonoBehaviour
{
	public Text coinText;
	public Button bannerBtn;
	public Button hideBannerBtn;
	public Button interstitialBtn;
	public Button rewardVideoBtn;
	public Button floatingAdBtn;

	public Toggle topToggleBtn;

	private int coin;

	void Start()
	{
		// SetAdsButtonListener is called from nowhere else in this class, so if init has not
		// succeeded by Start, this screen gets no ad events and no button updates from them.
		if(AdsManager.instance.IsAdsInitSucceed()) {
			SetAdsButtonListener();
		}
		// The class and callback names go as strings, and nameof keeps them matching the real
		// names if either is renamed.
		TimerSchedule.Schedule(this,5f,  () =>
		{
			Analytics.UploadAdjustUserDataToServer(nameof(AdsSample),nameof(OnAdjustServerCallback));
		});
	}
	public void OnAdjustServerCallback(string  args)
	{
		Log("Adjust深处转策略返回" + args);
	}

	private void  SetAdsButtonListener(){


		AdsManager.instance.onImpressionDataCallback += args =>
		{
			Debug.Log("用户级的展示数据");
		};

		AdsManager.instance.onBannerImpression += () =>
		{
			Log("Banner显示成功");
		};

		AdsManager.instance.onBannerClick += () =>
		{
			Log("Banner点击");
		};
		// This check covers ads that finished loading before the handlers were attached; later
		// loads enable the buttons through onInterstitialLoaded and onRewardLoaded.
		if (AdsManager.instance.IsAvailableInterstitial())
		{
			interstitialBtn.interactable = true;
		}
		if (AdsManager.instance.IsAvailableRewardVideo())
		{
			rewardVideoBtn.interactable = true;
		}
		// Plain assignment, unlike the += used elsewhere, replaces any handler onGetAdvertismentID
		// already held, including the one SplashADSample adds.
		AdsManager.instance.onGetAdvertismentID = (id) => Log("获取到的广告id"+id);

		AdsManager.instance.onBannerLoadedFailed += () =>
		{
			Log("Banner加载失败");
		};

		// This is a second onBannerImpression handler, and both of them run. This one disables
		// show and enables hide, and only OnClickHideBanner turns them back.
		AdsManager.instance.onBannerImpression += () =>
		{
			if (bannerBtn != null)
			{
				bannerBtn.interactable = false;
			}
			if (hideBannerBtn != null)
			{
				hideBannerBtn.interactable = true;
			}
		};

		AdsManager.instance.onInterstitialRequest += () =>
		{
			Log("插屏广告正在加载中");
		};

		AdsManager.instance.onInterstitialLoadedFailed += () =>
		{
			Log("插屏广告加载失败");
		};

		// Disabling on open and re-enabling on loaded means the button can be pressed only while
		// an interstitial is ready.
		AdsManager.instance.onInterstitialOpen += () =>
		{
			Log("插屏广告打开");
			interstitialBtn.interactable = false;
		};

		AdsManager.instance.onInterstitialClose += () =>
		{
			Log("插屏广告关闭");
		};

		AdsManager.instance.onInterstitialClick += () =>
		{
			Log("插屏广告点击");
		};

		AdsManager.instance.onInterstitialLoaded += () =>
		{
			Log("插屏广告加载成功");
			interstitialBtn.interactable = true;
		};

		AdsManager.instance.onRewardLoadFialed += () =>
		{
			Log("激励视频加载失败");
		};

		AdsManager.instance.onRewardLoaded += () =>
		{
			Log("激励加载成功");
			rewardVideoBtn.interactable = true;
		};

		AdsManager.instance.onRewardInterrupt += () =>
		{
			Log("中途关闭广告");
		};

		AdsManager.instance.onRewardOpen += () =>
		{
			rewardVideoBtn.interactable = false;
			Log("激励打开");
		};

		AdsManager.instance.onRewardClick += () =>
		{
			Log("激励点击");
		};

		AdsManager.instance.onRewardPlayError += () =>
		{
			Log("激励视频播放失败");
		};

		// Only completion grants a coin; onRewardInterrupt just logs, so closing the video early
		// gives nothing.
		AdsManager.instance.onRewardComplete += () =>
		{
			Log("激励用户");
			OnReward();
		};

	}

	/// <summary>
	/// 日志打印
	/// </summary>
	/// <param name="obj"></param>
	private void Log(object obj){
		// obj must not be null, because ToString is called on it.
		Debug.Log("=====AdsSample:" + obj.ToString());
	}


	public void OnClickShowBanner()
	{
		AdsManager.instance.ShowBanner(topToggleBtn.isOn);
	}

	public void OnClickHideBanner()
	{
		// The buttons are reset here because no banner-hidden event is handled.
		bannerBtn.interactable = true;
		hideBannerBtn.interactable = false;
		AdsManager.instance.HideBanenr();
	}

	public void initAdjustWithAndroid(){
		Log("初始化Adjust");
		string appToken = "YOUR_ADJUST_APP_TOKEN";

		string longTokenID = "0";
		string shortTokenID = "0";
		string currentRevenueID = "0";
		string normalRevenueID = "0";
		string adRevenueID = "0";

		// Each ID string goes through Int64.Parse, which throws FormatException on text that is
		// not a whole number, so these values must stay numeric.
		Adjust.instance.InitAdjustWithDeepConversion(appToken,(System.Int64.Parse(longTokenID)),
			(System.Int64.Parse(shortTokenID)),(System.Int64.Parse(currentRevenueID)),(System.Int64.Parse(normalRevenueID)),(System.Int64.Parse(adRevenueID)),false,"");
	}
	public void OnClickShowInterstitialBtn()
	{
		// The ready check makes a click do nothing when no interstitial is loaded; the string
		// argument is passed on unchanged.
		if (AdsManager.instance.IsAvailableInterstitial())
		{
			AdsManager.instance.ShowInterstitial("inter1");
		}
	}

	public void OnClickShowRewardVideoBtn()
	{
		if (AdsManager.instance.IsAvailableRewardVideo())
		{
			AdsManager.instance.ShowRewardVideo("rv1");
		}
	}

	void OnReward()
	{
		if (coinText != null)
		{
			// The count rises only when coinText is set; for example, after three completions it
			// holds 3 and the label shows 3.
			coin++;
			coinText.text = "金币数量:" + coin;
		}
	}


	void OnDestroy()
	{
	}

}
