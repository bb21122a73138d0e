/*
 * Runs the splash scene. It starts ad init and begins loading the next scene in the background,
 * but holds back activation. Activation is released when a splash ad loads or fails to load, when
 * init fails, when the user answers the GDPR dialog, or when the user presses skip. After a
 * successful init, missing GDPR consent shows the dialog instead of requesting the splash;
 * otherwise the splash is requested at once. All of these paths share the one AsyncOperation in
 * async.
 */
using System;
using PELRINO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashADSample : MonoBehaviour
{
    public GameObject GDPRDialog;
    private AsyncOperation async;

    public GameObject splashAD;
    public Button skipBtn;
    public String nextSceneName;

    void Start()
    {
        // Without a name, Start returns before Init, so neither the ads nor the next scene start
        // loading.
        if (string.IsNullOrEmpty(nextSceneName))
        {
            Debug.LogError("请设置下一个要显示的场景名称");
            return;
        }
        AdsManager.instance.Init();
        async = SceneManager.LoadSceneAsync(nextSceneName);
        // While this is false, the next scene loads behind the splash or dialog, and it switches
        // in only when a handler below sets it back to true.
        async.allowSceneActivation = false;

        AdsManager.instance.onGetAdvertismentID += (advertismentID) =>
        {
           Log("用户的广告ID"+advertismentID);
        };
        
        AdsManager.instance.onImpressionDataCallback += data =>
        {
            Log("广告展示数据：" + data);
        };

        AdsManager.instance.onInitAdsSucceed += () =>
        {
            UnityEngine.Debug.Log("广告初始化完成,国家位于:"+ AdsManager.instance.GetIPAddress());
            UnityEngine.Debug.Log("数数的访客ID:" + Analytics.getThinkDataDistinctId());
            
            // When consent is missing, the splash is never requested on this path, and
            // OnClickGDPRBtn goes straight on to the next scene.
            if (!AdsManager.instance.CheckGdprStatus())
            {
                Log("广告初始化完成，显示GDPR界面");
                GDPRDialog.SetActive(true);
            }
            else
            {
                Log("广告初始化完成，不需要显示GDPR界面，直接加载开屏广告");
                AdsManager.instance.LoadSplash(false);
            }
        };
        
        AdsManager.instance.onInitAdsFailed += () =>
        {
            Log("广告初始化失败，加载下一个场景");
            async.allowSceneActivation = true;
        };
        
        AdsManager.instance.onSplashRequest += () =>
        {
        };
        
        AdsManager.instance.onSplashLoaded += () =>
        {
            UnityEngine.Debug.Log("开屏加载成功");
            // Activation is released right after ShowSplash, so the scene can switch as soon as
            // loading is done.
            AdsManager.instance.ShowSplash();
            async.allowSceneActivation = true;
        };

        AdsManager.instance.onSplashLoadedFailed += () =>
        {
            UnityEngine.Debug.Log("开屏加载失败");
            async.allowSceneActivation = true;
        };
        
        AdsManager.instance.onSplashImpression += () =>
        {
        };
    }

        
    

    /// <summary>
    /// status is passed to AgreeGDPR as given; either answer closes the dialog and moves on.
    /// </summary>
    public void OnClickGDPRBtn(bool status)
    {
        AdsManager.instance.AgreeGDPR(status);
        GDPRDialog.SetActive(false);
        async.allowSceneActivation = true;
    }

    public void OnClickSkipBtn()
    {
        async.allowSceneActivation = true;
    }

    private void Log(object obj)
    {
        Debug.Log(gameObject.name  + obj.ToString());
    }

    public void ClickOnUseOfTerms()
    {
        Application.OpenURL("https://legal.example/terms-of-use.html");
    }

    public void ClickOnPrivacyPolicy()
    {
        Application.OpenURL("https://legal.example/privacy-policy.html");
    }
}
