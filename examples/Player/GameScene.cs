// The game's scene, built in code from the project's classes with every field their code reads
// wired as the Unity scene holds it: Game (camera, event system, GameRoot, AdsManager, a canvas with
// CanvasController and its overlays, the level menu, the hint button, sounds), and one level prefab
// a name in the level list: a blank placeholder whose "toFind" and "other" images pass taps to its
// PZG_LevelStartBrain. The canvas is scaled so that one of its units is one screen pixel.
using System;
using MIVOBEX.Grids;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Registers one prefab for each level named in the list, then the Game scene itself, so every
    /// level prefab exists before BuildGame runs.
    /// </summary>
    static void RegisterGame()
    {
        TextAsset list = Resources.Load<TextAsset>("LevelList");
        // Splitting on both CR and LF with empty entries removed means CRLF endings and blank
        // lines give no names. For example, "Levels\r\nA\r\n\r\nB" gives ["Levels", "A", "B"], and
        // only A and B are registered. A missing asset tests false, which gives an empty array, so
        // no level is registered.
        string[] lines = list ? list.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
        // The first line is a header.
        for (int i = 1; i < lines.Length; i++)
        {
            RegisterLevel(lines[i]);
        }
        // BuildGame is only stored here, as the builder for the scene named Game.
        Engine.RegisterScene("Game", BuildGame);
    }

    static void RegisterLevel(string name)
    {
        // The level is a plain object under Engine.PrefabRoot, registered under "BrainLevels/"
        // plus its name, so level L1 becomes "BrainLevels/L1".
        GameObject level = new GameObject(name);
        level.transform.SetParent(Engine.PrefabRoot, false);
        var brain = level.AddComponent<PZG_LevelStartBrain>();
        // Both images send their taps to the same brain, but only the toFind image is kept in
        // brain.toFindImg. The other image is reachable only through the hierarchy.
        brain.toFindImg = LevelImage(level, "toFind", new Vector3(-250, -300, 0), brain);
        LevelImage(level, "other", new Vector3(250, 200, 0), brain);
        Engine.RegisterPrefab("BrainLevels/" + name, level);
    }

    // A picture of the level that hands a tap on it to the level.
    static Image LevelImage(GameObject level, string part, Vector3 pos, PZG_Base brain)
    {
        // The sprite path joins the level's name and the part, so level L1's toFind part loads
        // "Levels/L1/toFind". A missing sprite loads as null.
        Image img = GameImage(level, part, pos, "Levels/" + level.name + "/" + part);
        var tap = img.gameObject.AddComponent<PZG__Componnet_TapCallBack>();
        tap.activeState = GameState.Tap;
        tap.callBack = brain;
        return img;
    }

    public static void BuildGame()
    {
        // The MainCamera tag is what Camera.main looks up. The command host's drag needs it to
        // convert between screen and world points.
        GameObject cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        GameObject events = new GameObject("EventSystem", typeof(EventSystem));
        new GameObject("GameRoot", typeof(GameRoot));
        // The object must be named AdsManager, because the ad network stub addresses its
        // UnitySendMessage callbacks to the GameObject of that name.
        new GameObject("AdsManager", typeof(PELRINO.AdsManager));
        var sound = new GameObject("SoundController", typeof(AudioSource)).AddComponent<SoundController>();
        // This points SoundController at the AudioSource added through the constructor. Without
        // this line, audioSource would stay null.
        sound.audioSource = sound.GetComponent<AudioSource>();
        sound.rightClip = Resources.Load<AudioClip>("Sounds/right");
        sound.winClip = Resources.Load<AudioClip>("Sounds/win");

        GameObject canvas = new GameObject("Canvas");
        // The scale is 2 * 5 / Screen.height world units per canvas unit. On a screen 1920 pixels
        // high that is about 0.0052, so a child at y = 880 sits about 4.58 world units above the
        // canvas origin.
        canvas.transform.localScale = Vector3.one * (2 * 5f / Screen.height);
        BuildCanvasController(GameChild(canvas, "CanvasController", Vector3.zero), events.GetComponent<EventSystem>());
        BuildMenu(GameChild(canvas, "MenuController", Vector3.zero));
        BuildHint(canvas);
    }

    static void BuildCanvasController(GameObject go, EventSystem events)
    {
        var cc = go.AddComponent<CanvasController>();
        cc.eventSystem = events;
        cc.startToDestroy = GameImage(go, "Loading", Vector3.zero, "UI/loading").gameObject;
        cc.curLevelBase = GameChild(go, "LevelBase", Vector3.zero).transform;
        cc.levelTitle = GameText(go, "LevelTitle", new Vector3(0, 880, 0));
        GameObject bar = GameChild(go, "ToFindBar", new Vector3(0, 720, 0));
        bar.AddComponent<CanvasGroup>();
        // The to-find icon gets no sprite here, and its bar carries a CanvasGroup. The ToFindUp
        // and ToFindDown markers sit 80 units above and below the bar's y of 720.
        cc.toFindIcon = GameImage(bar, "ToFindIcon", Vector3.zero, null);
        cc.toFindUp = GameChild(go, "ToFindUp", new Vector3(0, 800, 0)).transform;
        cc.toFindDown = GameChild(go, "ToFindDown", new Vector3(0, 640, 0)).transform;
        cc.toFindBone = GameChild(go, "ToFindBone", new Vector3(160, 720, 0)).transform;
        cc.titleText = GameText(go, "TitleText", new Vector3(0, 560, 0));
        cc.right = GameImage(go, "Right", new Vector3(0, 400, 0), "UI/right");
        // The back and previous buttons sit at the top and bottom left corners, at x = -440 and y
        // = ±880.
        GameButton(go, "ButtonBack", new Vector3(-440, 880, 0), cc.BackToMenu);
        GameButton(go, "ButtonPrev", new Vector3(-440, -880, 0), cc.StartPrevLevel);
        cc.findGuang = GameChild(go, "FindGuang", new Vector3(0, 100, 0)).AddComponent<SkeletonGraphic>();

        // The wrong-answer mark: ShowCuo calls OnCall, and the OnCall part plays the mark.
        GameObject cuo = GameChild(go, "Cuo", new Vector3(0, -600, 0));
        var cuoSkeleton = cuo.AddComponent<SkeletonGraphic>();
        cc.pzgCuo = cuo.AddComponent<PZG_Base>();
        cc.pzgCuo.autoStart = true;
        var cuoPlay = cuo.AddComponent<PZG__Component_SpinePlayOne>();
        cuoPlay.activeState = GameState.OnCall;
        // The player's skeleton array holds only the SkeletonGraphic on the Cuo object, with
        // looping off.
        cuoPlay.skeletonArr = new[] { cuoSkeleton };
        cuoPlay.loop = false;

        // The win panel covers a full 1080 by 1920 canvas. Its Image is disabled, so it draws
        // nothing while its object stays active.
        cc.winPanel = GameImage(go, "WinPanel", new Vector3(0, -20, 0), "UI/winPanel");
        ((RectTransform)cc.winPanel.transform).sizeDelta = new Vector2(1080, 1920);
        cc.winPanel.enabled = false;
        cc.loseUI = GameGroup(go, "LoseUI", new Vector3(0, -40, 0));
        GameText(cc.loseUI.gameObject, "LoseText", new Vector3(0, 200, 0)).text = "Wrong!";
        // Retry is bound to StartNextLevel, the same method as ButtonNext below.
        GameButton(cc.loseUI.gameObject, "ButtonRetry", new Vector3(0, -200, 0), cc.StartNextLevel);
        cc.winUI = GameGroup(go, "WinUI", new Vector3(0, -60, 0));
        cc.winSkeleton = GameChild(cc.winUI.gameObject, "WinSkeleton", new Vector3(0, 300, 0)).AddComponent<SkeletonGraphic>();
        cc.winText = GameText(cc.winUI.gameObject, "WinText", new Vector3(0, 40, 0));
        Button next = GameButton(cc.winUI.gameObject, "ButtonNext", new Vector3(0, -300, 0), cc.StartNextLevel);
        cc.buttonNext = next.gameObject.AddComponent<CanvasGroup>();
    }

    static void BuildMenu(GameObject go)
    {
        var menu = go.AddComponent<MenuController>();
        // The menu starts hidden, like every GameGroup overlay. The grid is 900 by 600 canvas
        // units, with its content placed at (-210, 210).
        menu.menuUI = GameGroup(go, "Menu", Vector3.zero);
        GameObject gridGo = GameChild(menu.menuUI.gameObject, "MenuGridAdapter", Vector3.zero);
        ((RectTransform)gridGo.transform).sizeDelta = new Vector2(900, 600);
        menu.gridAdapter = gridGo.AddComponent<MenuGridAdapter>();
        menu.gridAdapter.lockSprite = Resources.Load<Sprite>("UI/lock");
        menu.gridAdapter.Parameters.Content = (RectTransform)GameChild(gridGo, "Content", new Vector3(-210, 210, 0)).transform;

        // The cell template: inactive, so only its clones wake.
        GameObject cell = GameChild(gridGo, "Cell", Vector3.zero);
        cell.SetActive(false);
        ((RectTransform)cell.transform).sizeDelta = new Vector2(420, 420);
        GameImage(cell, "BackgroundImage", Vector3.zero, "UI/cell");
        // The cell button is an Image with no sprite, which still takes pointer hits for CellBtn.
        // The template's CellBtn keeps its default index 0 and unlocked state.
        GameImage(cell, "CellButton", Vector3.zero, null).gameObject.AddComponent<CellBtn>();
        // ImageLoader goes on the sprite-less Image nested under Mask, the one it fills with an
        // icon from LevelIcons.
        GameImage(GameImage(cell, "Mask", new Vector3(0, 20, 0), "UI/mask").gameObject, "Image", Vector3.zero, null)
            .gameObject.AddComponent<ImageLoader>();
        GameImage(cell, "Lock", new Vector3(0, -40, 0), "UI/lock");
        GameText(cell, "LevelName", new Vector3(0, -160, 0));
        GameImage(cell, "zhua1", new Vector3(-150, 150, 0), "UI/zhua1");
        GameImage(cell, "zhua2", new Vector3(150, 150, 0), "UI/zhua2");
        menu.gridAdapter.Parameters.Grid_CellPrefab = (RectTransform)cell.transform;
    }

    static void BuildHint(GameObject canvas)
    {
        // The hint button hangs directly under the canvas at the top right (440, 880), not under
        // CanvasController. Its Button sits on the same object as the hint image.
        GameObject go = GameImage(canvas, "BtnShowHint", new Vector3(440, 880, 0), "UI/hint").gameObject;
        var hint = go.AddComponent<BtnShowHint>();
        go.AddComponent<Button>().onClick.AddListener(hint.BtnPush);
        hint.numText = GameText(go, "NumText", new Vector3(40, -40, 0));
        hint.videoImg = GameImage(go, "VideoImg", new Vector3(-40, -40, 0), "UI/video");
        hint.hintUI = GameGroup(canvas, "HintUI", new Vector3(0, -80, 0));
        hint.hintText = GameText(hint.hintUI.gameObject, "HintText", new Vector3(0, 100, 0));
        GameButton(hint.hintUI.gameObject, "ButtonCloseHint", new Vector3(0, -100, 0), hint.Hide);
    }

    static GameObject GameChild(GameObject parent, string name, Vector3 localPos)
    {
        GameObject go = new GameObject(name);
        // Parenting with worldPositionStays false before setting localPosition makes the offset
        // count in the parent's space. Under the scaled canvas, that means canvas units.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPos;
        return go;
    }

    static Image GameImage(GameObject parent, string name, Vector3 localPos, string sprite)
    {
        Image img = GameChild(parent, name, localPos).AddComponent<Image>();
        // A null sprite name skips loading and leaves the image without a sprite, as with the
        // to-find icon and the cell button.
        img.sprite = sprite == null ? null : Resources.Load<Sprite>(sprite);
        return img;
    }

    static Text GameText(GameObject parent, string name, Vector3 localPos)
    {
        return GameChild(parent, name, localPos).AddComponent<Text>();
    }

    // An overlay: hidden, and letting taps through, until the game shows it.
    static CanvasGroup GameGroup(GameObject parent, string name, Vector3 localPos)
    {
        CanvasGroup group = GameChild(parent, name, localPos).AddComponent<CanvasGroup>();
        group.alpha = 0;
        group.blocksRaycasts = false;
        return group;
    }

    // A button bound to a method, as the scene's buttons are.
    static Button GameButton(GameObject parent, string name, Vector3 localPos, UnityAction click)
    {
        Button button = GameImage(parent, name, localPos, "UI/button").gameObject.AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }
}
