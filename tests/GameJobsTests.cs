// The game's jobs from the Player's Game scene as a player runs them; the find-items mode,
// which that scene does not hold, from scene code beside it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Ads = com.velriria.ads.AdsManager;
using Tracker = com.velriria.analytics.Analytics;

public class GameJobsTests : EngineTest
{
    static CanvasController Cc => CanvasController.Instance;
    static MenuController Menu => MenuController.Instance;

    // The Player's start: the Game scene, loaded and run until a player can tap.
    static void Play()
    {
        Scenes.RegisterAll();
        SceneManager.LoadScene("Game");
        Engine.Frames(2);
    }

    static GameObject Go(string name) => GameObject.Find(name);
    static string Txt(string name) => Go(name).GetComponent<Text>().text;
    static void Tap(string name) => Engine.Tap(Go(name));
    static int Count(string log) => Engine.Logs.Count(l => l.Contains(log));
    static List<string> Events() => Tracker.instance().events.Select(e => e.name + e.properties.ToJsonString()).ToList();
    static GameObject Cell(int i, string part) => Menu.gridAdapter.Parameters.Content.GetChild(i).Find(part).gameObject;
    static Image CellImg(int i, string part) => Cell(i, part).GetComponent<Image>();

    static void Win()
    {
        Tap("toFind");
        Engine.Run(1);
    }

    // "Lv.N icon" then lock, paw 1, paw 2 on/off, and "grey" for a greyed icon.
    static string CellState(int i)
    {
        Image icon = CellImg(i, "Mask/Image");
        return Cell(i, "LevelName").GetComponent<Text>().text + " " + icon.sprite.name + " "
            + string.Concat(new[] { "Lock", "zhua1", "zhua2" }.Select(p => CellImg(i, p).enabled ? "1" : "0"))
            + (icon.color == Color.gray ? " grey" : "");
    }

    [Fact]
    public void StartBeginsLevelOneOfTheList()
    {
        Play();
        Assert.Equal(new[] { "Level_Apple", "Level_Cat", "Level_Moon" }, Cc.allBrainLevels);
        Assert.Equal(3, Menu.levelCount);
        Assert.Equal(3, Menu.gridAdapter.Parameters.Content.childCount);
        Assert.Equal("Level 1", Txt("LevelTitle"));
        Assert.Equal("Find the apple", Txt("TitleText"));
        Assert.Equal("Well done, you found the apple!", Txt("WinText"));
        Assert.Equal("Level_Apple", Cc.curLevelBase.GetChild(0).name);
        Assert.Same(Resources.Load<Sprite>("Levels/Level_Apple/toFind"), Cc.toFindIcon.sprite);
        Assert.Null(Go("Loading"));
        Assert.Equal(new[] { "app_open{\"name\":\"brain\"}", "levelstart{\"index\":1}" }, Events());
        Assert.Equal("1", (string)Tracker.instance().userProperties["config_version"]);
        Assert.True(Tracker.instance().userProperties.ContainsKey("in_date"));
    }

    [Fact]
    public void MissingOrEmptyListStartsNothing()
    {
        Scenes.BuildGame();
        Go("GameRoot").GetComponent<GameRoot>().levelListPath = "NoSuchList";
        Engine.Frame();
        Cc.InitController("");
        Assert.Equal(2, Count("配置文件加载错误"));
        Assert.Empty(Cc.allBrainLevels);
        Assert.Equal(0, Cc.curLevelBase.childCount);
        Assert.Equal("", Txt("LevelTitle"));
        Assert.DoesNotContain(Events(), e => e.StartsWith("levelstart"));
    }

