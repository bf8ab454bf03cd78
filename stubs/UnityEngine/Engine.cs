// Stand-in for the Unity engine's player loop (not Unity's code): messages, coroutines, invokes, destroys,
// scenes, time, input and the application, driven frame by frame by the host program through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
        internal static readonly List<string> guiLabels = new List<string>();
        static List<GameObject> building;
        static int pendingScene = -1;
        static AsyncOperation pendingAsync;
        internal static int activeScene = -1, frameCount;

        /// <summary>Exceptions thrown by game code; Unity logs them and goes on, and so does this loop.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Every clip an AudioSource played, in order.</summary>
        public static readonly List<AudioClip> Sounds = new List<AudioClip>();
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<string> GuiLabels => guiLabels;
        public static IEnumerable<GameObject> AllObjects => Objects.ToList();

        /// <summary>Forgets every object and scene, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Objects.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            Objects.Clear(); pendingStart.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear();
            keysDown.Clear(); keysHeld.Clear(); Errors.Clear(); Sounds.Clear();
            pendingScene = -1; pendingAsync = null; activeScene = -1; QuitRequested = false;
            Time.time = 0;
        }

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : "";

        /// <summary>Loads the scene at once, as the player does with the first scene of the build.</summary>
        public static void Start(string sceneName) { LoadNow(SceneIndex(sceneName)); }

        /// <summary>Makes an inactive template that Instantiate clones into active objects, as a prefab.</summary>
        public static GameObject Prefab(GameObject go) { go.isPrefab = true; return go; }

        public static void PressKey(KeyCode key) { keysDown.Add(key); keysHeld.Add(key); }
        public static void SetMouse(Vector3 screenPosition) => Input.mousePosition = screenPosition;

        internal static void Register(GameObject go) { Objects.Add(go); building?.Add(go); }

        // ---- messages ----
        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        internal static object Send(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); return null; }
        }

        public static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        /// <summary>Sends a message to every enabled behaviour of one object, as SendMessage does.</summary>
        public static void SendMessage(GameObject go, string name, params object[] args)
        {
            foreach (Component c in go.components.ToList()) if (c is Behaviour b && b.live) Send(c, name, args);
        }

        static void Broadcast(string name, params object[] args)
        {
            foreach (GameObject g in Objects.ToList())
                foreach (Component c in g.components.ToList())
                    if (c is MonoBehaviour b && b.live && !b.destroyed) Send(b, name, args);
        }

        /// <summary>Brings awake, enable and disable states of an object's tree up to date.</summary>
        internal static void Refresh(GameObject go, bool tree = true)
        {
            if (building != null) return;
            foreach (GameObject g in tree ? go.Tree(true).ToList() : new List<GameObject> { go }) RefreshOne(g);
        }

        static void RefreshOne(GameObject g)
        {
            foreach (Component c in g.components.ToList())
            {
                if (!(c is Behaviour b) || b.destroyed) continue;
                bool active = g.activeInHierarchy;
                if (active && !b.awoken) { b.awoken = true; if (b is MonoBehaviour) Send(b, "Awake"); }
                bool shouldLive = g.activeInHierarchy && b.enabled && !b.destroyed;
                if (shouldLive && !b.live)
                {
                    b.live = true;
                    if (b is MonoBehaviour mb) { Send(mb, "OnEnable"); if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb); }
                }
                else if (!shouldLive && b.live)
                {
                    b.live = false;
                    if (b is MonoBehaviour mb) { Send(mb, "OnDisable"); if (!g.activeInHierarchy) StopCoroutines(mb); }
                }
            }
        }

        // ---- cloning ----
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType());
                CopyFields(so, copy, new Dictionary<Object, Object>());
                return (T)(Object)copy;
            }
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            root.activeSelfState = source.isPrefab || source.activeSelfState;
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            Transform rt = root.transform, st = source.transform;
            rt.localPosition = st.localPosition; rt.localRotation = st.localRotation; rt.localScale = st.localScale;
            if (parent != null) { rt.parentT = parent; parent.children.Add(rt); }
            if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
            Refresh(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfState = source.activeSelfState };
            map[source] = copy;
            foreach (Component c in source.components)
            {
                if (c.destroyed) continue;
                Component nc;
                if (c is Transform t)
                {
                    nc = t is RectTransform ? copy.AddComponent<RectTransform>() : copy.transform;
                    nc.transform.localPosition = t.localPosition; nc.transform.localRotation = t.localRotation; nc.transform.localScale = t.localScale;
                    if (t is RectTransform srt) ((RectTransform)nc).sizeDelta = srt.sizeDelta;
                }
                else
                {
                    nc = (Component)Activator.CreateInstance(c.GetType());
                    copy.Attach(nc);
                    if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
                }
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentT = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly || t.Assembly == typeof(Engine).Assembly) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add((obj, Time.time + delay));

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.Tree(true).Reverse().ToList())
                {
                    foreach (Component c in g.components.ToList()) DestroyComponent(c);
                    g.destroyed = true;
                    Objects.Remove(g);
                }
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
                if (mb.awoken) Send(mb, "OnDestroy");
                StopCoroutines(mb);
                CancelInvoke(mb, null);
                pendingStart.Remove(mb);
            }
            else if (c is Behaviour b) b.live = false;
            c.destroyed = true;
        }

        // ---- coroutines and invokes ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine co)
        {
            co.wait = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Fail(e); more = false; co.stack.Clear(); }
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = current;
                co.waitFrame = frameCount;
                if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= co.resumeAt - 1e-5f;
                case Coroutine other: return !endOfFrame && other.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                default: return !endOfFrame && frameCount > co.waitFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.owner && Ready(co, endOfFrame)) Step(co);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add(new InvokeCall { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToList())
            {
                if (!call.owner) { invokes.Remove(call); continue; }
                if (Time.time < call.due - 1e-5f || !invokes.Contains(call)) continue;
                if (call.repeat > 0) call.due += call.repeat; else invokes.Remove(call);
                Send(call.owner, call.method);
            }
        }

        class InvokeCall { public MonoBehaviour owner; public string method; public float due, repeat; }

        // ---- the frame ----
        /// <summary>Runs one frame of dt seconds: Start, FixedUpdate, physics, Update, invokes, coroutines,
        /// LateUpdate, OnGUI, end-of-frame coroutines, destroys and scene loads.</summary>
        public static void Frame(float dt)
        {
            frameCount++;
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (MonoBehaviour mb in pendingStart.ToList())
                if (mb.live && !mb.destroyed && !mb.started) { mb.started = true; pendingStart.Remove(mb); Send(mb, "Start"); }
            Call("FixedUpdate");
            Physics2D.Simulate();
            Call("Update");
            RunInvokes();
            RunCoroutines(false);
            Call("LateUpdate");
            guiLabels.Clear();
            Call("OnGUI");
            RunCoroutines(true);
            foreach (var d in destroys.ToList()) if (Time.time >= d.due - 1e-5f) { destroys.Remove(d); DestroyNow(d.obj); }
            Scenes();
            keysDown.Clear();
            keysHeld.Clear();
        }

        static void Call(string message)
        {
            foreach (GameObject g in Objects.ToList())
                foreach (Component c in g.components.ToList())
                    if (c is MonoBehaviour mb && mb.live && mb.started && !mb.destroyed && g.activeInHierarchy) Send(mb, message);
        }

        // ---- scenes ----
        internal static void RequestScene(int index) => pendingScene = index;

        internal static AsyncOperation RequestSceneAsync(int index)
        {
            var op = new AsyncOperation { sceneIndex = index };
            pendingAsync = op;
            return op;
        }

        static void Scenes()
        {
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadNow(s); }
            AsyncOperation op = pendingAsync;
            if (op == null) return;
            // Async loads here advance progress by a fixed 0.3 each Frame, reaching 0.9 on the
            // third and loading on the next Frame that allows activation; Unity's progress follows
            // the real loading work.
            if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
            else if (op.allowSceneActivation) { pendingAsync = null; LoadNow(op.sceneIndex); op.progress = 1; op.isDone = true; }
        }

        static void LoadNow(int index)
        {
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene " + index + " couldn't be loaded"); return; }
            foreach (GameObject g in Objects.Where(g => g.transform.parentT == null && !g.dontDestroy).ToList()) DestroyNow(g);
            activeScene = index;
            building = new List<GameObject>();
            try { scenes[index].build(); }
            finally
            {
                List<GameObject> made = building;
                building = null;
                foreach (GameObject g in made) RefreshOne(g);
                foreach (var d in destroys.Where(d => d.due <= Time.time).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
            }
        }

        // ---- application ----
        internal static void Quit() { Broadcast("OnApplicationQuit"); QuitRequested = true; }
        public static void Pause(bool pause) => Broadcast("OnApplicationPause", pause);
        public static void Focus(bool focus) => Broadcast("OnApplicationFocus", focus);
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done;
        internal object wait;
        internal int waitFrame;
        internal float resumeAt;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// The held set is cleared at the end of every Frame, so a key counts as held only during
        /// the next Frame after PressKey; in Unity, GetKey stays true for as long as the key is
        /// down.
        /// </summary>
        public static bool GetKey(KeyCode key) => Engine.keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    /// <summary>
    /// Only a few keys exist here, numbered by declaration order, whereas Unity's KeyCode has many
    /// more members with fixed values (Space is 32), so casts between ints and keys differ.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Plus, Minus, Equals,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadPlus, KeypadMinus, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public static class Application
    {
        /// <summary>From the PERSISTENT_DATA_PATH setting, else a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "MinerGame");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }
        public static void Quit() => Engine.Quit();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Resources
    {
        /// <summary>
        /// Returns an operation that is already done and unloads nothing, whereas Unity's operation
        /// finishes later, after freeing unused assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { progress = 1, isDone = true };
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 1080 by 1920 here; Unity reports the size of the actual display or
        /// window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => Engine.SceneName(buildIndex);
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
        /// <summary>
        /// A name that was never registered gives index -1, which the loop treats as no request, so
        /// nothing loads and nothing is logged; Unity logs an error that the scene couldn't be
        /// loaded.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(Engine.SceneIndex(sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestSceneAsync(Engine.SceneIndex(sceneName));
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // Like Unity, a listener whose target object was destroyed is skipped.
        protected static bool Alive(Delegate d) => !(d.Target is Object o) || o;
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction c in calls.ToList()) if (Alive(c)) c(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToList()) if (Alive(c)) c(arg0); }
    }
}
