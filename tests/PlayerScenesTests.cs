using PELRINO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerScenesTests : EngineTest
{
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frames(2);
    }

    [Fact]
    public void EachSceneStartsItsStartClass()
    {
        Scenes.RegisterAll();
        Load("Game");
        Assert.Contains("LevelTitle [Text \"Level 1\"]", Engine.Render());

        Engine.Reset();
        Scenes.RegisterAll();
        Load("Main");
        Assert.NotNull(GameObject.Find("Main").GetComponent<Main>());
        Assert.True(AdsManager.instance.IsAdsInitSucceed());
        Load("SplashAdSample");
        Assert.True(GameObject.Find("SplashADSample").GetComponent<SplashADSample>().GDPRDialog.activeSelf);
        Load("AdsSample");
        Assert.True(GameObject.Find("AdsSample").GetComponent<AdsSample>().interstitialBtn.interactable);
        Load("AnalyticsSample");
        Assert.NotNull(GameObject.Find("AnalyticsSample").GetComponent<AnalyticsSample>());
        Load("CommonUtilsSample");
        Assert.NotNull(GameObject.Find("CommonUtilsSample").GetComponent<CommonUtilsSample>());
    }
}
