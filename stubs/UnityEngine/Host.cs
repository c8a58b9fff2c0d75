// The host's part in place of the game engine (not the engine's API): whoever plays the engine builds
// the scene's objects in code, then steps frames with Step and clears everything with Reset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static bool inFrame;
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes =
            new List<(MonoBehaviour, string, float)>();
        internal static Vector2? click;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // The next frame's GUI takes a click at this point.
        public static void Click(float x, float y) => click = new Vector2(x, y);

        // Clears objects, prefs, time, pending calls and sets the open scene's name.
        public static void Reset(string sceneName)
        {
            foreach (var go in GameObject.all.ToList()) go.DestroyNow();
            pendingDestroy.Clear();
            invokes.Clear();
            click = null;
            PlayerPrefs.DeleteAll();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Application.loadedLevelName = sceneName;
        }

        // One frame of the given length: Start once before a component's first Update, then
        // FixedUpdate, Update, due Invokes, OnGUI, OnPostRender, then pending Destroys.
        public static void Step(float seconds = 1f / 60f)
        {
            inFrame = true;
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var b in Live().Where(b => b.started)) Call(b, message);
            foreach (var due in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(due);
                if (!due.target.destroyed) Send(due.target, due.method);
            }
            foreach (var message in new[] { "OnGUI", "OnPostRender" })
                foreach (var b in Live()) Call(b, message);
            click = null;
            inFrame = false;
            foreach (var o in pendingDestroy.ToList()) o.DestroyNow();
            pendingDestroy.Clear();
        }

        public static void Steps(int frames, float seconds = 1f / 60f)
        {
            for (int i = 0; i < frames; i++) Step(seconds);
        }

        private static List<MonoBehaviour> Live() => GameObject.all.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        // Enabled components of active objects only, as the engine does.
        private static void Call(MonoBehaviour b, string message)
        {
            if (b.isActiveAndEnabled && !b.destroyed) Send(b, message);
        }

        internal static void Wake(MonoBehaviour b)
        {
            Send(b, "Awake");
            if (b.enabled && !b.destroyed) Send(b, "OnEnable");
        }

        internal static void Send(object target, string name, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { args.FirstOrDefault() });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
