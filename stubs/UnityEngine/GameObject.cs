// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Behaviour, activation and
// SendMessage. Not Unity's code; written for this project.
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

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal string m_Tag = "Untagged";
        [NonSerialized] internal int m_Scene;   // for roots: World.ActiveScene, PersistentScene or PrefabScene
        [NonSerialized] readonly RectTransform m_Transform;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool addToScene)
        {
            m_Name = name;
            // Every object gets a RectTransform here, unlike Unity, where a plain new GameObject
            // gets a Transform.
            m_Transform = new RectTransform();
            World.AddToObject(this, m_Transform);
            if (addToScene)
            {
                World.Roots.Add(this);
            }
        }

        public Transform transform => m_Transform;

        public GameObject gameObject => this;

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted in this stub, unlike Unity, which throws when the tag is not
            // defined in the project.
            set { m_Tag = value; }
        }

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_Dying)
                {
                    return false;
                }
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy)
            {
                World.RefreshTree(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform))
            {
                return m_Transform;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            World.AddToObject(this, c);
            if (c is MonoBehaviour mb)
            {
                World.Refresh(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t && !c.m_Destroyed)
                {
                    return t;
                }
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (go.m_Destroyed || (!includeInactive && !go.activeInHierarchy))
            {
                return;
            }
            foreach (Component c in go.m_Components)
            {
                if (c is T t && !c.m_Destroyed)
                {
                    list.Add(t);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                Collect(child.m_GameObject, includeInactive, list);
            }
        }

        public void SendMessage(string methodName) => World.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value) => World.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) => World.SendMessage(this, methodName, null, false, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options) => World.SendMessage(this, methodName, value, true, options);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;

        public Transform transform => m_GameObject?.transform;

        public override string name
        {
            get { return m_GameObject?.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (this is MonoBehaviour mb)
                {
                    World.Refresh(mb);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }

    /// <summary>
    /// The world's bookkeeping: every object, the roots of the scenes, activation (Awake, OnEnable,
    /// OnDisable), end-of-frame destruction and message sending.
    /// </summary>
    internal static class World
    {
        internal const int ActiveScene = 0;
        internal const int PersistentScene = 1;
        internal const int PrefabScene = 2;

        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> PendingStart = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> Colliders = new List<Collider2D>();
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static int Building;   // > 0 while a scene builder runs: activation waits until it ends

        static readonly Dictionary<(Type, string, bool), MethodInfo> s_Receivers = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static void AddToObject(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            Components.Add(c);
            if (c is MonoBehaviour mb)
            {
                mb.m_Messages = Messages.For(mb.GetType());
                Behaviours.Add(mb);
                PendingStart.Add(mb);
            }
            else if (c is Collider2D col)
            {
                Colliders.Add(col);
            }
        }

        // Puts t under parent keeping its local values, with no activation change.
        internal static void Attach(Transform t, Transform parent)
        {
            t.m_Parent = parent;
            parent.m_Children.Add(t);
        }

        internal static GameObject RootOf(GameObject go)
        {
            Transform t = go.transform;
            while (t.m_Parent != null)
            {
                t = t.m_Parent;
            }
            return t.m_GameObject;
        }

        internal static void Reparent(Transform t, Transform parent, bool worldPositionStays)
        {
            if (t.m_Parent == parent || t.m_Destroyed)
            {
                return;
            }
            for (Transform p = parent; p != null; p = p.m_Parent)
            {
                if (p == t)
                {
                    Debug.LogError("SetParent: an object cannot go under itself or its own children.");
                    return;
                }
            }
            GameObject go = t.m_GameObject;
            Vector3 position = t.position;
            Quaternion rotation = t.rotation;
            Vector3 scale = t.lossyScale;
            bool was = go.activeInHierarchy;
            int scene = RootOf(go).m_Scene;
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
            }
            else
            {
                Roots.Remove(go);
            }
            t.m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(t);
            }
            else
            {
                go.m_Scene = scene == PrefabScene ? ActiveScene : scene;
                Roots.Add(go);
            }
            if (worldPositionStays)
            {
                t.position = position;
                t.rotation = rotation;
                Vector3 ps = parent != null ? parent.lossyScale : Vector3.one;
                t.m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != go.activeInHierarchy)
            {
                RefreshTree(go);
            }
        }

        internal static float Div(float a, float b) => b == 0 ? 0 : a / b;

        internal static void RefreshTree(GameObject go)
        {
            if (Building > 0)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Refresh(mb);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                RefreshTree(child.m_GameObject);
            }
        }

        /// <summary>
        /// Brings a behaviour's lifecycle state in line with its object: Awake once on the first
        /// activation, OnEnable/OnDisable as it becomes live or not, coroutines stopped when its
        /// object is inactive or destroyed.
        /// </summary>
        internal static void Refresh(MonoBehaviour b)
        {
            if (Building > 0 || b.m_Destroyed)
            {
                return;
            }
            bool live = !b.m_Dying && b.m_GameObject.activeInHierarchy;
            if (live && !b.m_Awoken)
            {
                b.m_Awoken = true;
                Messages.Call(b, b.m_Messages.Awake, null);
                live = !b.m_Dying && !b.m_Destroyed && b.m_GameObject.activeInHierarchy;
            }
            bool on = live && b.m_Enabled;
            if (on && !b.m_EnabledCalled)
            {
                b.m_EnabledCalled = true;
                Messages.Call(b, b.m_Messages.OnEnable, null);
            }
            else if (!on && b.m_EnabledCalled)
            {
                b.m_EnabledCalled = false;
                Messages.Call(b, b.m_Messages.OnDisable, null);
            }
            if (b.m_Coroutines.Count > 0 && (b.m_Dying || !b.m_GameObject.activeInHierarchy))
            {
                Coroutines.StopAll(b);
            }
        }

        internal static void DestroyPending()
        {
            if (PendingDestroy.Count == 0)
            {
                return;
            }
            while (PendingDestroy.Count > 0)
            {
                Object o = PendingDestroy[0];
                PendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            Compact();
        }

        internal static void Compact()
        {
            Components.RemoveAll(c => c.m_Destroyed);
            Behaviours.RemoveAll(c => c.m_Destroyed);
            PendingStart.RemoveAll(c => c.m_Destroyed);
            Colliders.RemoveAll(c => c.m_Destroyed);
        }

        /// <summary>
        /// OnDisable for what was live, OnDestroy for what was awake, then detach and mark gone.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed || o.m_Dying)
            {
                return;
            }
            if (o is GameObject go)
            {
                var all = new List<GameObject>();
                Subtree(go, all);
                foreach (GameObject g in all)
                {
                    g.m_Dying = true;
                    foreach (Component c in g.m_Components)
                    {
                        c.m_Dying = true;
                    }
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour mb)
                        {
                            Refresh(mb);
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.m_Awoken)
                        {
                            Messages.Call(mb, mb.m_Messages.OnDestroy, null);
                        }
                    }
                }
                Transform t = go.transform;
                if (t.m_Parent != null)
                {
                    t.m_Parent.m_Children.Remove(t);
                }
                else
                {
                    Roots.Remove(go);
                }
                foreach (GameObject g in all)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components)
                    {
                        c.m_Destroyed = true;
                    }
                }
            }
            else if (o is Component comp)
            {
                comp.m_Dying = true;
                if (comp is MonoBehaviour mb)
                {
                    Refresh(mb);
                    if (mb.m_Awoken)
                    {
                        Messages.Call(mb, mb.m_Messages.OnDestroy, null);
                    }
                }
                comp.m_GameObject.m_Components.Remove(comp);
                comp.m_Destroyed = true;
            }
            else
            {
                o.m_Destroyed = true;
            }
        }

        internal static void Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.m_Children)
            {
                Subtree(child.m_GameObject, list);
            }
        }

        // Marks every object gone without callbacks.
        internal static void Clear()
        {
            foreach (Component c in Components)
            {
                c.m_Destroyed = true;
                c.m_GameObject.m_Destroyed = true;
            }
            Components.Clear();
            Behaviours.Clear();
            PendingStart.Clear();
            Colliders.Clear();
            Roots.Clear();
            PendingDestroy.Clear();
            Building = 0;
        }

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            // Behaviours get the message even when the object is inactive, unlike Unity, which
            // sends no messages to inactive objects.
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = Receiver(mb.GetType(), methodName, hasValue);
                if (m == null)
                {
                    continue;
                }
                received = true;
                try
                {
                    object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
                    m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage: nothing on " + go.name + " takes " + methodName + ".");
            }
        }

        internal static MethodInfo Receiver(Type type, string name, bool hasValue)
        {
            var key = (type, name, hasValue);
            if (s_Receivers.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            MethodInfo best = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && best == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int n = m.GetParameters().Length;
                    if (hasValue && n == 1)
                    {
                        best = m;
                        break;
                    }
                    if (n == 0 && best == null)
                    {
                        best = m;
                        if (!hasValue)
                        {
                            break;
                        }
                    }
                }
            }
            s_Receivers[key] = best;
            return best;
        }
    }
}
