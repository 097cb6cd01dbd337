// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, its messages called by name, and
// coroutines with their yield instructions. Not Unity's code; written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal Messages m_Messages;
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_EnabledCalled;   // OnEnable ran and OnDisable not since: the behaviour is live
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        public void StopAllCoroutines() => Coroutines.StopAll(this);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal double m_ResumeAt;
        internal bool m_Done;

        internal Coroutine()
        {
        }
    }

    /// <summary>
    /// The messages a behaviour type defines (public or private), looked up once per type.
    /// </summary>
    internal sealed class Messages
    {
        internal sealed class Message
        {
            internal MethodInfo Method;
            internal bool TakesArgument;
        }

        static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();

        internal Message Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy,
            OnApplicationQuit, OnCollisionEnter2D, OnTriggerEnter2D;

        internal static Messages For(Type type)
        {
            if (!s_Cache.TryGetValue(type, out Messages m))
            {
                m = new Messages
                {
                    Awake = Find(type, "Awake"),
                    OnEnable = Find(type, "OnEnable"),
                    Start = Find(type, "Start"),
                    Update = Find(type, "Update"),
                    FixedUpdate = Find(type, "FixedUpdate"),
                    LateUpdate = Find(type, "LateUpdate"),
                    OnDisable = Find(type, "OnDisable"),
                    OnDestroy = Find(type, "OnDestroy"),
                    OnApplicationQuit = Find(type, "OnApplicationQuit"),
                    OnCollisionEnter2D = Find(type, "OnCollisionEnter2D"),
                    OnTriggerEnter2D = Find(type, "OnTriggerEnter2D"),
                };
                s_Cache[type] = m;
            }
            return m;
        }

        // The same lookup SendMessage uses, so a message and a sent method are found alike.
        static Message Find(Type type, string name)
        {
            MethodInfo m = World.Receiver(type, name, true);
            return m == null ? null : new Message { Method = m, TakesArgument = m.GetParameters().Length == 1 };
        }

        // Calls a message; an exception is logged and the caller goes on. A message written as a
        // coroutine (returns IEnumerator) is started as one.
        internal static void Call(MonoBehaviour b, Message m, object argument)
        {
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.TakesArgument ? new[] { argument } : null, null);
                // Any message that returns IEnumerator is started as a coroutine here, Update
                // included, whereas Unity takes coroutines only for some messages such as Start
                // and the collision and trigger ones, and reports an error for Update.
                if (result is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>
    /// Runs coroutines: synchronously to the first yield when started, then resumed by the loop.
    /// </summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();
        static List<Coroutine> s_EndOfFrame = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: no routine given.");
                return null;
            }
            if (owner.m_Destroyed || owner.m_Dying || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine: " + owner.name + " is not active, so the routine does not run.");
                return null;
            }
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            owner.m_Coroutines.Add(co);
            s_All.Add(co);
            Step(co);
            return co;
        }

        internal static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Owner.m_Coroutines.Remove(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in owner.m_Coroutines.ToArray())
            {
                Finish(co);
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object wait = top.Current;
                if (wait is IEnumerator nested && !(wait is CustomYieldInstruction))
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = wait;
                co.m_WaitFrame = Time.frameCount;
                if (wait is WaitForSeconds seconds)
                {
                    co.m_ResumeAt = EngineHost.s_Time + seconds.m_Seconds;
                }
                else if (wait is WaitForEndOfFrame)
                {
                    s_EndOfFrame.Add(co);
                }
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.m_Done || co.m_WaitFrame >= Time.frameCount)
            {
                return false;
            }
            switch (co.m_Wait)
            {
                case WaitForSeconds _:
                    return EngineHost.s_Time + 1e-6 >= co.m_ResumeAt;
                case WaitForEndOfFrame _:
                    return false;
                case Coroutine inner:
                    return inner.m_Done;
                case CustomYieldInstruction custom:
                    try
                    {
                        return !custom.keepWaiting;
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        Finish(co);
                        return false;
                    }
                default:
                    return true;
            }
        }

        // After Update: yield null, elapsed WaitForSeconds, true WaitUntil, finished nested ones.
        internal static void ResumeWaiting()
        {
            int count = s_All.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine co = s_All[i];
                if (Ready(co))
                {
                    Step(co);
                }
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        internal static void ResumeEndOfFrame()
        {
            List<Coroutine> due = s_EndOfFrame;
            s_EndOfFrame = new List<Coroutine>();
            foreach (Coroutine co in due)
            {
                if (!co.m_Done)
                {
                    Step(co);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine co in s_All)
            {
                co.m_Done = true;
            }
            s_All.Clear();
            s_EndOfFrame.Clear();
        }
    }
}
