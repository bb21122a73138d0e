using UnityEngine;

/// <summary>
/// The game's start: holds the game config and hands the level list to CanvasController.
/// </summary>
public class GameRoot : MonoBehaviour
{
    public static int ItemDefaultCount = 3;         //hints a new player has
    public static int ConfigVer = 1;                //config version sent to analytics
    public static int RewardStartLevel = 2;         //first level that may show an interstitial
    public static bool InterstitialEnable = true;
    public static float ShowAdsTimeFreq = 30;       //seconds between two ads
    public static int InterstitialCountFreq = 3;    //levels between two interstitials

    //TextAsset in Resources: a header line, then one level name a line
    public string levelListPath = "LevelList";

    void Start()
    {
        TextAsset levelList = Resources.Load<TextAsset>(levelListPath);
        // A missing list gives null text, which InitController refuses with its error.
        YaSingleMono<CanvasController>.Instance.InitController(levelList ? levelList.text : null);
    }
}
