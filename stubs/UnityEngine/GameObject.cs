// Stand-in for UnityEngine.GameObject: components, activation, messages by method name and Find.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;
        public int layer;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] types) : this(name, true)
        {
            foreach (var t in types)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            // Every object here starts with a RectTransform as components[0], unlike Unity, where
            // a plain GameObject gets a Transform and only UI objects get a RectTransform.
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                if (value)
                {
                    Engine.ActivateTree(this);
                }
                else
                {
                    Engine.DeactivateTree(this);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var needed in new[] { req.m_Type0, req.m_Type1 })
                {
                    if (needed != null && !needed.IsAbstract && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                Engine.Activate(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            results.Clear();
            GetComponentsInChildren(false, results);
        }

        internal void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            results.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.GetComponentsInChildren(includeInactive, results);
            }
        }

        public T GetComponentInParent<T>()
        {
            // This stub also searches inactive parents, while Unity's GetComponentInParent skips
            // inactive objects unless it is asked to include them.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                received |= t.gameObject.Deliver(methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return false;
            }
            bool received = false;
            foreach (var c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed)
                {
                    continue;
                }
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value);
                if (m != null)
                {
                    received = true;
                    Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            return received;
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Engine.Objects())
            {
                // Only the bare name is compared, so a path such as "Parent/Child" matches nothing
                // here, whereas Unity's Find follows such a path through the hierarchy.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public bool CompareTag(string t)
        {
            // A tag that is not defined just gives false in this stub, unlike Unity, which reports
            // an error for it.
            return tag == t;
        }
    }
}
