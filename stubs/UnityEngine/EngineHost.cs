// Stand-in for the Unity engine (UnityEngine): EngineHost, the stand-in's own host-facing part (not a
// Unity API): resets the world, registers and loads scenes, runs the player loop on simulated time,
// feeds input and collects errors. Not Unity's code; written for this project.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal const int RandomSeed = 12345;
        const double Step = 0.02;

        internal static double s_Time;
        static readonly Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();
        static int s_PendingScene = -1;
        static GameObject s_PrefabHolder;

        public static string DataFolder { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static List<string> Errors { get; } = new List<string>();
        public static List<string> Played { get; } = new List<string>(); // names of the clips played

        public static event Action OnReset;
        public static event Action OnFrame;

        /// <summary>
        /// Inactive root outside any scene: prefabs live under it and get no lifecycle calls.
        /// </summary>
        public static GameObject PrefabHolder
        {
            get
            {
                if (s_PrefabHolder == null)
                {
                    s_PrefabHolder = new GameObject("Prefabs", false);
                    s_PrefabHolder.m_ActiveSelf = false;
                    s_PrefabHolder.m_Scene = World.PrefabScene;
                }
                return s_PrefabHolder;
            }
        }

        /// <summary>
        /// A fresh world: every object gone (no callbacks), time 0, input cleared, PlayerPrefs read
        /// from dataFolder, logs cleared, Random reseeded, screen 720x1280. Registered scene
        /// builders are kept.
        /// </summary>
        public static void Reset(string dataFolder)
        {
            World.Clear();
            Coroutines.Clear();
            Contacts.Clear();
            s_PrefabHolder = null;
            s_PendingScene = -1;
            s_Time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Clear();
            Errors.Clear();
            Played.Clear();
            QuitRequested = false;
            Random.InitState(RandomSeed);
            Screen.width = 720;
            Screen.height = 1280;
            AudioListener.volume = 1f;
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            PlayerPrefs.Load();
            OnReset?.Invoke();
        }

        public static void RegisterScene(int index, Action build)
        {
            s_Scenes[index] = build;
        }

        internal static void RequestScene(int index)
        {
            s_PendingScene = index;
        }

        /// <summary>
        /// Destroys the scene's objects (not those kept by DontDestroyOnLoad, nor prefabs), then
        /// runs the builder; Awake/OnEnable of what it built run once it has finished.
        /// </summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject root in World.Roots.ToArray())
            {
                if (root.m_Scene == World.ActiveScene)
                {
                    World.DestroyNow(root);
                }
            }
            World.Compact();
            if (!s_Scenes.TryGetValue(index, out Action build))
            {
                Debug.LogError("LoadScene: no builder for scene " + index + ".");
                return;
            }
            World.Building++;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                World.Building--;
            }
            foreach (GameObject root in World.Roots.ToArray())
            {
                World.RefreshTree(root);
            }
        }

        /// <summary>
        /// One frame of the player loop.
        /// </summary>
        public static void Frame()
        {
            s_Time += Step * Time.timeScale;
            Time.frameCount++;

            RunStarts();
            if (Time.timeScale > 0)
            {
                CallAll(m => m.FixedUpdate);
                Contacts.Step();
            }
            CallAll(m => m.Update);
            Coroutines.ResumeWaiting();
            if (OnFrame != null)
            {
                foreach (Action handler in OnFrame.GetInvocationList())
                {
                    try
                    {
                        handler();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            CallAll(m => m.LateUpdate);
            Coroutines.ResumeEndOfFrame();
            World.DestroyPending();
            if (s_PendingScene >= 0)
            {
                int index = s_PendingScene;
                s_PendingScene = -1;
                LoadScene(index);
            }
        }

        // Start for every live behaviour not started yet, in creation order, until none is new.
        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                List<MonoBehaviour> pending = World.PendingStart;
                for (int i = 0; i < pending.Count; i++)
                {
                    MonoBehaviour b = pending[i];
                    if (b.m_EnabledCalled && !b.m_Started && !b.m_Destroyed)
                    {
                        b.m_Started = true;
                        pending.RemoveAt(i);
                        i--;
                        Messages.Call(b, b.m_Messages.Start, null);
                        any = true;
                    }
                }
            }
        }

        static void CallAll(Func<Messages, Messages.Message> pick)
        {
            List<MonoBehaviour> all = World.Behaviours;
            int count = all.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour b = all[i];
                Messages.Message m = pick(b.m_Messages);
                if (m != null && b.m_EnabledCalled && b.m_Started && !b.m_Destroyed)
                {
                    Messages.Call(b, m, null);
                }
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Step - 1e-6);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            int frames = (int)Math.Ceiling(maxSeconds / Step - 1e-6);
            for (int i = 0; ; i++)
            {
                if (condition())
                {
                    return true;
                }
                if (i >= frames)
                {
                    return false;
                }
                Frame();
            }
        }

        /// <summary>
        /// Runs one frame with the key pressed (GetKeyDown true).
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input.s_Held.Add(key);
            Frame();
            Input.s_Held.Remove(key);
        }

        /// <summary>
        /// One touch: Began at the screen centre, Moved evenly to centre + dx over the given frames,
        /// then Ended; runs those frames.
        /// </summary>
        public static void Drag(float dx, int frames = 20)
        {
            frames = Math.Max(frames, 1);
            var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Vector2 last = centre;
            SetTouch(TouchPhase.Began, centre);
            Frame();
            for (int i = 1; i <= frames; i++)
            {
                Vector2 p = centre + new Vector2(dx * i / frames, 0);
                SetTouch(TouchPhase.Moved, p);
                last = p;
                Frame();
            }
            SetTouch(TouchPhase.Ended, last);
            Frame();
            Input.s_HasTouch = false;
        }

        static void SetTouch(TouchPhase phase, Vector2 position)
        {
            Input.s_HasTouch = true;
            Input.s_Touch = new Touch { phase = phase, position = position };
            Input.s_MousePosition = position;
        }

        /// <summary>
        /// OnApplicationQuit to every awake MonoBehaviour on an active object.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in World.Behaviours.ToArray())
            {
                if (!b.m_Destroyed && b.m_Awoken && b.m_GameObject.activeInHierarchy)
                {
                    Messages.Call(b, b.m_Messages.OnApplicationQuit, null);
                }
            }
        }

        /// <summary>
        /// Live root objects of the scenes, those kept by DontDestroyOnLoad included; no prefabs.
        /// </summary>
        public static List<GameObject> Roots() => new List<GameObject>(World.Roots);
    }
}
