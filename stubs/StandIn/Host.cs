// The stand-in engine's frame loop: what Unity's player does between the scripts. It keeps the
// loaded scene's objects, builds scenes from the builders the host program registers, and runs
// frames: Start, fixed steps (FixedUpdate, 2D physics messages), input events, Update,
// coroutines, InvokeRepeating, LateUpdate, visibility messages and destruction. Not part of
// Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace StandIn
{
    public static class Host
    {
        /// <summary>Frames per second of game time; one fixed step a frame at the default 0.02 s.</summary>
        public const int FrameRate = 50;

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static readonly Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<UnityEngine.Object, float>> destroyQueue = new List<KeyValuePair<UnityEngine.Object, float>>();
        private static readonly Dictionary<string, Action<object, object>> messages = new Dictionary<string, Action<object, object>>();
        private static readonly HashSet<Renderer> visible = new HashSet<Renderer>();
        private static bool loadingScene;
        private static double fixedAccumulator;
        private static int pendingScene = -1;
        private static AsyncOperation pendingAsync;

        public static bool BuildingAssets { get; private set; }
        public static int ActiveSceneIndex { get; private set; } = -1;

        /// <summary>Where Debug.Log and print write; a test may point it elsewhere.</summary>
        public static TextWriter Log = Console.Out;
        /// <summary>Exceptions the scripts threw; the frame goes on, as in Unity.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Sounds, ads and addresses since the host last read them.</summary>
        public static readonly List<string> Sounds = new List<string>();
        public static readonly List<string> Ads = new List<string>();
        public static readonly List<string> Urls = new List<string>();

        public static string DataPath = Path.Combine(Directory.GetCurrentDirectory(), "GameData");
        /// <summary>Set by the host when the device is told it is offline.</summary>
        public static volatile bool Offline;
        public static bool Quitting { get; private set; }

        private class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float left;
            public float repeat;
        }

        /// <summary>Forgets everything: scenes, assets, objects, time, input and preferences.</summary>
        public static void Reset(string dataPath)
        {
            // A new run: objects of the last one (which scripts' statics may still hold) read as destroyed.
            foreach (GameObject g in AllSceneObjects().ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            roots.Clear();
            scenes.Clear();
            assets.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            visible.Clear();
            enabledState.Clear();
            Errors.Clear();
            Sounds.Clear();
            Ads.Clear();
            Urls.Clear();
            Physics2D.Reset();
            ActiveSceneIndex = -1;
            pendingScene = -1;
            pendingAsync = null;
            fixedAccumulator = 0;
            Quitting = false;
            Offline = false;
            DataPath = dataPath;
            Directory.CreateDirectory(dataPath);
            Time.Reset();
            Input.Reset();
            EventSystem.ResetState();
            PlayerPrefs.Load();
            // The generator is seeded with 0 on every reset, so runs repeat. Unity picks a
            // different seed each time the player starts.
            UnityEngine.Random.InitState(0);
        }

        // ---- registry ----

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static int SceneCount { get { return scenes.Count; } }
        public static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : ""; }
        public static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        /// <summary>Builds an asset (a prefab): its objects are outside every scene and get no messages.</summary>
        public static GameObject Asset(string path, Func<GameObject> build)
        {
            bool wasBuilding = BuildingAssets;
            BuildingAssets = true;
            try
            {
                GameObject go = build();
                go.name = path.Substring(path.LastIndexOf('/') + 1);
                assets[path] = go;
                return go;
            }
            finally
            {
                BuildingAssets = wasBuilding;
            }
        }

        internal static UnityEngine.Object FindAsset(string path)
        {
            UnityEngine.Object found;
            return assets.TryGetValue(path, out found) ? found : null;
        }

        internal static void AddRoot(GameObject go)
        {
            if (!go.isAsset && !roots.Contains(go)) roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        /// <summary>Every live object of the loaded scene and of those kept across loads.</summary>
        public static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (GameObject r in roots.ToArray())
            {
                if (r.destroyed) continue;
                foreach (GameObject g in r.transform.Walk())
                {
                    yield return g;
                }
            }
        }

        // ---- scenes ----

        internal static void RequestLoad(int index) { pendingScene = index; }

        internal static void RequestAsync(AsyncOperation op, int index)
        {
            op.sceneIndex = index;
            pendingAsync = op;
        }

        /// <summary>Loads a scene at once, replacing the loaded one: what a host does at start.</summary>
        public static void LoadScene(string name)
        {
            int index = SceneIndex(name);
            if (index < 0) throw new ArgumentException("no scene named " + name);
            LoadNow(index);
        }

        private static void LoadNow(int index)
        {
            foreach (GameObject r in roots.ToArray())
            {
                if (!r.kept) DestroyNow(r, true);
            }
            destroyQueue.RemoveAll(d => !d.Key.IsAlive);
            Physics2D.Reset();
            visible.Clear();
            ActiveSceneIndex = index;
            loadingScene = true;
            List<GameObject> before = roots.ToList();
            try
            {
                scenes[index].Value();
            }
            finally
            {
                loadingScene = false;
            }
            foreach (GameObject r in roots.Except(before).ToList())
            {
                Activate(r);
            }
        }

        // ---- lifecycle ----

        private static int suspended;

        /// <summary>Holds back Awake and OnEnable while Instantiate builds a clone.</summary>
        internal static void Suspend(bool on) { suspended += on ? 1 : -1; }

        /// <summary>True while the host builds a scene or an asset: listeners added then are persistent.</summary>
        public static bool Building { get { return BuildingAssets || loadingScene; } }

        private static bool Live(GameObject go) { return !loadingScene && suspended == 0 && !go.isAsset && !go.destroyed; }

        internal static void ComponentAdded(Component c)
        {
            if (Live(c.gameObject) && c.gameObject.activeInHierarchy)
            {
                Refresh(c.gameObject);
            }
        }

        /// <summary>Wakes and enables what has become active below go.</summary>
        internal static void Activate(GameObject go)
        {
            if (!Live(go)) return;
            foreach (GameObject g in go.transform.Walk().ToList())
            {
                if (g.activeInHierarchy) Refresh(g);
            }
        }

        internal static void Deactivated(GameObject go)
        {
            if (!Live(go)) return;
            Refresh(go);
            coroutines.RemoveAll(c => c.owner.gameObject == go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (Live(b.gameObject)) Refresh(b.gameObject);
        }

        private static readonly HashSet<Behaviour> enabledState = new HashSet<Behaviour>();

        /// <summary>Calls Awake, OnEnable or OnDisable so each script's state matches its object's.</summary>
        private static void Refresh(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is Behaviour b) || !c.IsAlive) continue;
                bool active = g.activeInHierarchy;
                if (active && b is MonoBehaviour m && !m.awoken)
                {
                    m.awoken = true;
                    Call(m, "Awake");
                }
                bool on = active && b.enabled && b.IsAlive;
                if (on && enabledState.Add(b))
                {
                    if (b is EventSystem es) EventSystem.current = es;
                    Call(b, "OnEnable");
                }
                else if (!on && enabledState.Remove(b))
                {
                    Call(b, "OnDisable");
                }
            }
        }

        // ---- messages ----

        /// <summary>Calls a script's message by name, whatever its access, with at most one argument.</summary>
        internal static bool Call(Component target, string method, object arg = null)
        {
            Action<object, object> call = Message(target.GetType(), method);
            if (call == null) return false;
            try
            {
                call(target, arg);
            }
            catch (Exception e)
            {
                Report(e, target.GetType().Name + "." + method);
            }
            return true;
        }

        public static void Report(Exception e, string where)
        {
            Errors.Add(e);
            Log.WriteLine("error: " + e.GetType().Name + " in " + where + ": " + e.Message);
            Log.WriteLine(string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(4)));
        }

        private static Action<object, object> Message(Type type, string method)
        {
            string key = type.FullName + ":" + method;
            Action<object, object> call;
            if (messages.TryGetValue(key, out call)) return call;
            MethodInfo info = null;
            for (Type t = type; t != null && info == null; t = t.BaseType)
            {
                info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1 && !m.IsAbstract);
            }
            if (info != null)
            {
                ParameterExpression target = Expression.Parameter(typeof(object));
                ParameterExpression arg = Expression.Parameter(typeof(object));
                Expression[] args = info.GetParameters().Select(p => (Expression)Expression.Convert(arg, p.ParameterType)).ToArray();
                Expression body = Expression.Call(Expression.Convert(target, info.DeclaringType), info, args);
                if (info.ReturnType == typeof(IEnumerator))
                {
                    body = Expression.Call(typeof(Host).GetMethod(nameof(StartReturned), BindingFlags.NonPublic | BindingFlags.Static),
                                           Expression.Convert(target, typeof(MonoBehaviour)), body);
                }
                call = Expression.Lambda<Action<object, object>>(body, target, arg).Compile();
            }
            messages[key] = call;
            return call;
        }

        private static void StartReturned(MonoBehaviour owner, IEnumerator routine) { StartCoroutine(owner, routine); }

        /// <summary>Sends a message to every live script on the object.</summary>
        public static void Send(GameObject go, string method, object arg = null)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m && m.IsAlive && m.awoken) Call(m, method, arg);
            }
        }

        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in AllSceneObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour m && m.enabled && m.awoken && m.IsAlive) list.Add(m);
                }
            }
            return list;
        }

        private static void Each(List<MonoBehaviour> list, string method)
        {
            foreach (MonoBehaviour m in list)
            {
                if (m.IsAlive && m.enabled && m.started && m.gameObject.activeInHierarchy) Call(m, method);
            }
        }

        // ---- the frame ----

        /// <summary>Runs one frame of game time.</summary>
        public static void Frame()
        {
            // Game time moves by exactly 1/50 s a frame, however long the frame really takes, so
            // the loop below runs one fixed step a frame at the default 0.02 s. In Unity,
            // deltaTime follows the measured frame time.
            Time.BeginFrame(1f / FrameRate);
            Input.BeginFrame();
            StartPending();

            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    Each(Running(), "FixedUpdate");
                    Physics2D.Step();
                }
                finally
                {
                    Time.inFixedStep = false;
                }
            }

            EventSystem.Process();
            MouseMessages();
            StartPending();
            Each(Running(), "Update");
            RunInvokes();
            ResumeCoroutines(Ready);
            Each(Running(), "LateUpdate");
            Visibility();
            RunDestroyQueue();
            FinishLoads();
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * FrameRate));
            for (int i = 0; i < frames && !Quitting; i++)
            {
                Frame();
            }
        }

        private static void StartPending()
        {
            foreach (MonoBehaviour m in Running())
            {
                if (!m.started && m.IsAlive && m.enabled && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            }
        }

        /// <summary>
        /// Only OnMouseOver and OnMouseDown are sent here, and they go to every live 2D collider
        /// under the pointer. Unity also sends OnMouseEnter, OnMouseExit, OnMouseUp and
        /// OnMouseDrag, and sends them only to the nearest collider the ray hits.
        /// </summary>
        private static void MouseMessages()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Vector3 world = cam.ScreenToWorldPoint(Input.mousePosition);
            foreach (Collider2D c in Physics2D.Live())
            {
                if (c.OverlapPoint(world))
                {
                    Send(c.gameObject, "OnMouseOver");
                    if (Input.GetMouseButtonDown(0)) Send(c.gameObject, "OnMouseDown");
                }
            }
        }

        /// <summary>
        /// Only Camera.main counts here, and a renderer counts as seen when that camera sees its
        /// bounds. Unity sends these messages when any camera, the editor's scene view included,
        /// starts or stops rendering the object.
        /// </summary>
        private static void Visibility()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            foreach (GameObject g in AllSceneObjects().ToList())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is Renderer r) || !r.IsAlive) continue;
                    bool now = g.activeInHierarchy && cam.Sees(r.bounds);
                    if (now && visible.Add(r)) Send(g, "OnBecameVisible");
                    else if (!now && visible.Remove(r)) Send(g, "OnBecameInvisible");
                }
            }
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour m in Running()) Call(m, "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour m in Running()) Call(m, "OnApplicationQuit");
            Quitting = true;
            PlayerPrefs.Save();
        }

        // ---- coroutines and InvokeRepeating ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, c.owner.GetType().Name + " coroutine");
                more = false;
            }
            if (!more)
            {
                c.finished = true;
                coroutines.Remove(c);
                return;
            }
            object yielded = c.routine.Current;
            if (yielded is IEnumerator nested)
            {
                yielded = StartCoroutine(c.owner, nested);
            }
            c.waitingOn = yielded;
            if (yielded is WaitForSeconds w) c.waitLeft = w.seconds;
        }

        private static bool Ready(Coroutine c)
        {
            if (c.waitingOn is WaitForSeconds)
            {
                c.waitLeft -= Time.deltaTime;
                return c.waitLeft <= 0;
            }
            if (c.waitingOn is Coroutine other) return other.finished;
            if (c.waitingOn is AsyncOperation op) return op.isDone;
            // Any other yielded value resumes after the next frame's Update here. Unity resumes
            // WaitForFixedUpdate after the fixed step and WaitForEndOfFrame after rendering.
            return true;
        }

        private static void ResumeCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.finished || !coroutines.Contains(c)) continue;
                if (!c.owner.IsAlive || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                    continue;
                }
                if (ready(c)) Step(c);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, left = time, repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToList())
            {
                if (!entry.owner.IsAlive)
                {
                    invokes.Remove(entry);
                    continue;
                }
                entry.left -= Time.deltaTime;
                if (entry.left > 0 || !entry.owner.gameObject.activeInHierarchy) continue;
                entry.left += entry.repeat;
                Call(entry.owner, entry.method);
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(UnityEngine.Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<UnityEngine.Object, float>(obj, t));
        }

        private static void RunDestroyQueue()
        {
            List<KeyValuePair<UnityEngine.Object, float>> due = new List<KeyValuePair<UnityEngine.Object, float>>();
            for (int i = 0; i < destroyQueue.Count; i++)
            {
                KeyValuePair<UnityEngine.Object, float> d = destroyQueue[i];
                float left = d.Value <= 0 ? 0 : d.Value - Time.deltaTime;
                if (left <= 0)
                {
                    due.Add(d);
                    destroyQueue.RemoveAt(i--);
                }
                else
                {
                    destroyQueue[i] = new KeyValuePair<UnityEngine.Object, float>(d.Key, left);
                }
            }
            foreach (KeyValuePair<UnityEngine.Object, float> d in due)
            {
                DestroyNow(d.Key);
            }
        }

        /// <summary>
        /// OnDisable and OnDestroy, then the object is gone and equals null. A destroyed object
        /// already counts as inactive in its OnDestroy; on a scene unload the scene is left as it is.
        /// </summary>
        public static void DestroyNow(UnityEngine.Object obj, bool unloading = false)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = go.transform.Walk().ToList();
                foreach (GameObject g in all) g.dying = !unloading;
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is Behaviour b && enabledState.Remove(b)) Call(b, "OnDisable");
                    }
                }
                if (!unloading) Physics2D.Removing(all);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                    }
                }
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                        if (c is Renderer r) visible.Remove(r);
                    }
                }
                Transform p = go.transform.parentValue;
                if (p != null) p.children.Remove(go.transform);
                roots.Remove(go);
                coroutines.RemoveAll(c => c.owner.destroyed);
            }
            else if (obj is Component comp && !(obj is Transform))
            {
                if (comp is Behaviour b && enabledState.Remove(b)) Call(b, "OnDisable");
                if (comp is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                coroutines.RemoveAll(c => c.owner == comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // ---- scene loads ----

        private static void FinishLoads()
        {
            if (pendingAsync != null)
            {
                AsyncOperation op = pendingAsync;
                // Once allowSceneActivation is true, an async load here finishes at the end of the
                // frame that asked for it, with nothing loaded in the background. In Unity the
                // load spans frames and reports progress on the way.
                if (op.allowSceneActivation)
                {
                    pendingAsync = null;
                    LoadNow(op.sceneIndex);
                    op.done = true;
                    return;
                }
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadNow(index);
            }
        }
    }
}
