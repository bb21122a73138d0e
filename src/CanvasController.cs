/*
 * Runs the level loop. InitController turns the level list text into level names, passes the count
 * to MenuController and starts the current level. StartLevel decides whether an interstitial ad
 * plays first; BeginGame then runs, either directly or from the ad-close callback, and loads the
 * level prefab and its hint text from Resources. GameWin and ShowGameLose switch the win and lose
 * overlays, and StartNextLevel and StartPrevLevel clear both overlays before starting whatever
 * index MenuController holds. Level numbers are 1-based, while allBrainLevels is 0-based.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using PELRINO;

public class CanvasController : YaSingleMono<CanvasController> {
	/// <summary>
	/// Level names in play order; level N reads entry N-1.
	/// </summary>
	public List<string> allBrainLevels = new List<string>();
	public EventSystem eventSystem;
	public Image winPanel;
	string levelAsset;
	public GameObject startToDestroy;
	public Text levelTitle;

	GameObject curLevel;
	DateTime startTime;
	DateTime endTime;

	public Image toFindIcon;

	public Transform curLevelBase;
	public Text titleText;
	public Text winText;
	/// <summary>
	/// 1-based level number shown in the title and sent with the analytics events.
	/// </summary>
	int currentLevelIndex;
	string[] levelStuff_temp;

	public Transform toFindBone;
	public Image right;
	public Transform toFindUp;
	public Transform toFindDown;
	public CanvasGroup loseUI;

	public PZG_Base pzgCuo;
	public SkeletonGraphic findGuang;
	public SkeletonGraphic winSkeleton;
	public CanvasGroup winUI;
	public CanvasGroup buttonNext;

	/// <summary>
	/// firstLevel lets the first StartLevel skip the counter reset. levelAdd counts levels started
	/// since the last reset and is tested against InterstitialCountFreq.
	/// </summary>
	bool firstLevel = true;
	int levelAdd = 1;

	[HideInInspector]
	public float lastShowAds = -999;

	protected override void Awake() {
		TGAEvent.TrackProductNameEvent("brain");

		// The PlayerPrefs key is set after the first run, so in_date is reported only once per
		// device.
		if (!PlayerPrefs.HasKey("FisterEnter")) {
			TGAEvent.TrackUserUpdateProperty("in_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			PlayerPrefs.SetString("FisterEnter", "true");
		}
		base.Awake ();
	}

	public void InitController(string _levelAsset) {
		if (string.IsNullOrEmpty (_levelAsset)) {
			Debug.Log (string.Format ("<color=#0000FF>{0}</color>", "配置文件加载错误 ～ "));
			return;
		}

		TGAEvent.TrackUserUpdateProperty("config_version", GameRoot.ConfigVer.ToString());
		levelAsset = _levelAsset;
		// Splitting on both CR and LF with empty entries removed gives one name per line for
		// either line ending. RemoveAt(0) then drops the first line, so "X\r\nL1\r\nL2" becomes
		// [L1, L2].
		allBrainLevels.AddRange(levelAsset.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
		allBrainLevels.RemoveAt (0);

		// MenuController needs the level count before InitMenuController runs.
		YaSingleMono<MenuController>.Instance.levelCount = allBrainLevels.Count;

		if (startToDestroy) {
			Destroy (startToDestroy);
		}
		YaSingleMono<MenuController>.Instance.InitMenuController ();
		StartLevel (YaSingleMono<MenuController>.Instance.curLevelIndex);
	}

	public void BackToMenu() {
		YaSingleMono<SoundController>.Instance.SoundStop ();
		TGAEvent.TrackIndexEvent("levelback", currentLevelIndex);
		if (curLevel) {
			Destroy (curLevel);
		}
		// The false branch of ShowGameWin never yields, so both overlays are already hidden when
		// the menu is shown.
		StartCoroutine (ShowGameWin (false));
		ShowGameLose (false);

		YaSingleMono<MenuController>.Instance.ShowMenu ();
	}

	public void StartLevel(int levelIndex) {
		startTime = DateTime.Now;
		YaSingleMono<SoundController>.Instance.SoundStop ();
		currentLevelIndex = levelIndex;

		TGAEvent.TrackIndexEvent("levelstart", currentLevelIndex);

		YaSingleMono<BtnShowHint>.Instance.Hide ();

		// Reaching RewardStartLevel on any start after the first sets levelAdd to 0, and 0 % freq
		// == 0 passes the count check.
		if (firstLevel) {
			firstLevel = false;
		} else if (currentLevelIndex == GameRoot.RewardStartLevel) {
			levelAdd = 0;
		}
        // All four conditions must hold. With InterstitialCountFreq 3 and levelAdd 0, an ad is
        // tried. The close callback raises levelAdd to 1, the next two starts fall through and
        // raise it to 2 and then 3, and at 3 the check passes again.
        if (GameRoot.InterstitialEnable 
			&& Time.time - lastShowAds >= GameRoot.ShowAdsTimeFreq
			&& levelAdd % GameRoot.InterstitialCountFreq == 0
			&& currentLevelIndex >= GameRoot.RewardStartLevel) {
			// The close action is registered before showing so BeginGame runs once the ad closes.
			// The return keeps the level from being built twice.
			if (AdsReflection.IsAvailableInterstitial()) {
				AdsReflection.AddInterstitialCloseAction(OnInterCompleteCallback);
				lastShowAds = Time.time;
				Debug.Log("插屏广告开始播放");

				TGAEvent.TrackCommonEvent("ad_triger");
				PELRINO.Analytics.LogAdjustEvent("fprnfw");
				AdsReflection.ShowInter();
				return;
			} else {
				Debug.Log("插屏广告没有准备好");
				BeginGame();
				return;
			}

		}
		levelAdd++;
		BeginGame();
	}

    private void OnInterCompleteCallback() {
		Debug.Log("插屏广告关闭 -- ");
        TGAEvent.TrackCommonEvent("ad_show");
		// Unregistering stops a later ad close from restarting this level.
		AdsReflection.RemoveInterstitialCloseAction(OnInterCompleteCallback);
		levelAdd++;

		BeginGame();
	}

    void BeginGame() {
		if (curLevel) {
			Destroy (curLevel);
		}
		winPanel.enabled = false;

		findGuang.AnimationState.SetAnimation (0, "1", false);
		levelTitle.text = "Level " + currentLevelIndex.ToString();
		int realLevelIndex = currentLevelIndex - 1;
		titleText.text = "";
		winText.text = "";
		// The hint file is optional. Its text is split on ';' into title and win text, so "Find
		// it; Well done " gives "Find it" and "Well done"; a text with no ';' is all title.
		var hintTxt = Resources.Load<TextAsset> ("Hints/" + allBrainLevels [realLevelIndex]);
		if (hintTxt) {
			string[] hintParts = hintTxt.text.Split (';');
			titleText.text = hintParts [0];
			winText.text = hintParts.Length > 1 ? hintParts[1].Trim() : "";
		}

		var levelPrefab = Resources.Load<GameObject>("BrainLevels/" + allBrainLevels[realLevelIndex]);
		curLevel = Instantiate (levelPrefab, curLevelBase);
		var levelStart = curLevel.GetComponent<PZG_LevelStartBrain>();
		// For a prefab without PZG_LevelStartBrain, the icon is made fully transparent.
		if (!levelStart) {
			toFindIcon.color = Color.clear;
			toFindIcon.sprite = null;
		} else {
			toFindIcon.color = Color.white;
			toFindIcon.sprite = levelStart.toFindImg.sprite;
		}
		// Removes a child left under the icon by the previous level.
		if (toFindIcon.transform.childCount > 0) {
			Destroy(toFindIcon.transform.GetChild(0).gameObject);
		}

		// Drops the prefab reference, then unloads unused assets and forces a collection so the
		// previous level's resources can be freed.
		levelPrefab = null;
		Resources.UnloadUnusedAssets();
		GC.Collect();
    }

	public void StartPrevLevel() {
		YaSingleMono<MenuController>.Instance.curLevelIndex--;
		// Going back from level 1 wraps around to the last level.
		if (YaSingleMono<MenuController>.Instance.curLevelIndex < 1) {
			YaSingleMono<MenuController>.Instance.curLevelIndex = YaSingleMono<MenuController>.Instance.levelCount;
		}
		print (YaSingleMono<MenuController>.Instance.curLevelIndex);
		StartNextLevel ();
	}

	public void StartNextLevel() {
		// Starts at MenuController's index, which GameWin has already moved on through
		// SetToNextLevel.
		StartCoroutine (ShowGameWin (false));
		ShowGameLose (false);
		StartLevel (YaSingleMono<MenuController> .Instance.curLevelIndex);
	}

	public void GameWin() {
		endTime = DateTime.Now;
		// Seconds since StartLevel, reported with the complete event.
		TimeSpan ts = endTime - startTime;
		var seconds = (float)ts.TotalSeconds;

		TGAEvent.TrackFinishEvent("complete", seconds);
		TGAEvent.TrackIndexEvent("levelfinishi", currentLevelIndex);

		YaSingleMono<MenuController>.Instance.SetToNextLevel ();

		StartCoroutine (ShowGameWin (true));
	}

	public void ShowGameLose() {
		ShowGameLose (true);
	}

	public void ShowGameLose(bool show) {
		StartCoroutine (ShowGameLoseRoutine (show));
	}

	/// <summary>
	/// Never yields before its end, so the whole body runs inside the StartCoroutine call. Showing
	/// fades in over 0.3 s, blocks input and destroys the level after 0.15 s. Hiding kills any
	/// running fade first so it cannot raise alpha again.
	/// </summary>
	IEnumerator ShowGameLoseRoutine(bool show) {
		if (show) {
			loseUI.DOFade (1f, 0.3f);
			loseUI.blocksRaycasts = true;
			if (curLevel) {
				Destroy (curLevel, 0.15f);
			}
		} else {
			loseUI.DOKill ();
			loseUI.alpha = 0;
			loseUI.blocksRaycasts = false;
		}

		yield break;
	}

	public void ShowCuo(){
		pzgCuo.OnCall (null);
	}

	IEnumerator ShowGameWin(bool show) {
		if (show) {
			ShowGameLose (false);
			toFindIcon.transform.parent.GetComponent<CanvasGroup> ().alpha = 0;
			winUI.alpha = 1;
			winUI.blocksRaycasts = true;
			Destroy (curLevel, 0.15f);
			//win

			bool finish = false;
			int count = 0;
			winSkeleton.AnimationState.SetAnimation (0, "2", false);
			winSkeleton.AnimationState.AddAnimation (0, "3", true, 0f);
			// The coroutine waits until End has fired twice on this animation state.
			Spine.AnimationState.TrackEntryDelegate onEnd = delegate(Spine.TrackEntry entry) {
				count++;
				if (count > 1) {
					finish = true;
				}
			};
			winSkeleton.AnimationState.End += onEnd;
			do {
				yield return null;
			} while (!finish);
			winSkeleton.AnimationState.End -= onEnd;
		} else {
			// The hide branch resets the skeleton to animation "1" and removes one child under
			// toFindBone.
			toFindIcon.transform.parent.GetComponent<CanvasGroup> ().alpha = 1;
			winSkeleton.AnimationState.SetAnimation (0, "1", false);
			if (toFindBone.childCount > 0) {
				Destroy(toFindBone.GetChild(0).gameObject);
			}
			winUI.alpha = 0;
			winUI.blocksRaycasts = false;
		}
	}
}
