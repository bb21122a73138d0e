/*
 * Stands in for the native ad SDK using scene GameObjects. Showing an ad activates its object and
 * raises the matching AdsManager action. Closing one raises the close or result action and
 * schedules a simulated reload. The reward video runs a one-second countdown coroutine that sets
 * isCompleteWatchRewardVideo, which OnClickCloseRewardVideo reads to choose between interrupt and
 * complete. Every action goes through AdsManager.instance, so an AdsManager must already exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PELRINO
{
    /// <summary>
    /// 模拟广告
    /// </summary>
    public class FakeAds : MonoBehaviour
    {

        /// <summary>
        /// Assigned in Start, not Awake; a second FakeAds leaves the first in place and is not
        /// destroyed.
        /// </summary>
        public static FakeAds instance;

        public GameObject TopBanner;
        public GameObject BottomBanner;

        public GameObject Interstitial;

        public GameObject RewardVideo;
        public Text rewardVideoCountTimeText;
        /// <summary>
        /// Countdown length in whole seconds. A value of 5 shows 5, 4, 3, 2, 1 and completes about
        /// five seconds after the video is shown.
        /// </summary>
        public int rewardVideoTimeLength = 5;

        public bool isCompleteWatchRewardVideo;

        private bool isStop = false;
        private Coroutine countDown;
        
        private void Start()
        {
            
            if (instance == null)
            {
                instance = this;
            }
        }

        #region Banner

        public void ShowBanner(bool top = false)
        {
            if (top)
            {
                TopBanner.SetActive(true);
            }
            else
            {
                BottomBanner.SetActive(true);
            }
            
            //模拟触发展示回调
            AdsManager.instance.onBannerImpression?.Invoke();
        }

        public void HideBanner()
        {
            // Hides whichever banners are active, so a single call clears both.
            if (TopBanner.activeInHierarchy)
            {
                TopBanner.SetActive(false);
            }
            
            if (BottomBanner.activeInHierarchy)
            {
                BottomBanner.SetActive(false);
            }
        }

        #endregion

        #region Interstitial

        public void ShowInterstitial()
        {
            Interstitial.SetActive(true);
            AdsManager.instance.onInterstitialOpen?.Invoke();
        }

        /// <summary>
        /// Click CloseButton 
        /// </summary>
        public void OnCloseInterstitial()
        {
            Interstitial.SetActive(false);

            AdsManager.instance.onInterstitialClose?.Invoke();
            
            // The int overload of Random.Range excludes its upper bound, so the delay argument is
            // an integer from 0 to 9.
            TimerSchedule.Schedule(this, UnityEngine.Random.Range(0, 10), () =>
            {
                AdsManager.instance.onInterstitialLoaded?.Invoke();
            });
        }
        
        #endregion
        
        #region RewardVideo

        public void ShowRewardVideo()
        {
            RewardVideo.SetActive(true); 
            AdsManager.instance.onRewardOpen?.Invoke();
            // A countdown left from a video closed early must not finish this one.
            if (countDown != null)
            {
                StopCoroutine(countDown);
            }
            countDown = StartCoroutine(StartCountDownTime());
        }
        
        /// <summary>
        /// 广告播放秒表
        /// </summary>
        /// <returns></returns>
        private IEnumerator StartCountDownTime()
        {
            isCompleteWatchRewardVideo = false;
            int time = rewardVideoTimeLength;
            while (time > 0)
            {
                if (isStop)
                {
                    yield return null;
                }
                rewardVideoCountTimeText.text = time.ToString();
                time--;
                yield return new WaitForSeconds(1);
            }

            // Time is zero after a normal run. A negative rewardVideoTimeLength skips the loop,
            // leaves time negative and never marks the video complete.
            if (time == 0)
            {
                rewardVideoCountTimeText.text = "";
                isCompleteWatchRewardVideo = true;
            }
        }

        /// <summary>
        /// 点击关闭激励视频
        /// </summary>
        public void OnClickCloseRewardVideo()
        {
            RewardVideo.SetActive(false);
            // Closing before the countdown sets the complete flag counts as an interrupt.
            isStop = !isCompleteWatchRewardVideo;
            if (isStop)
            {
                AdsManager.instance.onRewardInterrupt?.Invoke();
            }
            else
            {
                AdsManager.instance.onRewardComplete?.Invoke();
            }
            
            // Whichever way the video ended, a simulated reload follows after a random 0 to 9
            // delay.
            TimerSchedule.Schedule(this, UnityEngine.Random.Range(0, 10), () =>
            {
                AdsManager.instance.onRewardLoaded?.Invoke();
            });
            
          
        }


        #endregion
    }
}
