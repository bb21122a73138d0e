using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PuzzleScene;

// J17-J22: the Spine parts, combine, draw-a-line, scratch-off, select tiles, drag and flash.
public class PuzzlePartsTests : EngineTest
{
    static T Sk<T>(string n, GameState s = GameState.Start) where T : PZG__Componnet
    {
        var g = new GameObject(n);
        var sg = g.AddComponent<SkeletonGraphic>();
        return Part<T>(g, s, p => p.GetType().GetField("skeletonArr")?.SetValue(p, new[] { sg }));
    }

    // The render line of the object named n.
    static string Line(string n)
    {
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
        Assert.True(Vector3.Distance(want, t.position) < .01f, t.name + " at " + t.position);
    }

    static void Drag(GameObject go, params Vector3[] path)
    {
        Engine.Press(go);
        foreach (var p in path)
        {
            Engine.MoveTo(p);
        }
        Engine.Release();
    }

    [Fact]
    public void SpinePartsSkinPlaySpeedUpAndEnd()
    {
        Sk<PZG__Componnet_SpineSkin>("Skin").skinName = "red";
        var play = Sk<PZG__Component_SpinePlay>("Play");
        play.autoEnd = true;
        var loop = Sk<PZG__Component_SpinePlay>("Loop");
        loop.endAnim = false;
        var one = Sk<PZG__Component_SpinePlayOne>("One");
        one.autoEnd = true;
        one.animName = "jump";
        var speed = Sk<PZG__Component_SpineSpeed>("Speed", GameState.Tap);
        var ps = Pzg<PZG_PlaySpine>(new GameObject("PlaySpine"));
        ps.gameObject.AddComponent<SkeletonGraphic>();
        var bare = Pzg<PZG_PlaySpine>(new GameObject("Bare"));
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
        for (int i = 0; i < 3; i++)
        {
            Engine.Tap(speed.gameObject);
        }
        Assert.Equal("Speed [SkeletonGraphic anim=none timeScale=0.8]", Line("Speed"));
        Assert.False(Ended(speed.gameObject));
        Engine.Tap(speed.gameObject);
        Assert.Equal("Speed [SkeletonGraphic anim=none timeScale=1]", Line("Speed"));
        Assert.True(Ended(speed.gameObject));
    }

    [Fact]
    public void ShowFocusZoomsPopsUpAndEndsAndPopShowRunsOnceAtATime()
    {
        Cam();
        var pop = Pzg<PZG_PopShow>(Obj("Pop", 0, -3), false);
        pop.showImg = Obj("Show", 0, 3);
        pop.showImg.color = new Color(1, 1, 1, 0);
        var focus = Pzg<PZG_ShowFocus>(new GameObject("Focus"));
        focus.skeletonGraphic = focus.gameObject.AddComponent<SkeletonGraphic>();
        focus.popShow = pop;
        focus.focusCircle = new GameObject("Circle").transform;
        var ring = focus.focusCircle.gameObject.AddComponent<SpriteRenderer>().material;
        ring.color = new Color(1, 1, 1, 0);
        Engine.Run(1.1f);
        Assert.Equal(1, ring.color.a);
        Assert.Equal("Focus [SkeletonGraphic anim=1 loop]", Line("Focus"));
        Engine.Run(2.2f);
        Assert.Equal(3, focus.focusCircle.localScale.x, 2);
        Assert.Equal("Show [Image sprite=Show alpha=1 enabled]", Line("Show"));
        Assert.False(Ended(focus.gameObject));
        Engine.Run(3.5f);
        Assert.True(Ended(focus.gameObject));
        Assert.Equal(20, focus.focusCircle.localScale.x, 2);
        Assert.Equal(0, ring.color.a);
        Assert.Equal(0, pop.showImg.color.a);
        Engine.Tap(pop.gameObject);
        Engine.Run(1);
        Assert.Equal(0, pop.showImg.color.a);
        pop.PZG_Start();
        Engine.Tap(pop.gameObject);
        Engine.Run(1.7f);
        Engine.Tap(pop.gameObject);
        Engine.Run(.7f);
        Assert.Equal(0, pop.showImg.color.a);
        Engine.Tap(pop.gameObject);
        Engine.Run(.7f);
        Assert.Equal(1, pop.showImg.color.a);
    }
}
