// Small scenes for the puzzle kit tests: the main camera, objects with an Image (and a box) at a
// position, PZG bases and PZG parts with their fields set.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class PuzzleScene
{
    // The main camera at z=-10, so the pointer maps to world points at z=0.
    public static Camera Cam()
    {
        var go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        return go.AddComponent<Camera>();
    }

    // An object at (x, y) with an Image whose sprite is named after it; box adds a BoxCollider2D.
    public static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, bool box = false)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Image>().sprite = Resources.Load<Sprite>(name);
        if (box)
        {
            go.AddComponent<BoxCollider2D>();
        }
        return go;
    }

    // Adds a PZG base (or subclass) before any part, so no PZG_Base is auto-added.
    public static T Pzg<T>(GameObject go, bool autoStart = true) where T : PZG_Base
    {
        T b = go.AddComponent<T>();
        b.autoStart = autoStart;
        return b;
    }

    // Adds a part acting on the given state, then sets its fields.
    public static T Part<T>(GameObject go, GameState state, Action<T> set = null) where T : PZG__Componnet
    {
        T part = go.AddComponent<T>();
        part.activeState = state;
        set?.Invoke(part);
        return part;
    }

    public static PZG_Base Base(GameObject go)
    {
        return go.GetComponent<PZG_Base>();
    }

    public static bool Ended(GameObject go)
    {
        return Base(go).gameState == GameState.End;
    }
}
