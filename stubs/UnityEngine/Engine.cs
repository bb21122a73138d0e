// The host: does what the Unity player does for the scripts and nothing more. It keeps the live
// objects, runs frames (Start, Update, coroutines, Invoke, LateUpdate, delayed Destroy), drives
// the pointer through the EventSystem handlers, loads registered scenes, holds registered prefabs,
// delivers UnityPlayer.UnitySendMessage calls on the next frame and renders the active hierarchy
// as text.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<string> Logs = new List<string>();
        static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(string obj, string method, string arg)> messages = new List<(string, string, string)>();
        static readonly List<Action> pointerActions = new List<Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static GameObject prefabRoot;
        static string pendingScene;
        static AsyncOperation pendingAsync;
        static PointerEventData pointer;
        static GameObject pressTarget;
        static bool dragging;

        public static string ActiveScene { get; private set; }

        // An inactive root that holds prefabs, so that their scripts wake only in their clones.
        public static Transform PrefabRoot
        {
            get
            {
                if (prefabRoot == null)
                {
                    prefabRoot = new GameObject("(prefabs)");
                    prefabRoot.dontDestroy = true;
                    prefabRoot.SetActive(false);
                }
                return prefabRoot.transform;
            }
        }

        internal static void Register(GameObject go)
        {
            all.Add(go);
            roots.Add(go);
        }

        internal static GameObject[] Objects()
        {
            return all.ToArray();
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            if (prefab.transform.parent != PrefabRoot)
            {
                prefab.transform.SetParent(PrefabRoot, false);
            }
            prefabs[path] = prefab;
        }

        internal static GameObject FindPrefab(string path)
        {
            return prefabs.TryGetValue(path, out var go) ? go : null;
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            pendingAsync = new AsyncOperation();
            pendingAsync.sceneName = name;
            return pendingAsync;
        }

        static void LoadScene(string name)
        {
            foreach (var root in roots.ToArray())
            {
                if (!root.dontDestroy)
                {
                    DestroyNow(root);
                }
            }
            ActiveScene = name;
            // An unregistered name still tears down the old scene and becomes ActiveScene with
            // nothing built. Unity instead logs an error for a scene it can't load and keeps the
            // current one.
            if (scenes.TryGetValue(name, out var build))
            {
                build();
            }
        }

        public static void QueueUnityMessage(string objectName, string method, string arg)
        {
            messages.Add((objectName, method, arg));
        }

        // ---- frames ----

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        public static void Run(float seconds)
        {
            Frames((int)Math.Round(seconds / Time.deltaTime));
        }

        public static void Frame()
        {
            ScreenCapture.EndOfFrame();
            Time.frameCount++;
            // Time.time is recomputed as the frame count times Time.deltaTime, rather than added
            // up from measured frame durations as in Unity.
            Time.time = Time.frameCount * Time.deltaTime;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            else if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                AsyncOperation op = pendingAsync;
                pendingAsync = null;
                LoadScene(op.sceneName);
                op.isDone = true;
            }
            var delivered = messages.ToArray();
            messages.Clear();
            foreach (var m in delivered)
            {
                GameObject target = GameObject.Find(m.obj);
                if (target == null)
                {
                    Debug.LogWarning("UnitySendMessage: object " + m.obj + " not found");
                    continue;
                }
                target.SendMessage(m.method, m.arg);
            }
            Physics2D.Step();
            var actions = pointerActions.ToArray();
            pointerActions.Clear();
            foreach (var a in actions)
            {
                a();
            }
            foreach (var mb in Behaviours())
            {
                if (!mb.started && mb.isActiveAndEnabled && mb.awoken)
                {
                    mb.started = true;
                    // Message discards the return value, so a Start written as an IEnumerator only
                    // builds its enumerator and its body never runs. Unity runs such a Start as a
                    // coroutine.
                    Message(mb, "Start");
                }
            }
            foreach (var mb in Behaviours())
            {
                if (mb.started && mb.isActiveAndEnabled)
                {
                    Message(mb, "Update");
                }
            }
            foreach (var inv in invokes.ToArray())
            {
                if (Time.time >= inv.at)
                {
                    invokes.Remove(inv);
                    if (inv.mb)
                    {
                        // With a null argument, FindMethod also accepts a method with one optional
                        // or reference-type parameter, which Call fills with its default or null.
                        // A name with no fitting method is skipped silently. Unity invokes only
                        // parameterless methods and logs an error when a method couldn't be
                        // called.
                        MethodInfo m = FindMethod(inv.mb.GetType(), inv.method, null);
                        if (m != null)
                        {
                            Call(inv.mb, m, null);
                        }
                    }
                }
            }
            foreach (var mb in Behaviours())
            {
                foreach (var c in mb.coroutines.ToArray())
                {
                    c.Tick();
                }
            }
            DG.Tweening.TweenRunner.Step();
            foreach (var mb in Behaviours())
            {
                if (mb.started && mb.isActiveAndEnabled)
                {
                    Message(mb, "LateUpdate");
                }
            }
            foreach (var d in destroys.ToArray())
            {
                if (Time.time >= d.at)
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in all.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        // ---- messages by name ----

        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            int wanted = arg == null ? -1 : 1;
            var key = (type, name, wanted);
            if (methods.TryGetValue(key, out var found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name)
                    {
                        continue;
                    }
                    var ps = m.GetParameters();
                    bool fits = ps.Length == 0 || (ps.Length == 1 && (arg == null ? (ps[0].IsOptional || !ps[0].ParameterType.IsValueType) : ps[0].ParameterType.IsInstanceOfType(arg)));
                    if (fits && (found == null || (ps.Length == 1 && arg != null)))
                    {
                        found = m;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methods[key] = found;
            return found;
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            if (args == null && m.GetParameters().Length == 1)
            {
                args = new object[] { m.GetParameters()[0].HasDefaultValue ? m.GetParameters()[0].DefaultValue : null };
            }
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }

        static void Message(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, null);
            if (m != null && m.GetParameters().Length == 0)
            {
                Call(c, m, null);
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            invokes.Add((mb, method, Time.time + delay - 0.0001f));
        }

        // ---- activation and destruction ----

        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Message(b, "Awake");
            }
            if (b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                Message(b, "OnEnable");
            }
        }

        internal static void SetEnabledState(Behaviour b, bool on)
        {
            if (on && !b.enableCalled)
            {
                b.enableCalled = true;
                Message(b, "OnEnable");
            }
            else if (!on && b.enableCalled)
            {
                b.enableCalled = false;
                Message(b, "OnDisable");
            }
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (var c in go.components.ToArray())
            {
                Activate(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                ActivateTree(child.gameObject);
            }
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                Disable(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DeactivateTree(child.gameObject);
            }
        }

        static void Disable(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
            if (c is Behaviour b && b.enableCalled)
            {
                SetEnabledState(b, false);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null))
            {
                destroys.Add((obj, Time.time + delay - 0.0001f));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyTree(go);
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
                    return;
                }
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (var c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            go.destroyed = true;
            all.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            Disable(c);
            if (c is Behaviour b && b.awoken)
            {
                Message(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- the pointer ----

        public static void Press(GameObject go, int button = 0)
        {
            Vector3 screen = ScreenOf(go.transform.position);
            Input.mousePosition = screen;
            Input.Press(button);
            pointerActions.Add(() =>
            {
                pointer = new PointerEventData(EventSystem.current);
                pointer.position = screen;
                pointer.pressPosition = screen;
                pointer.button = (PointerEventData.InputButton)button;
                dragging = false;
                // Only the given object is tested, so something drawn over it never takes the
                // press. Unity raycasts at the screen position, and the topmost hit receives it.
                pressTarget = Hit(go) ? go : null;
                if (pressTarget == null)
                {
                    return;
                }
                GameObject down = Execute<IPointerDownHandler>(pressTarget, true, h => h.OnPointerDown(pointer));
                pointer.pointerPress = down ?? HandlerOf<IPointerClickHandler>(pressTarget);
                pointer.pointerDrag = HandlerOf<IDragHandler>(pressTarget);
                if (pointer.pointerDrag != null)
                {
                    Execute<IInitializePotentialDragHandler>(pointer.pointerDrag, false, h => h.OnInitializePotentialDrag(pointer));
                }
            });
            Frame();
        }

        public static void MoveTo(Vector3 worldPosition)
        {
            Vector3 screen = ScreenOf(worldPosition);
            Vector2 delta = (Vector2)(screen - Input.mousePosition);
            Input.mousePosition = screen;
            pointerActions.Add(() =>
            {
                if (pointer == null || pointer.pointerDrag == null || !Input.GetMouseButton((int)pointer.button))
                {
                    return;
                }
                pointer.position = screen;
                pointer.delta = delta;
                // The first move starts a drag whatever its distance. Unity's EventSystem begins a
                // drag only once the pointer has moved past its pixel drag threshold.
                if (!dragging)
                {
                    dragging = true;
                    pointer.dragging = true;
                    Execute<IBeginDragHandler>(pointer.pointerDrag, false, h => h.OnBeginDrag(pointer));
                }
                Execute<IDragHandler>(pointer.pointerDrag, false, h => h.OnDrag(pointer));
            });
            Frame();
        }

        public static void Release()
        {
            int button = pointer == null ? 0 : (int)pointer.button;
            Input.Release(button);
            pointerActions.Add(() =>
            {
                if (pointer == null)
                {
                    return;
                }
                PointerEventData data = pointer;
                pointer = null;
                data.position = Input.mousePosition;
                if (data.pointerPress != null)
                {
                    Execute<IPointerUpHandler>(data.pointerPress, false, h => h.OnPointerUp(data));
                    // The click is decided by the pressed object, not by what lies under the
                    // pointer at release. Unity raycasts again at release and clicks only if that
                    // hit leads to the same click handler.
                    if (!dragging && pressTarget != null && data.pointerPress == HandlerOf<IPointerClickHandler>(pressTarget))
                    {
                        Execute<IPointerClickHandler>(data.pointerPress, false, h => h.OnPointerClick(data));
                    }
                }
                if (dragging)
                {
                    Execute<IEndDragHandler>(data.pointerDrag, false, h => h.OnEndDrag(data));
                }
                dragging = false;
            });
            Frame();
        }

        public static void Tap(GameObject go)
        {
            Press(go);
            Release();
        }

        public static void SetTouches(params Vector3[] worldPositions)
        {
            var touches = new Touch[worldPositions.Length];
            for (int i = 0; i < touches.Length; i++)
            {
                touches[i].position = ScreenOf(worldPositions[i]);
                touches[i].fingerId = i;
            }
            Input.touchArray = touches;
        }

        public static void SetGyro(Quaternion attitude)
        {
            Input.gyro.attitude = attitude;
        }

        static Vector3 ScreenOf(Vector3 world)
        {
            Camera cam = Camera.main;
            return cam != null ? cam.WorldToScreenPoint(world) : world;
        }

        // A raycast reaches an active object whose Graphic is a raycast target, unless a
        // CanvasGroup above it stops blocking raycasts.
        static bool Hit(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return false;
            }
            var graphic = go.GetComponent<UnityEngine.UI.Graphic>();
            if (graphic != null && (!graphic.raycastTarget || !graphic.enabled))
            {
                return false;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.blocksRaycasts)
                {
                    return false;
                }
            }
            return true;
        }

        static GameObject HandlerOf<T>(GameObject target)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                foreach (var c in t.gameObject.components)
                {
                    if (c is T && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        static GameObject Execute<T>(GameObject target, bool upwards, Action<T> action)
        {
            GameObject handler = upwards ? HandlerOf<T>(target) : target;
            if (handler == null)
            {
                return null;
            }
            foreach (var c in handler.components.ToArray())
            {
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    try
                    {
                        action(h);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.ToString());
                    }
                }
            }
            return handler;
        }

        // ---- render and reset ----

        public static string Render()
        {
            var sb = new StringBuilder();
            foreach (var root in roots.ToArray())
            {
                Render(root, 0, sb);
            }
            return sb.ToString();
        }

        static void Render(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeSelf || go.destroyed)
            {
                return;
            }
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (var c in go.components)
            {
                string text = c.Describe();
                if (text != null)
                {
                    sb.Append(" [").Append(text).Append(']');
                }
            }
            sb.AppendLine();
            foreach (Transform child in go.transform.children)
            {
                Render(child.gameObject, depth + 1, sb);
            }
        }

        public static void Reset(bool keepPrefs = false)
        {
            foreach (var go in all)
            {
                go.destroyed = true;
                foreach (var c in go.components)
                {
                    c.destroyed = true;
                }
            }
            all.Clear();
            roots.Clear();
            scenes.Clear();
            prefabs.Clear();
            destroys.Clear();
            invokes.Clear();
            messages.Clear();
            pointerActions.Clear();
            Logs.Clear();
            prefabRoot = null;
            pendingScene = null;
            pendingAsync = null;
            pointer = null;
            pressTarget = null;
            dragging = false;
            ActiveScene = null;
            Time.frameCount = 0;
            Time.time = 0;
            Input.ResetState();
            Physics2D.ResetState();
            DG.Tweening.TweenRunner.ResetState();
            PlayerPrefs.ResetState(!keepPrefs);
            Resources.ResetState();
            ScreenCapture.ResetState();
            com.unity3d.player.UnityPlayer.ResetState();
        }
    }
}
