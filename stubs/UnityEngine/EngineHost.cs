// Stand-in for the Unity engine (UnityEngine): the frame loop, Time, Input, Screen, and EngineHost (the stand-in's own API for the start and tests).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static event Action Resetting;
        public static string StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Reset()
        {
            foreach (var b in Engine.behaviours.ToArray()) if (b.live) { b.live = false; Engine.Call(b, "OnDisable"); }
            foreach (var g in Engine.objects.Where(g => g.transform.parentT == null).ToArray()) Engine.DestroyNow(g);
            Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.routines.Clear(); Engine.invokes.Clear(); Engine.destroys.Clear();
            Engine.now = 0; Engine.frameCount = 0; Time.timeScale = 1; Time.deltaTime = 0;
            Input.pending = null; Input.pressed = false; Input.mousePosition = Vector3.zero;
            Screen.width = 640; Screen.height = 1136;
            PlayerPrefs.values.Clear(); Physics2D.contacts.Clear();
            Resetting?.Invoke();
        }

        public static void Start(string saveFolder)
        {
            Application.persistentDataPath = Path.GetFullPath(saveFolder);
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Load();
        }

        public static void Load(GameObject root) => root.SetActive(true);
        public static void Press(Vector2 screenPoint) => Input.pending = screenPoint;
        public static void Run(float seconds) { for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Step(1 / 60f); }
        public static void SendPause(bool paused) => Broadcast("OnApplicationPause", paused);
        public static void SendQuit() { Broadcast("OnApplicationQuit", null); PlayerPrefs.Save(); }

        static void Broadcast(string method, object arg)
        {
            foreach (var b in Engine.behaviours.ToArray()) if (b is MonoBehaviour && b && b.gameObject.activeInHierarchy) Engine.Call(b, method, arg);
        }

        // Behaviours that became active before Update or later in the frame start before Update or LateUpdate.
        static void StartPending()
        {
            foreach (var b in Engine.behaviours.ToArray()) if (b.live && !b.started) { b.started = true; Engine.Call(b, "Start"); }
        }

        public static void Step(float dt)
        {
            Engine.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Engine.now += Time.deltaTime;
            Input.pressed = Input.pending.HasValue;
            if (Input.pressed) Input.mousePosition = Input.pending.Value;
            Input.pending = null;
            Physics2D.Step(Time.deltaTime);
            StartPending();
            foreach (var b in Engine.behaviours.ToArray()) if (b.live && b.started) Engine.Call(b, "Update");
            Engine.RunRoutines(false);
            Engine.RunInvokes();
            StartPending();
            foreach (var b in Engine.behaviours.ToArray()) if (b.live && b.started) Engine.Call(b, "LateUpdate");
            Engine.RunRoutines(true);
            foreach (var d in Engine.destroys.ToArray())
                if (Engine.now >= d.due - 1e-6) { Engine.destroys.Remove(d); Engine.DestroyNow(d.obj); }
            Engine.routines.RemoveAll(c => c.done);
            Engine.behaviours.RemoveAll(b => b.destroyed);
            Input.pressed = false;
        }
    }

    internal static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static double now;
        internal static int frameCount;

        internal static void Refresh(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var c in g.components.ToArray()) if (c is Behaviour b) b.Sync();
            foreach (var t in g.transform.children.ToArray()) Refresh(t.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g) { g.transform.parentT?.children.Remove(g.transform); Kill(g); }
            else if (o is Component c) { KillComponent(c); c.go.components.Remove(c); }
            else o.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            foreach (var c in g.components.ToArray()) KillComponent(c);
            foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject);
            g.destroyed = true;
            objects.Remove(g);
        }

        static void KillComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b && b.live) { b.live = false; Call(b, "OnDisable"); }
            if (c is MonoBehaviour mb) { StopRoutines(mb, null); invokes.RemoveAll(i => i.owner == (object)mb); if (mb.awoken) Call(mb, "OnDestroy"); }
            c.destroyed = true;
        }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float timeScale = 1;
        /// <summary>
        /// Only Step sets this, to its step times timeScale, and Run always steps 1/60 second,
        /// unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public static class Input
    {
        internal static Vector2? pending;
        internal static bool pressed;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// True only for button 0 and only in the one frame after EngineHost.Press, whereas Unity
        /// reports true for as long as a button is held.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && pressed;
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, starting at 640 by 1136 and set back to that by EngineHost.Reset, whereas
        /// Unity's Screen.width and height are read-only.
        /// </summary>
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
    }
}
