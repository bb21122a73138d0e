// Stand-in for UnityEngine.Object: names, destroyed objects comparing equal to null, Destroy,
// Instantiate (a hierarchy cloned with the references inside it pointing at the clone) and
// DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Gives objects names, makes destroyed objects compare equal to null, and clones a GameObject
    /// hierarchy by copying each object and component, then pointing references that lead into the
    /// copied tree at their copies.
    /// </summary>
    public class Object
    {
        string objName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.objName : objName; }
            set { if (this is Component c) c.gameObject.objName = value; else objName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // Uses the short type name here, unlike Unity, which prints the full one, such as
            // UnityEngine.GameObject.
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go)
            {
                // Marks the root even for a child object in this stub, unlike Unity, which accepts
                // only root objects and warns otherwise.
                go.transform.root.gameObject.dontDestroy = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.Objects())
            {
                if (go.activeInHierarchy && go.GetComponent<T>() is T found && found)
                {
                    return found;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, true);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Clone(original, null, false, false);
            Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            if (t)
            {
                t.position = position;
                t.rotation = rotation;
                Engine.ActivateTree(t.gameObject);
            }
            return clone;
        }

        static T Clone<T>(T original, Transform parent, bool hasParent, bool activate = true) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                return (T)original.MemberwiseClone();
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Value is Component c && !(c is Transform))
                {
                    Remap(c, map);
                }
            }
            if (hasParent)
            {
                copy.transform.SetParentQuiet(parent);
            }
            else
            {
                copy.transform.localPosition = source.transform.position;
                copy.transform.localRotation = source.transform.rotation;
            }
            if (activate)
            {
                Engine.ActivateTree(copy);
            }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The copy keeps the source name in this stub, unlike Unity, which adds "(Clone)" to
            // the root of an instantiated object.
            var go = new GameObject(source.name, false);
            go.activeSelf = source.activeSelf;
            go.layer = source.layer;
            go.tag = source.tag;
            Transform st = source.transform;
            RectTransform gt = (RectTransform)go.transform;
            gt.localPosition = st.localPosition;
            gt.localRotation = st.localRotation;
            gt.localScale = st.localScale;
            gt.sizeDelta = ((RectTransform)st).sizeDelta;
            map[source] = go;
            map[st] = gt;
            foreach (var comp in source.components)
            {
                if (comp is Transform)
                {
                    continue;
                }
                // MemberwiseClone copies every field, private unserialized ones too, unlike
                // Unity's Instantiate, which copies only serialized fields.
                var c = (Component)comp.MemberwiseClone();
                c.gameObject = go;
                c.ResetEngineState();
                go.components.Add(c);
                map[comp] = c;
            }
            foreach (Transform child in st.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParentQuiet(gt);
            }
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                if (t == typeof(Behaviour) || t == typeof(MonoBehaviour))
                {
                    continue;
                }
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v == null)
                    {
                        continue;
                    }
                    if (v is Object o)
                    {
                        f.SetValue(c, map.TryGetValue(o, out var m) ? m : o);
                    }
                    else if (v is Delegate)
                    {
                        f.SetValue(c, null);
                    }
                    else if (v is Array arr)
                    {
                        var copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m))
                            {
                                copy.SetValue(m, i);
                            }
                        }
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in list)
                        {
                            copy.Add(e is Object eo && map.TryGetValue(eo, out var m) ? m : e);
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }
}
