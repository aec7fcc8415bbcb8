// Stand-in for the UnityEngine player loop: the host API (scenes, resources, frames, input) and the message dispatch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal const int DontDestroyHandle = -1;

        internal sealed class SceneInfo { public int handle; public string name; }

        internal sealed class Invocation
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public double at;
            public readonly float repeat;
            public Invocation(MonoBehaviour target, string method, float time, float repeat)
            {
                this.target = target; this.method = method; at = Time.now + time; this.repeat = repeat;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<string, Action>> sceneBuilders = new List<KeyValuePair<string, Action>>();
        private static readonly Dictionary<string, Func<Object>> resourceBuilders = new Dictionary<string, Func<Object>>();
        internal static readonly Dictionary<string, Object> resourceCache = new Dictionary<string, Object>();
        private static readonly Dictionary<(Type, string, int), KeyValuePair<MethodInfo, int>> methods = new Dictionary<(Type, string, int), KeyValuePair<MethodInfo, int>>();
        internal static readonly List<SceneInfo> scenes = new List<SceneInfo>();
        internal static SceneInfo activeScene;
        private static int nextSceneHandle, building, buildingResource;
        private static string pendingScene;

        public static string DataFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "data");
        /// <summary>
        /// Every frame moves the clock by exactly this, whatever real time passes; in Unity,
        /// deltaTime follows the real length of each frame.
        /// </summary>
        private const float FrameTime = 0.02f;
        public static event Action<string> Output;

        static EngineHost() { Reset(); }

        internal static void Print(string line) { Output?.Invoke(line); }

        public static void Reset()
        {
            // The application ends: every live behaviour gets its OnDestroy, as at quit.
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.awoken && !mb.destroyed) Send(mb, "OnDestroy", null, false);
            // The OnDestroy pass just above is the only message sent; at quit, Unity also sends
            // OnApplicationQuit to every behaviour and OnDisable to enabled ones before OnDestroy.
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
            pendingDestroy.Clear(); startQueue.Clear(); resourceCache.Clear(); scenes.Clear();
            building = buildingResource = 0;
            pendingScene = null;
            activeScene = new SceneInfo { handle = ++nextSceneHandle, name = "" };
            scenes.Add(activeScene);
            Time.ResetClock();
            Input.Reset();
            // The random state is seeded with 1 on every reset, so runs repeat; Unity seeds it
            // with a varying value at startup.
            Random.InitState(1);
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action build)
        {
            int i = sceneBuilders.FindIndex(s => s.Key == name);
            var entry = new KeyValuePair<string, Action>(name, build);
            if (i >= 0) sceneBuilders[i] = entry; else sceneBuilders.Add(entry);
        }

        public static void RegisterResource(string path, Func<Object> build) { resourceBuilders[path] = build; }

        internal static Object LoadResource(string path)
        {
            Func<Object> build;
            if (!resourceBuilders.TryGetValue(path, out build)) return null;
            building++; buildingResource++;
            try { return build(); }
            finally { building--; buildingResource--; }
        }

        public static void LoadScene(string name) { pendingScene = name; }
        internal static int NewObjectScene() { return buildingResource > 0 ? 0 : activeScene.handle; }

        public static IEnumerable<GameObject> RootObjects()
        {
            return objects.Where(g => !g.destroyed && g.transform.parent == null && g.sceneHandle != 0).ToList();
        }

        public static void Run(float seconds, Action afterFrame = null)
        {
            for (int n = Mathf.RoundToInt(seconds / FrameTime); n > 0; n--) { Frame(); afterFrame?.Invoke(); }
        }

        public static void PressKey(KeyCode k) { Input.Press(k); }

        public static void SetApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationPause", paused, true);
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            if (pendingScene != null) DoLoadScene();
            RunStarts();
            while (Time.timeScale > 0 && Time.fixedTimeD + Time.fixedDeltaTime <= Time.now + 1e-6)
            {
                Time.fixedTimeD += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                CallAll("FixedUpdate");
                Time.inFixedStep = false;
                Physics2D.Step(Time.fixedDeltaTime);
            }
            CallAll("Update");
            RunCoroutines(false);
            RunInvokes();
            CallAll("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(c => c.done);
            Input.EndFrame();
        }

        private static void DoLoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in RootObjects())
                if (go.sceneHandle != DontDestroyHandle) DestroyNow(go);
            scenes.RemoveAll(s => s.handle != DontDestroyHandle);
            int index = sceneBuilders.FindIndex(s => s.Key == name);
            activeScene = new SceneInfo { handle = ++nextSceneHandle, name = name };
            scenes.Add(activeScene);
            Time.levelLoadTime = Time.now;
            Print("scene: " + name);
            // A name that was never registered has still emptied the old scene and made an empty
            // active one; Unity reports the error at the LoadScene call and keeps the loaded
            // scene.
            if (index < 0) Print("error: scene '" + name + "' is not registered");
            else
            {
                building++;
                try { sceneBuilders[index].Value(); }
                catch (Exception e) { LogException(e); }
                finally { building--; }
            }
            foreach (GameObject go in RootObjects())
                if (go.sceneHandle == activeScene.handle && go.activeInHierarchy) ActivationChanged(go, true);
        }

        // ---- lifecycle ----

        private static bool Live(GameObject go) { return building == 0 && !go.destroyed && go.SceneHandle != 0; }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!Live(mb.gameObject)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake", null, false);
            }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Send(mb, "OnEnable", null, false);
                if (!mb.started && !mb.startQueued) { mb.startQueued = true; startQueue.Add(mb); }
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (!mb.enabledCalled) return;
            mb.enabledCalled = false;
            Send(mb, "OnDisable", null, false);
        }

        internal static void ActivationChanged(GameObject go, bool active, bool destroying = false)
        {
            if (!Live(go)) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || (!destroying && go.activeInHierarchy != active)) continue;
                if (active) Awaken(mb);
                else { Disable(mb); StopCoroutines(mb, r => true); }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && (destroying || go.activeInHierarchy == active)) ActivationChanged(child.gameObject, active, destroying);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || !Live(mb.gameObject) || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Awaken(mb); else Disable(mb);
        }

        private static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                var batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.startQueued = false;
                    if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    if (Send(mb, "Start", null, false) is IEnumerator routine) StartCoroutine(mb, routine);
                }
            }
        }

        private static void CallAll(string message)
        {
            for (int i = 0, n = behaviours.Count; i < n; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Send(mb, message, null, false);
            }
        }

        internal static object Send(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            var m = FindMethod(mb.GetType(), name, hasArg ? 1 : 0);
            if (m.Key == null) return null;
            try { return m.Key.Invoke(mb, m.Value == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        private static KeyValuePair<MethodInfo, int> FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            KeyValuePair<MethodInfo, int> found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found.Key == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name != name || n > argc || m.ContainsGenericParameters) continue;
                    if (found.Key == null || n == argc) found = new KeyValuePair<MethodInfo, int>(m, n);
                }
            methods[key] = found;
            return found;
        }

        internal static void LogException(Exception e)
        {
            // Only the first line of the stack trace is kept; Unity's console shows the whole
            // trace.
            string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
            Print("error: " + e.GetType().Name + ": " + e.Message + (string.IsNullOrEmpty(at) ? "" : " (" + at + ")"));
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)mb && which(c)) c.done = true;
        }

        private static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.waitUntil = 0; c.realtime = false; c.endOfFrame = false; c.waitFor = null;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.waitUntil = Time.now + w.seconds;
                else if (y is WaitForSecondsRealtime r) { c.waitUntil = Time.unscaledNow + r.seconds; c.realtime = true; }
                else if (y is WaitForEndOfFrame) c.endOfFrame = true;
                else if (y is Coroutine other) c.waitFor = other;
                return;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                // End-of-frame coroutines resume here, after LateUpdate and before the frame's
                // pending destroys; Unity resumes them after rendering, once those destroys are
                // done.
                if (endOfFrame) { if (c.endOfFrame) Step(c); continue; }
                if (c.endOfFrame || c.lastFrame == Time.frameCount || (c.waitFor != null && !c.waitFor.done)) continue;
                if ((c.realtime ? Time.unscaledNow : Time.now) + 1e-6 >= c.waitUntil) Step(c);
            }
        }

        private static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.now + 1e-6 < i.at) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (i.target) Send(i.target, i.method, null, false); else invokes.Remove(i);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj) { pendingDestroy.Add(obj); }

        private static void RunDestroys()
        {
            Object[] due = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object obj in due) DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            // A Transform passed here is skipped without a message; Unity refuses to destroy a
            // Transform and logs an error.
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false, true);
                DestroyTree(go);
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) Disable(mb);
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, r => true);
                invokes.RemoveAll(i => i.target == (object)mb);
                if (mb.awoken) Send(mb, "OnDestroy", null, false);
            }
            c.destroyed = true;
        }
    }
}
