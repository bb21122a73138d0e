/*
 * Xunit tests that build small puzzle scenes with the PuzzleScene helpers, drive them through
 * Engine frames, runs, taps, presses, moves and releases, and check render lines, logs, field
 * values and whether each PZG base reached End. Each test follows the same order: create objects
 * and set part fields, let Engine run at least one frame so the parts start, then give input and
 * assert. The private helpers only build scenes or read results. Line reads one object's render
 * text, Near compares positions, Drag does a full press-move-release, Shown lists image states,
 * and DopLevel builds the draw-a-line level shared by two tests.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PuzzleScene;

// The Spine parts, combine, draw-a-line, scratch-off, select tiles, drag and flash.
public class PuzzlePartsTests : EngineTest
{
    // An object with a SkeletonGraphic and the part T acting on state s.
    static T Sk<T>(string n, GameState s = GameState.Start) where T : PZG__Componnet
    {
        // The SkeletonGraphic is added before Part adds T, so it is already on the object when the
        // part is added.
        var g = new GameObject(n);
        g.AddComponent<SkeletonGraphic>();
        return Part<T>(g, s);
    }

    static SkeletonGraphic[] Arr(Component c)
    {
        // Gives a one-element array holding the object's own SkeletonGraphic, the form the
        // skeletonArr fields take here.
        return new[] { c.GetComponent<SkeletonGraphic>() };
    }

    // The render line of the object named n.
    static string Line(string n)
    {
        // Each render line is trimmed before matching. The match needs the name followed by a
        // space, so Line("Play") skips "PlaySpine [..." because the character after "Play" there
        // is "S". Returns null when nothing matches, so an Assert.Equal on it fails showing null.
        foreach (var l in Engine.Render().Split('\n'))
        {
            if (l.Trim().StartsWith(n + " "))
            {
                return l.Trim();
            }
        }
        return null;
    }

    static void Near(Vector3 want, Transform t)
    {
        // Tolerance is 0.01 world units. The message carries the transform's name and its actual
        // position.
        Assert.True(Vector3.Distance(want, t.position) < .01f, t.name + " at " + t.position);
    }

    // Press, start dragging where it was pressed, move to (x, y) and release.
    static void Drag(GameObject go, float x, float y)
    {
        Engine.Press(go);
        // The drag begins at the object's own position, so any grab offset starts at zero before
        // the pointer moves to (x, y).
        Engine.MoveTo(go.transform.position);
        Engine.MoveTo(new Vector3(x, y, 0));
        Engine.Release();
    }

    [Fact]
    public void SpinePartsSkinPlaySpeedUpAndEnd()
    {
        Sk<PZG__Componnet_SpineSkin>("Skin").skinName = "red";
        var play = Sk<PZG__Component_SpinePlay>("Play");
        play.autoEnd = true;
        play.skeletonArr = Arr(play);
        var loop = Sk<PZG__Component_SpinePlay>("Loop");
        loop.endAnim = false;
        loop.skeletonArr = Arr(loop);
        var one = Sk<PZG__Component_SpinePlayOne>("One");
        one.autoEnd = true;
        one.animName = "jump";
        one.skeletonArr = Arr(one);
        // Speed acts on Tap rather than Start, so only taps change its time scale.
        var speed = Sk<PZG__Component_SpineSpeed>("Speed", GameState.Tap);
        speed.skeletonArr = Arr(speed);
        speed.addScale = .3f;
        var ps = Pzg<PZG_PlaySpine>(new GameObject("PlaySpine"));
        ps.gameObject.AddComponent<SkeletonGraphic>();
        // A PZG_PlaySpine with no SkeletonGraphic. The asserts below expect the "no spine anim"
        // warning and that it stays in Init.
        var bare = Pzg<PZG_PlaySpine>(new GameObject("Bare"));
        // Two frames let every part run its start before the render is read.
        Engine.Frames(2);
        Assert.Equal("Skin [SkeletonGraphic anim=none skin=red]", Line("Skin"));
        Assert.Equal("Play [SkeletonGraphic anim=2]", Line("Play"));
        Assert.Equal("Loop [SkeletonGraphic anim=1 loop]", Line("Loop"));
        Assert.Equal("One [SkeletonGraphic anim=jump loop]", Line("One"));
        Assert.Equal("PlaySpine [SkeletonGraphic anim=2]", Line("PlaySpine"));
        Assert.Equal("Speed [SkeletonGraphic anim=none timeScale=0.2]", Line("Speed"));
        Assert.Contains("Warning: no spine anim", Engine.Logs);
        Assert.Equal(GameState.Init, bare.gameState);
        Assert.False(Ended(play.gameObject) || Ended(one.gameObject) || Ended(ps.gameObject));
        Engine.Run(1);
        Assert.Equal("Play [SkeletonGraphic anim=3 loop]", Line("Play"));
        Assert.True(Ended(play.gameObject) && Ended(one.gameObject) && Ended(ps.gameObject));
        Assert.False(Ended(loop.gameObject));
        // Starting from timeScale 0.2 with addScale 0.3, two taps give 0.2 + 0.3 + 0.3 = 0.8.
        Engine.Tap(speed.gameObject);
        Engine.Tap(speed.gameObject);
        Assert.Equal("Speed [SkeletonGraphic anim=none timeScale=0.8]", Line("Speed"));
        Assert.False(Ended(speed.gameObject));
        // A step past the finish scale stops at it.
        Engine.Tap(speed.gameObject);
        Assert.Equal(1, speed.skeletonArr[0].timeScale);
        Assert.True(Ended(speed.gameObject));
    }

    [Fact]
    public void ShowFocusZoomsPopsUpAndEndsAndPopShowRunsOnceAtATime()
    {
        Cam();
        // autoStart is false, so taps on the pop do nothing until PZG_Start is called below.
        var pop = Pzg<PZG_PopShow>(Obj("Pop", 0, -3), false);
        pop.showImg = Obj("Show", 0, 3).GetComponent<Image>();
        pop.showImg.color = new Color(1, 1, 1, 0);
        var focus = Pzg<PZG_ShowFocus>(new GameObject("Focus"));
        focus.skeletonGraphic = focus.gameObject.AddComponent<SkeletonGraphic>();
        focus.popShow = pop;
        focus.focusCircle = new GameObject("Circle").transform;
        var ring = focus.focusCircle.gameObject.AddComponent<SpriteRenderer>().material;
        ring.color = new Color(1, 1, 1, 0);
        // By this point the ring has faded fully in and the focus skeleton is looping.
        Engine.Run(1.1f);
        Assert.Equal(1, ring.color.a);
        Assert.Equal("Focus [SkeletonGraphic anim=1 loop]", Line("Focus"));
        Engine.Run(2.2f);
        Assert.Equal(3, focus.focusCircle.localScale.x, 2);
        Assert.Equal("Show [Image sprite=Show alpha=1 enabled]", Line("Show"));
        Assert.False(Ended(focus.gameObject));
        // Once ended, the asserts expect the circle grown to scale 20 and both the ring and the
        // shown image faded back to alpha 0.
        Engine.Run(3.5f);
        Assert.True(Ended(focus.gameObject));
        Assert.Equal(20, focus.focusCircle.localScale.x, 2);
        Assert.Equal(0, ring.color.a);
        Assert.Equal(0, pop.showImg.color.a);
        // The pop has not been started, so this tap leaves the image hidden.
        Engine.Tap(pop.gameObject);
        Engine.Run(1);
        Assert.Equal(0, pop.showImg.color.a);
        // Started, a press shows the image; a press while it shows adds nothing.
        pop.PZG_Start();
        Engine.Tap(pop.gameObject);
        Engine.Run(1.7f);
        // This tap comes while the first showing is still in progress, so it is ignored. The image
        // is back at alpha 0 after it, and only the next tap shows it again.
        Engine.Tap(pop.gameObject);
        Engine.Run(.7f);
        Assert.Equal(0, pop.showImg.color.a);
        Engine.Tap(pop.gameObject);
        Engine.Run(.7f);
        Assert.Equal(1, pop.showImg.color.a);
    }

    [Fact]
    public void CombineEndsOnUseWhenOverlappingAndItemsCombineEatsListedItems()
    {
        Cam();
        var lockGo = Obj("Lock", 0, 3, null, true);
        var combine = Pzg<PZG_Combine>(lockGo);
        // A second box collider near the lock that is not col2, placed alongside the key.
        Obj("Nail", .5f, 3, null, true);
        var key = Obj("Key", 2, 3, null, true);
        combine.col2 = key.GetComponent<Collider2D>();
        Part<PZG__Componnet_Drag>(key, GameState.Tap);
        Part<PZG__Componnet_OnUse>(key, GameState.TapThenRelease, p => p.onUseObj = lockGo);
        var pot = Pzg<PZG_ItemsCombine>(Obj("Pot", 0, -2, null, true));
        pot.col1 = pot.GetComponent<Collider2D>();
        var a = Obj("A", -2, -4, null, true);
        var b = Obj("B", 2, -4, null, true);
        var stone = Obj("Stone", 0, -4, null, true);
        pot.colliders = new[] { a.GetComponent<Collider2D>(), b.GetComponent<Collider2D>() };
        pot.images = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            pot.images[i] = Obj("Img" + i, 3, 3 - i, pot.transform).GetComponent<Image>();
            new[] { a, b, stone }[i].AddComponent<DragAble>();
        }
        Engine.Frame();
        // The key is dragged by a Drag part and uses itself on the lock when released.
        Engine.Tap(key);
        // A tap alone does not count as a use: the lock only ends once the key is dropped over it.
        Assert.False(Ended(lockGo));
        Drag(key, 0, 3);
        Assert.True(Ended(lockGo));
        // Before anything is eaten, only the first image is enabled.
        Assert.Equal("enabled disabled disabled", Shown(pot));
        // Items dropped on the pot: one not in its list stays, listed ones are eaten.
        Drag(stone, 0, -2);
        // The stone is pulled back off the pot. It is not in pot.colliders, so dropping it changed
        // nothing.
        Drag(stone, 0, -4);
        Drag(a, 0, -2);
        // Unity destroys objects at the end of a frame, so `a == null` only holds after this
        // frame.
        Engine.Frame();
        Assert.True(a == null && stone != null);
        Assert.Equal("disabled enabled disabled", Shown(pot));
        Assert.False(Ended(pot.gameObject));
        // The last listed item moves the display to the third image and ends the pot.
        Drag(b, 0, -2);
        Assert.Equal("disabled disabled enabled", Shown(pot));
        Assert.True(Ended(pot.gameObject));
    }

    static string Shown(PZG_ItemsCombine pot)
    {
        // Maps each image to "enabled" or "disabled" in array order. For example, only the second
        // image enabled gives "disabled enabled disabled".
        return string.Join(" ", System.Array.ConvertAll(pot.images, i => i.enabled ? "enabled" : "disabled"));
    }

    // The draw-a-line level: a PZG_Dop under a PZG_LevelStartBrain, with its PaintPanel, the
    // line (trigger collider and Collider2DCallBack) and the ball that falls once drawn.
    static (PZG_Dop, GameObject, PolygonCollider2D, GameObject) DopLevel()
    {
        Cam();
        // autoStart is false, so the level does not start itself. Only the Dop under it runs.
        var level = Pzg<PZG_LevelStartBrain>(new GameObject("Level"), false);
        level.toFindImg = Obj("ToFind", 1, -3, level.transform).GetComponent<Image>();
        // The found-item image starts hidden. Tapping the unbroken ball is what shows it.
        level.toFindImg.gameObject.SetActive(false);
        var dop = Pzg<PZG_Dop>(new GameObject("Dop"));
        dop.transform.SetParent(level.transform);
        var line = new GameObject("Line");
        line.transform.SetParent(dop.transform);
        var poly = line.AddComponent<PolygonCollider2D>();
        poly.isTrigger = true;
        line.AddComponent<Collider2DCallBack>();
        var paint = Obj("Paint", -2, 0, dop.transform);
        // The panel is added and its line assigned while the object is inactive. Unity defers
        // Awake on inactive objects, so when it is reactivated the PaintPanel already has its
        // line.
        paint.SetActive(false);
        dop.paintPanel = paint.AddComponent<PaintPanel>();
        dop.paintPanel.line = line.AddComponent<LineRenderer>();
        paint.SetActive(true);
        var ball = Obj("Ball", 0, 3, dop.transform, true);
        dop.ballRigidbody = ball.AddComponent<Rigidbody2D>();
        // The ball is not simulated, so it stays at y = 3 while the line is drawn. The draw test
        // checks this before release.
        dop.ballRigidbody.simulated = false;
        Part<PZG__Componnet_TapCallBack>(ball, GameState.Tap, p => p.callBack = dop);
        dop.brokenBall = Obj("Broken", 0, 0, level.transform).GetComponent<Image>();
        return (dop, paint, poly, ball);
    }

    [Fact]
    public void DrawnLineBreaksTheFallingBall()
    {
        var (dop, paint, poly, ball) = DopLevel();
        // When the Dop reaches OnRight, this part calls PZG_End on it, which ends the level after
        // the hit.
        Part<PZG__Componnet_CallFunction>(dop.gameObject, GameState.OnRight, p =>
        {
            p.functionObj = dop.gameObject;
            p.functionName = "PZG_End";
        });
        Engine.Frame();
        // A tap draws nothing; a stroke puts points about paintDis apart with a collider around them.
        Engine.Tap(paint);
        Assert.DoesNotContain("draw finish", Engine.Logs);
        Engine.Press(paint);
        Engine.MoveTo(new Vector3(-1, 0, 0));
        Engine.MoveTo(new Vector3(0, 0, 0));
        Engine.MoveTo(new Vector3(2, 0, 0));
        var line = dop.paintPanel.line;
        // Consecutive points are 0.2 apart at the start and in the middle of the stroke.
        Assert.Equal(.2f, Vector3.Distance(line.GetPosition(0), line.GetPosition(1)), 2);
        Assert.Equal(.2f, Vector3.Distance(line.GetPosition(5), line.GetPosition(6)), 2);
        Vector3 end = line.GetPosition(line.positionCount - 1);
        // The last point lies between 1.75 and 2, within one spacing of the pointer's final x.
        Assert.InRange(end.x, 1.75f, 2);
        // The collider path has two vertices per line point, one on each side. Its height equals
        // the line width, and a point just inside the end of the stroke is inside it.
        Assert.Equal(2 * line.positionCount, poly.GetPath(0).Length);
        Assert.Equal(line.startWidth, poly.bounds.size.y, 3);
        Assert.True(poly.OverlapPoint(end + new Vector3(-.01f, line.startWidth / 4, 0)));
        Assert.Equal(3, ball.transform.position.y);
        Engine.Release();
        // Only the release finishes the drawing. The ball then falls, hits the line and swaps to
        // the broken sprite.
        Assert.Contains("draw finish", Engine.Logs);
        Assert.False(Ended(dop.gameObject));
        Engine.Run(.5f);
        Assert.Contains("hit", Engine.Logs);
        Assert.True(Ended(dop.gameObject));
        Assert.Equal("Ball [Image sprite=Broken alpha=1 enabled]", Line("Ball"));
        Assert.Null(ball.GetComponent<PZG__Componnet_TapCallBack>());
        // After the hit, the ball rests between y 0 and 1 and does not move during the next half
        // second.
        float y = ball.transform.position.y;
        Assert.InRange(y, 0, 1);
        Engine.Run(.5f);
        Assert.Equal(y, ball.transform.position.y);
    }

    [Fact]
    public void TapOnTheUnbrokenBallMovesTheFoundItemToItsIcon()
    {
        var (dop, paint, poly, ball) = DopLevel();
        var cc = new GameObject("CC").AddComponent<CanvasController>();
        cc.toFindIcon = Obj("Icon", 2, 4).GetComponent<Image>();
        cc.toFindBone = new GameObject("Bone").transform;
        Engine.Frame();
        var found = dop.GetComponentInParent<PZG_LevelStartBrain>().toFindImg;
        // Tapping the ball before any line is drawn goes through the TapCallBack to the Dop.
        Engine.Tap(ball);
        Engine.Run(.7f);
        // The found image is shown, reparented under the canvas bone and moved to the icon's
        // position, and the Dop ends.
        Assert.True(found.gameObject.activeSelf);
        Assert.Equal(cc.toFindBone, found.transform.parent);
        Near(cc.toFindIcon.transform.position, found.transform);
        Assert.True(Ended(dop.gameObject));
    }

    [Fact]
    public void ScratchOffClearsTheMaskUnderThePointerAndWinsPastFinishPercent()
    {
        Cam();
        var tex = new Texture2D(300, 300);
        // Only the left half of the card's picture is opaque: that half is what must be cleared.
        var px = new Color32[90000];
        for (int i = 0; i < px.Length; i++)
        {
            // Pixel i sits in column i % 300, so columns 0 to 149 get alpha 255 and the rest alpha
            // 0.
            px[i] = new Color32(0, 0, 0, (byte)(i % 300 < 150 ? 255 : 0));
        }
        tex.SetPixels32(px);
        var go = Obj("Card", 0, 0, null, true);
        go.layer = 3;
        go.GetComponent<BoxCollider2D>().size = new Vector2(3, 3);
        var sr = go.AddComponent<SpriteRenderer>();
        // At 100 pixels per unit, the 300-pixel sprite is 3 by 3 world units, the same size as the
        // collider.
        sr.sprite = Sprite.Create(tex, new Rect(0, 0, 300, 300), new Vector2(.5f, .5f), 100);
        var card = Pzg<Drawable>(go);
        // Layer 3 as a bitmask: 1 << 3 = 8 selects only the card's layer.
        card.Drawing_Layers = 1 << 3;
        var pen = Obj("Pen", 1, 0);
        card.falseDragArr = new[] { Part<PZG__Componnet_Drag>(pen, GameState.Tap) };
        // Off sits at x 1.8, beyond the card's half-width of 1.5.
        var off = Obj("Off", 1.8f, 0);
        Engine.Frame();
        // No brush while the pen part drags, nor off the card; a dab clears a disc at the pointer.
        Assert.Equal(0, card.GetPaintPercent());
        Drag(pen, 0, 0);
        Engine.Tap(off);
        Assert.Equal(0, card.GetPaintPercent());
        // The pen drag and the off-card tap each log a percent of 0.
        Assert.Equal(2, Engine.Logs.FindAll(l => l == "percent: 0").Count);
        Engine.Tap(go);
        var mask = ((Texture2D)sr.material.GetTexture("_ClearTex")).GetPixels32();
        // Index 5050 is cleared by the dab at the centre, while the first and last pixels, 0 and
        // 9999, stay opaque.
        Assert.True(mask[5050].a == 0 && mask[0].a == 255 && mask[9999].a == 255);
        Assert.InRange(card.GetPaintPercent(), .2f, .3f);
        Assert.False(Ended(go));
        Engine.Press(go);
        // A vertical stroke at x = -1 from the bottom edge to the top edge. It brings the percent
        // to 1, so only the opaque left half counts.
        foreach (var p in new[] { (-1, -1.5f), (-1, 1.5f) })
        {
            Engine.MoveTo(new Vector3(p.Item1, p.Item2, 0));
        }
        Assert.Equal(1, card.GetPaintPercent());
        Assert.False(Ended(go));
        // The win comes only on release, even at 100 percent. It sets _AllClear and stops
        // painting.
        Engine.Release();
        Assert.True(Ended(go));
        Assert.Contains("little game win", Engine.Logs);
        Assert.Equal(1, sr.material.GetInt("_AllClear"));
        Assert.False(card.canPaint);
        // A new session starts with a clean mask: a release before any stroke wins nothing.
        card.PZG_Start();
        Engine.Tap(off);
        Assert.False(Ended(go));
    }

    [Fact]
    public void SelectTilesShowFramesWhileSelectedOrLinkedAndRemoveLines()
    {
        var t = new YaSelectContainer[3];
        var events = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            t[i] = Obj("T" + i, i).AddComponent<YaSelectContainer>();
        }
        t[0].emojiSprite = Obj("Emoji").GetComponent<Image>();
        t[0].SetUp(Resources.Load<Sprite>("Smile"), 1, 2, false);
        Assert.Equal("Smile", t[0].emojiSprite.sprite.name);
        t[0].OnPointDownEvent += c => events.Add("down " + c.name);
        t[0].OnPointEnterEvent += c => events.Add("enter " + c.name);
        LineRenderer Link(int a)
        {
            var l = new GameObject("L" + a).AddComponent<LineRenderer>();
            t[a].SetRightLine(t[a + 1], l);
            t[a + 1].SetLeftLine(t[a], l);
            return l;
        }
        string Frames() => string.Join(" ", System.Array.ConvertAll(t, c => c.GetComponent<Image>().color.a));
        t[0].SetSelect(true);
        t[1].SetSelect(false);
        // T2 was never selected or deselected. It reads 1 because a new Image is white.
        Assert.Equal("1 0 1", Frames());
        t[0].SetSelect(false);
        Assert.Equal("0 0 1", Frames());
        var l0 = Link(0);
        var l1 = Link(1);
        Assert.Equal("1 1 1", Frames());
        // Removing T1's left line destroys l0 and clears T0's right line. T0's frame turns off
        // because it is no longer selected or linked.
        t[1].RemoveLine(RemoveLineType.Left);
        Engine.Frame();
        Assert.Equal("0 1 1", Frames());
        Assert.True(l0 == null && l1 != null && t[0].rightLineStuff == null);
        // T2 has no right line, so this changes nothing.
        t[2].RemoveLine(RemoveLineType.Right);
        Assert.Equal("0 1 1", Frames());
        l0 = Link(0);
        // Both removes T1's lines on each side, so no tile keeps a link and every frame turns off.
        t[1].RemoveLine(RemoveLineType.Both);
        Engine.Frame();
        Assert.Equal("0 0 0", Frames());
        Assert.True(l0 == null && l1 == null && t[2].leftLineStuff == null);
        t[0].OnPointerDown();
        t[0].OnPointerEnter();
        Object.Destroy(t[0].gameObject);
        Engine.Frame();
        // After T0 is destroyed, these calls add no events, so the list holds only the two events
        // from before.
        t[0].OnPointerDown();
        t[0].OnPointerEnter();
        Assert.Equal(new[] { "down T0", "enter T0" }, events);
    }

    [Fact]
    public void DragAbleKeepsTheGrabOffsetAndFlashAnimFadesForever()
    {
        Cam();
        var box = new GameObject("Box");
        box.AddComponent<DragAble>();
        var grip = Obj("Grip", 1, 0, box.transform);
        // Grabbed by a child 1 to the right of the box: the box keeps that offset to the pointer.
        Engine.Press(grip);
        // The first move starts the drag and the box stays at the origin. The offset is measured
        // there: pointer x 1.1 minus box x 0 = 1.1, so pointer (3, 2) puts the box at (1.9, 2).
        Engine.MoveTo(new Vector3(1.1f, 0, 0));
        Near(Vector3.zero, box.transform);
        Engine.MoveTo(new Vector3(3, 2, 0));
        Near(new Vector3(1.9f, 2, 0), box.transform);
        var flash = Obj("Flash").AddComponent<FlashAnim>().GetComponent<Image>();
        var seen = new List<float>();
        for (int i = 0; i < 5; i++)
        {
            // Alpha is sampled after each second, then after a half second: 0, 1, 0, 1, 0.5. It
            // changes linearly, taking one second each way.
            Engine.Run(i < 4 ? 1 : .5f);
            seen.Add((float)System.Math.Round(flash.color.a, 2));
        }
        Assert.Equal(new[] { 0, 1, 0, 1, .5f }, seen);
    }
}
