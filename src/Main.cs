/*
 * Button handlers that each log a line and load one sample scene by name with
 * SceneManager.LoadScene. This replaces the current scene, so each name must be listed in the
 * build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour {

    public void OnClickAdsSampleBtn()
    {
        Debug.Log("进入广告测试场景");
        SceneManager.LoadScene("SplashAdSample");
    }
    
    public void OnClickPromotionSampleBtn()
    {
        Debug.Log("进入TapButton场景");
        SceneManager.LoadScene("KKAnalyticsSample");
    }

    public void OnClickUtilsSampleBtn()
    {
        Debug.Log("进入工具类测试场景");
        SceneManager.LoadScene("CommonUtilsSample");
    }

    public void onClickAnalyticsSample()
    {
        Debug.Log("进入打点测试场景");
        SceneManager.LoadScene("AnalyticsSample");
    }
}
