// Stand-in for the Unity engine (UnityEngine): the base Object (Unity's null, Instantiate, Destroy,
// DontDestroyOnLoad, FindObjectOfType). Not Unity's code; written for this project.
#pragma warning disable SYSLIB0050 // [Serializable] and [NonSerialized] are what Unity serializes by
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;

        [NonSerialized] internal int m_Id = ++s_NextId;
        [NonSerialized] internal string m_Name = "";
        [NonSerialized] internal bool m_Destroyed;     // gone: compares equal to null
        [NonSerialized] internal bool m_Dying;         // being torn down right now
        [NonSerialized] internal bool m_PendingDestroy;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        // Destroy takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.m_PendingDestroy)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroy: a Transform goes only with its object; destroy the object.");
                return;
            }
            obj.m_PendingDestroy = true;
            World.PendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go))
            {
                return;
            }
            if (go.transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad: " + go.name + " has a parent; only top-level objects are kept across scenes.");
                return;
            }
            go.m_Scene = World.PersistentScene;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in World.Components)
            {
                if (c is T t && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
                {
                    return t;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, default, default);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, default, default);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, position, rotation);
        }
    }

    /// <summary>
    /// Deep copy for Instantiate: the hierarchy with every component, serialized fields copied and
    /// references into the copied hierarchy remapped.
    /// </summary>
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> s_Serializable = new Dictionary<Type, bool>();
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("Instantiate: nothing to copy (null).");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = (Object)Create(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }

            var pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(srcRoot, map, pairs);
            foreach (var (src, dst) in pairs)
            {
                if (src is Behaviour sb)
                {
                    ((Behaviour)dst).m_Enabled = sb.m_Enabled;
                }
                CopyFields(src, dst, map);
            }
            root.m_Name = srcRoot.m_Name + "(Clone)";

            Transform t = root.transform;
            if (parent != null)
            {
                World.Attach(t, parent);
            }
            else
            {
                World.Roots.Add(root);
            }
            if (place)
            {
                t.position = position;
                t.rotation = rotation;
            }
            else if (parent == null)
            {
                t.position = srcRoot.transform.position;
                t.rotation = srcRoot.transform.rotation;
            }
            World.RefreshTree(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.m_Name, false);
            dst.m_Tag = src.m_Tag;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            RectTransform st = (RectTransform)src.transform, dt = (RectTransform)dst.transform;
            map[st] = dt;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            dt.m_SizeDelta = st.m_SizeDelta;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                var copy = (Component)Create(c.GetType());
                World.AddToObject(dst, copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in st.m_Children)
            {
                if (!child.m_Destroyed)
                {
                    World.Attach(CloneTree(child.m_GameObject, map, pairs).transform, dt);
                }
            }
            return dst;
        }

        static object Create(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                f.SetValue(dst, CloneValue(f.GetValue(src), map));
            }
        }

        static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string)
            {
                return value;
            }
            if (map.TryGetValue(value, out object done))
            {
                return done;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (object item in (IList)value)
                {
                    copy.Add(CloneValue(item, map));
                }
                return copy;
            }
            if (!IsSerializable(t))
            {
                return value;
            }
            // A plain object is copied by its runtime type, and a second reference to it in the
            // same copy gets the same new object from map, whereas Unity serializes such fields by
            // their declared type and as separate copies, so derived fields are dropped and
            // sharing is lost.
            object plain = Create(t);
            map[value] = plain;
            CopyFields(value, plain, map);
            return plain;
        }

        /// <summary>
        /// Fields Instantiate copies: public or [SerializeField] instance fields of a serializable
        /// type (every such field for the engine's own types), never static, const, readonly or
        /// [NonSerialized]. The engine's base classes keep their own bookkeeping.
        /// </summary>
        static FieldInfo[] FieldsOf(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] cached))
            {
                return cached;
            }
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || !IsSerializable(f.FieldType))
                    {
                        continue;
                    }
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || t.Assembly == s_Engine)
                    {
                        list.Add(f);
                    }
                }
            }
            cached = list.ToArray();
            s_Fields[type] = cached;
            return cached;
        }

        static bool IsSerializable(Type t)
        {
            if (s_Serializable.TryGetValue(t, out bool known))
            {
                return known;
            }
            bool result;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                result = true;
            }
            else if (typeof(Delegate).IsAssignableFrom(t))
            {
                result = false;
            }
            else if (typeof(Object).IsAssignableFrom(t))
            {
                result = true;
            }
            else if (t.IsArray)
            {
                // An array of arrays passes this test, and a List of Lists passes the next one,
                // unlike Unity, which serializes neither nested arrays nor nested lists.
                result = t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                result = IsSerializable(t.GetGenericArguments()[0]);
            }
            else if (t.IsValueType)
            {
                // Every struct counts as serializable here, System ones included, unlike Unity,
                // which serializes a custom struct only when it is marked [Serializable].
                result = true;
            }
            else if (t.IsInterface || t.IsAbstract || t == typeof(object) || (t.Namespace ?? "").StartsWith("System"))
            {
                result = false;
            }
            else
            {
                // [Serializable] classes, and the engine's own plain data classes (e.g. UnityEvent).
                result = (t.Attributes & TypeAttributes.Serializable) != 0 || (t.Assembly == s_Engine && (t.Namespace ?? "").StartsWith("UnityEngine"));
            }
            s_Serializable[t] = result;
            return result;
        }
    }
}