    [Fact]
    public void TapOnToFindWinsAndOtherDoesNot()
    {
        Play();
        GameObject level = Cc.curLevelBase.GetChild(0).gameObject;
        Tap("other");
        Engine.Run(1);
        Assert.False(Go("other").GetComponent<Image>().raycastTarget);
        Assert.Equal(0, Count("MoveToWin"));
        Tap("toFind");
        for (int i = 0; i < 120 && Count("win!") == 0; i++)
        {
            Engine.Frame();
        }
        Assert.Equal(new[] { "MoveToWin", "win!" }, Engine.Logs.Where(l => l == "MoveToWin" || l == "win!"));
        Assert.Contains(Events(), e => e.StartsWith("complete{\"duration\":"));
        Assert.Contains("levelfinishi{\"index\":1}", Events());
        Assert.Equal((2, 2), (Menu.curLevelIndex, Menu.unlockLevelIndex));
        Assert.Equal(1f, Cc.winUI.alpha);
        Assert.Equal(0f, Go("ToFindBar").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(Cc.toFindBone, Go("toFind").transform.parent);
        Engine.Run(0.1f);
        Assert.True(level);
        Engine.Run(0.05f);
        Assert.False(level);
    }

    [Fact]
    public void NextPrevBackToMenuAndPickACell()
    {
        Play();
        Win();
        Tap("ButtonNext");
        Engine.Frame();
        Assert.Equal((0f, 0f), (Cc.winUI.alpha, Cc.loseUI.alpha));
        Assert.Equal("Level 2", Txt("LevelTitle"));
        Tap("ButtonBack");
        Assert.Contains("levelback{\"index\":2}", Events());
        Assert.Equal(0, Cc.curLevelBase.childCount);
        Assert.Equal((1f, true), (Menu.menuUI.alpha, Menu.menuUI.blocksRaycasts));
        Assert.False(CellImg(1, "Lock").enabled);
        Engine.Tap(Cell(2, "CellButton"));
        Assert.Equal(1f, Menu.menuUI.alpha);
        Assert.Equal(0, Cc.curLevelBase.childCount);
        Engine.Tap(Cell(0, "CellButton"));
        Assert.Equal(0f, Menu.menuUI.alpha);
        Assert.Equal("Level 1", Txt("LevelTitle"));
        Tap("ButtonPrev");
        Assert.Equal("Level 3", Txt("LevelTitle"));
        Assert.Equal("Level_Moon", Cc.curLevelBase.GetChild(0).name);
    }

    [Fact]
    public void LoseOverlayAndWrongMark()
    {
        Play();
        GameObject level = Cc.curLevelBase.GetChild(0).gameObject;
        Cc.ShowGameLose();
        Assert.True(Cc.loseUI.blocksRaycasts);
        Engine.Run(0.1f);
        Assert.True(level);
        Assert.InRange(Cc.loseUI.alpha, 0.1f, 0.9f);
        Engine.Run(0.05f);
        Assert.False(level);
        Cc.ShowGameLose(false);
        Assert.Equal((0f, false), (Cc.loseUI.alpha, Cc.loseUI.blocksRaycasts));
        Engine.Run(0.3f);
        Assert.Equal(0f, Cc.loseUI.alpha);
        Assert.Contains("Cuo [SkeletonGraphic anim=none]", Engine.Render());
        Cc.ShowCuo();
        Engine.Frame();
        Assert.Contains("Cuo [SkeletonGraphic anim=1]", Engine.Render());
    }

    [Fact]
    public void HintsSpendThenRewardVideo()
    {
        int saved = GameRoot.ItemDefaultCount;
        GameRoot.ItemDefaultCount = 1;
        try
        {
            Play();
            CanvasGroup hintUI = BtnShowHint.Instance.hintUI;
            Assert.Equal("1", Txt("NumText"));
            Assert.False(Go("VideoImg").GetComponent<Image>().enabled);
            Tap("BtnShowHint");
            Assert.Equal(1f, hintUI.alpha);
            Assert.Equal("The apple is hiding behind the leaves.", Txt("HintText"));
            Assert.Equal("", Txt("NumText"));
            Assert.True(Go("VideoImg").GetComponent<Image>().enabled);
            Tap("ButtonCloseHint");
            Assert.Equal(0f, hintUI.alpha);
            Tap("BtnShowHint");
            Assert.Equal(1, Ads.instance().rewardShows);
            Engine.Frame();
            Assert.Equal("2", Txt("NumText"));
            Assert.Equal(1f, hintUI.alpha);
            BtnShowHint.Instance.AddHintCount(-1);
            Assert.Equal("2", Txt("NumText"));
            BtnShowHint.Instance.AddHintCount(3);
            Assert.Equal("5", Txt("NumText"));
            // A hint file with no ';' is all title: its level still begins, with no win text or hint.
            System.IO.File.WriteAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Hints", "Level_Plain.txt"), "Find the pear");
            Engine.RegisterPrefab("BrainLevels/Level_Plain", Resources.Load<GameObject>("BrainLevels/Level_Apple"));
            Cc.allBrainLevels.Add("Level_Plain");
            Menu.curLevelIndex = 4;
            Cc.StartNextLevel();
            Engine.Frame();
            Assert.Equal(("Level 4", "Find the pear", "", 1), (Txt("LevelTitle"), Txt("TitleText"), Txt("WinText"), Cc.curLevelBase.childCount));
            Tap("BtnShowHint");
            Assert.Equal((1f, ""), (hintUI.alpha, Txt("HintText")));
            Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
        }
        finally
        {
            GameRoot.ItemDefaultCount = saved;
        }
    }

    [Fact]
    public void InterstitialBeforeLevelTwoThenTheLevel()
    {
        Play();
        Assert.Equal(0, Count("[isCanShow"));
        Win();
        Tap("ButtonNext");
        Assert.Equal(1, Ads.instance().interstitialShows);
        Assert.Equal(0, Cc.curLevelBase.childCount);
        Engine.Frame();
        Assert.Equal("Level 2", Txt("LevelTitle"));
        Assert.Contains("ad_show{}", Events());
        Assert.Null(PELRINO.AdsManager.instance.onInterstitialClose);
    }

    [Fact]
    public void CounterFollowsStartLevelComment()
    {
        float freq = GameRoot.ShowAdsTimeFreq;
        GameRoot.ShowAdsTimeFreq = 0;
        try
        {
            Play();
            var shows = new List<int>();
            foreach (int level in new[] { 2, 3, 3, 3, 3 })
            {
                Cc.StartLevel(level);
                Engine.Frame();
                shows.Add(Ads.instance().interstitialShows);
            }
            Assert.Equal(new[] { 1, 1, 1, 2, 2 }, shows);
        }
        finally
        {
            GameRoot.ShowAdsTimeFreq = freq;
        }
    }

    [Fact]
    public void NoAdTriedUnlessAllConditionsHold()
    {
        int countFreq = GameRoot.InterstitialCountFreq;
        float freq = GameRoot.ShowAdsTimeFreq;
        GameRoot.InterstitialCountFreq = 1;
        try
        {
            Play();
            GameRoot.ShowAdsTimeFreq = 0;
            Cc.StartLevel(2);
            Engine.Frame();
            Assert.Equal(1, Count("[isCanShow"));
            Cc.StartLevel(1);
            GameRoot.InterstitialEnable = false;
            Cc.StartLevel(3);
            GameRoot.InterstitialEnable = true;
            GameRoot.ShowAdsTimeFreq = 30;
            Cc.StartLevel(3);
            Assert.Equal(1, Count("[isCanShow"));
            GameRoot.ShowAdsTimeFreq = 0;
            Ads.instance().interstitialLoaded = false;
            Cc.StartLevel(2);
            Assert.Equal(2, Count("[isCanShow"));
            Assert.Equal("Level 2", Txt("LevelTitle"));
            Assert.Equal(1, Ads.instance().interstitialShows);
            Assert.Null(PELRINO.AdsManager.instance.onInterstitialClose);
        }
        finally
        {
            GameRoot.InterstitialCountFreq = countFreq;
            GameRoot.ShowAdsTimeFreq = freq;
            GameRoot.InterstitialEnable = true;
        }
    }

    [Fact]
    public void MenuCellsAndAStoppedFling()
    {
        Play();
        Win();
        Tap("ButtonBack");
        Assert.Equal(new[] { "Lv.1 Level_Apple 010", "Lv.2 Level_Cat 001", "Lv.3 Level_Moon 100 grey" },
            Enumerable.Range(0, 3).Select(CellState));
        GameObject cell = Cell(0, "CellButton");
        Engine.Press(cell);
        Assert.False(Menu.stoped);
        Engine.MoveTo(cell.transform.position + Vector3.up * 0.25f);
        Engine.Release();
        Engine.Press(cell);
        Assert.True(Menu.stoped);
        Engine.Release();
        Assert.False(Menu.stoped);
        Assert.Equal(1f, Menu.menuUI.alpha);
        Engine.Press(cell);
        Engine.MoveTo(cell.transform.position + Vector3.up * 0.25f);
        Engine.Release();
        Engine.Press(cell);
        Assert.True(Menu.stoped);
        Engine.MoveTo(cell.transform.position + Vector3.up);
        Assert.False(Menu.stoped);
    }

    [Fact]
    public void SecondStartGoesOnFromTheWin()
    {
        Play();
        Tap("BtnShowHint");
        Win();
        Engine.Reset(keepPrefs: true);
        Play();
        Assert.Equal("Level 2", Txt("LevelTitle"));
        Assert.Equal(2, Menu.unlockLevelIndex);
        Assert.Equal("Lv.2 Level_Cat 001", CellState(1));
        Assert.Equal("2", Txt("NumText"));
        Assert.False(Tracker.instance().userProperties.ContainsKey("in_date"));
    }

    [Fact]
    public void SoundsPlayAndStopOnStartAndBack()
    {
        Play();
        Win();
        Tap("ButtonBack");
        SoundController.Instance.PlayRightSound();
        Engine.Tap(Cell(0, "CellButton"));
        Assert.Equal(new[] { "plays right", "plays win", "stops", "plays right", "stops" },
            Engine.Logs.Where(l => l.StartsWith("AudioSource ")).Select(l => l.Substring(12)));
    }

    [Fact]
    public void FindItemsModeUsesGammingUI()
    {
        Play();
        var ui = new GameObject("GammingUI").AddComponent<GammingUI>();
        ui.winUI = new GameObject("FindWin").AddComponent<CanvasGroup>();
        ui.itemBar = new GameObject("ItemBar").transform;
        ui.itemBar.position = new Vector3(0, 4, 0);
        var level = new GameObject("FindLevel").AddComponent<PZG_LevelStart>();
        level.gameObject.AddComponent<PZG__Componnet_ActCountEnd>().activeState = GameState.OnCall;
        level.GetComponent<PZG__Componnet_ActCountEnd>().actCount = 1;
        var item = new GameObject("Item", typeof(Image)).AddComponent<PZG_TapFind>();
        item.autoStart = true;
        item.transform.SetParent(level.transform);
        item.transform.position = new Vector3(1, -2, 0);
        var find = item.gameObject.AddComponent<PZG__Componnet_Find>();
        find.activeState = GameState.Tap;
        find.tapFind = item;
        var call = item.gameObject.AddComponent<PZG__Componnet_OnCall>();
        call.activeState = GameState.Tap;
        call.onCallPzg = level;
        Engine.Frame();
        Assert.Equal(0f, ui.winUI.alpha);
        Engine.Tap(item.gameObject);
        Engine.Run(0.6f);
        Assert.Equal(ui.itemBar, item.transform.parent);
        Assert.Equal(ui.itemBar.position, item.transform.position);
        Assert.Equal(1f, ui.winUI.alpha);
        Assert.Equal(1, Count("win!"));
        Assert.DoesNotContain(Events(), e => e.StartsWith("levelfinishi"));
        Assert.Equal(1, Menu.curLevelIndex);
    }
}
