/*
 * Manages a hint counter stored in PlayerPrefs under "HintCount" and the hint panel it unlocks.
 * Pressing the button spends one stored hint and shows the panel. When no hints remain, it plays a
 * rewarded ad instead, and the ad's completion callback shows the panel and grants two hints.
 * Refresh shows the count label, or the video icon when the count is zero or less, and runs at
 * Start, after each change and every 29th frame. Show reads the third ';'-separated field of a
 * text resource picked by the current level.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BtnShowHint : YaSingleMono<BtnShowHint>
{
    public Text numText;
    public Image videoImg;

    public CanvasGroup hintUI;
    int hint_Count;
    public Text hintText;

    protected override void Awake()
    {
        base.Awake();
    }
    // Start is called before the first frame update
    void Start()
    {
        Refresh();
    }

    public void AddHintCount(int count)
    {
        // Zero or negative amounts are ignored, so this method never lowers the stored count.
        if (count <= 0)
            return;

        int storedCount = PlayerPrefs.GetInt("HintCount",GameRoot.ItemDefaultCount);
        PlayerPrefs.SetInt("HintCount", storedCount + count);
        Refresh();
    }

    // Update is called once per frame
    void Update()
    {
        // Polls on frames 29, 58, 87 and so on, so changes to the stored count made elsewhere
        // reach the label without an explicit call.
        if (Time.frameCount % 29 != 0)
            return;

        Refresh();
    }

    public void Refresh()
    {
        int hint_Count = PlayerPrefs.GetInt("HintCount", GameRoot.ItemDefaultCount);
        if (hint_Count > 0)
        {
            numText.text = hint_Count.ToString();
            videoImg.enabled = false;
            return;
        }
        numText.text = "";
        videoImg.enabled = true;
    }

    public void BtnPush()
    {
        hint_Count = PlayerPrefs.GetInt("HintCount", GameRoot.ItemDefaultCount);

        if (hint_Count > 0)
        {
            PlayerPrefs.SetInt("HintCount", hint_Count - 1);
            Show();
        }
        else
        {
            if (AdsReflection.IsAvailableReward())
            {
                // The callback removes itself when it runs, so each ad shown triggers it once.
                AdsReflection.AddRewardCompleteAction(OnRewardCompleteCallback);

                // 显示广告
                YaSingleMono<CanvasController>.Instance.lastShowAds = Time.time;

                Debug.Log("激励广告开始播放");
                TGAEvent.TrackCommonEvent("ad_triger2");
                PELRINO.Analytics.LogAdjustEvent("roqxxk");
                AdsReflection.ShowReward();
            }
            else
            {
                Debug.Log("激励广告没有准备好");
            }
        }

        Refresh();
    }

    void OnRewardCompleteCallback()
    {
        Debug.Log("激励广告关闭 -- ");
        AdsReflection.RemoveRewardCompleteAction(OnRewardCompleteCallback);

        TGAEvent.TrackCommonEvent("ad_show2");
        Show();
        PlayerPrefs.SetInt("HintCount", PlayerPrefs.GetInt("HintCount", GameRoot.ItemDefaultCount) + 2);
        Refresh();
    }


    public void Hide()
    {
        this.hintUI.alpha = 0;
        this.hintUI.blocksRaycasts = false;
    }


    public void Show()
    {
        this.hintUI.alpha = 1;
        this.hintUI.blocksRaycasts = true;

        hintText.text = "";
        int curIndex = MenuController.Instance.curLevelIndex;
        curIndex -= 1;


        TextAsset ta = Resources.Load<TextAsset>("Hints/" + YaSingleMono<CanvasController>.Instance.allBrainLevels[curIndex]);
        if (ta != null)
        {
            string[] split = ta.text.Split(';');
            // Resources with fewer than three fields leave the hint text empty.
            hintText.text = split.Length > 2 ? split[2] : "";
        }
    }



}
