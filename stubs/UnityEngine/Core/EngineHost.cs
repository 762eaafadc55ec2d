// Not an engine type: the stand-in's host API and player loop. The host registers a builder per
// scene (the scene files are not here), loads scene 0 and calls Frame() on a simulated clock;
// tests use Reset() and their own DataFolder/PrefsFolder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        private sealed class Scene
        {
            public int index;
            public string name;
            public Action build;
        }

        private sealed class InvokeCall
        {
            public MonoBehaviour owner;
            public string name;
            public Action<Behaviour> call;
            public double due;
            public float rate;
            public bool cancelled;
        }

        /// <summary>Every line the stand-in prints (Debug.Log, OpenURL, screens...) goes through here.</summary>
        public static Action<string> Output = Console.WriteLine;

        /// <summary>Raised when an object becomes active in the scene by Instantiate or SetActive(true).</summary>
        public static event Action<GameObject> Opened;

        /// <summary>Advances the tweens and the engine-side components once a frame, after the coroutines.</summary>
        internal static event Action<float> TweenTick;

        /// <summary>Raised by Reset, for stand-ins that keep their own state (tweens...).</summary>
        internal static event Action Resetting;

        public static bool QuitRequested { get; internal set; }

        private static string s_DataFolder = AppContext.BaseDirectory;
        private static string s_PrefsFolder;

        /// <summary>Folder holding Resources/; the default is beside the program.</summary>
        public static string DataFolder
        {
            get { return s_DataFolder; }
            set
            {
                s_DataFolder = value;
                Resources.ClearCache();
            }
        }

        /// <summary>Folder of playerprefs.json; DataFolder unless set.</summary>
        public static string PrefsFolder
        {
            get { return s_PrefsFolder ?? s_DataFolder; }
            set { s_PrefsFolder = value; }
        }

        internal static readonly List<Transform> s_Roots = new List<Transform>();
        internal static double s_Time;
        internal static int s_FrameCount;
        internal static double s_LevelLoadTime;
        internal static List<Coroutine> s_Routines = new List<Coroutine>();
        internal static List<Coroutine> s_FixedRoutines = new List<Coroutine>();
        internal static List<Coroutine> s_EndOfFrameRoutines = new List<Coroutine>();

        private static readonly List<Scene> s_Scenes = new List<Scene>();
        private static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();   // awoken, in the scene
        private static List<Behaviour> s_StartQueue = new List<Behaviour>();
        private static List<Component> s_Deferred = new List<Component>();
        private static int s_DeferDepth;
        private static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        private static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
        private static readonly List<KeyValuePair<Scene, AsyncOperation>> s_PendingAdditive = new List<KeyValuePair<Scene, AsyncOperation>>();
        private static Scene s_PendingLoad;
        private static bool s_InFrame;
        private static bool s_Compact;

        public static void RegisterScene(int index, string name, Action build)
        {
            s_Scenes.RemoveAll(s => s.index == index || s.name == name);
            s_Scenes.Add(new Scene { index = index, name = name, build = build });
        }

        /// <summary>Every object in the scene (active or not), roots first in order, each followed by its children.</summary>
        public static IEnumerable<GameObject> AllObjects
        {
            get
            {
                var result = new List<GameObject>();
                foreach (Transform root in s_Roots)
                    Collect(root, result);
                return result;
            }
        }

        private static void Collect(Transform t, List<GameObject> result)
        {
            result.Add(t.m_GameObject);
            foreach (Transform child in t.m_Children)
                Collect(child, result);
        }

        /// <summary>One pass of the player loop.</summary>
        public static void Frame()
        {
            if (s_InFrame) throw new InvalidOperationException("EngineHost.Frame is already running");
            s_InFrame = true;
            try
            {
                float dt = Time.deltaTime;
                s_FrameCount++;
                s_Time += dt;
                Input.BeginFrame();
                RunAdditiveLoads();

                RunStarts();
                // FixedUpdate is sent exactly once per frame in this stub, with no fixed timestep.
                // Unity runs it zero or more times a frame to keep pace with Time.fixedDeltaTime.
                Broadcast(m => m.FixedUpdate);
                ResumeSwapped(ref s_FixedRoutines);

                RunStarts();
                Broadcast(m => m.Update);
                RunInvokes();
                ResumeRoutines();
                if (TweenTick != null)
                {
                    try
                    {
                        TweenTick(dt);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }

                RunStarts();
                Broadcast(m => m.LateUpdate);
                // End-of-frame coroutines resume here, before due destroys are carried out, and
                // with no rendering at all. In Unity, WaitForEndOfFrame resumes after rendering,
                // when objects destroyed this frame are already gone.
                ResumeSwapped(ref s_EndOfFrameRoutines);
                RunDestroys();
                if (s_Compact)
                {
                    s_Behaviours.RemoveAll(b => b.m_Destroyed);
                    s_Compact = false;
                }
            }
            finally
            {
                s_InFrame = false;
            }
            if (s_PendingLoad != null)
            {
                Scene s = s_PendingLoad;
                s_PendingLoad = null;
                LoadNow(s);
            }
        }

        /// <summary>Runs frames until the simulated clock has gone that many seconds on.</summary>
        public static void RunFor(float seconds)
        {
            double end = s_Time + seconds - 1E-6;
            while (s_Time < end)
                Frame();
        }

        /// <summary>Drops every object (without messages) and all scheduled work; the clock, input and
        /// caches start again. Registered scenes, Output and the folders stay.</summary>
        public static void Reset()
        {
            foreach (Transform root in s_Roots.ToArray())
                MarkDestroyed(root.m_GameObject);
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_StartQueue.Clear();
            s_Deferred.Clear();
            s_DeferDepth = 0;
            s_Routines.Clear();
            s_FixedRoutines.Clear();
            s_EndOfFrameRoutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            s_PendingAdditive.Clear();
            s_PendingLoad = null;
            s_Time = 0;
            s_FrameCount = 0;
            s_LevelLoadTime = 0;
            QuitRequested = false;
            Application.targetFrameRate = -1;
            Input.Reset();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            if (Resetting != null) Resetting();
        }

        public static void SendApplicationPause(bool pause)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
                if (b.m_Messages.OnApplicationPause != null && !b.m_Destroyed && IsLive(b.m_GameObject))
                    Call(b.m_Messages.OnApplicationPause, b, pause);
        }

        public static void SendApplicationFocus(bool focus)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
                if (b.m_Messages.OnApplicationFocus != null && !b.m_Destroyed && IsLive(b.m_GameObject))
                    Call(b.m_Messages.OnApplicationFocus, b, focus);
        }

        // ---- scenes ----

        internal static void LoadLevel(int index)
        {
            Scene s = s_Scenes.Find(x => x.index == index);
            if (s == null) Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not registered");
            else LoadLevel(s);
        }

        internal static void LoadLevel(string name)
        {
            Scene s = s_Scenes.Find(x => x.name == name);
            if (s == null) Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
            else LoadLevel(s);
        }

        private static void LoadLevel(Scene s)
        {
            if (s_InFrame) s_PendingLoad = s;   // after this frame, as the engine does
            else LoadNow(s);
        }

        private static void LoadNow(Scene s)
        {
            foreach (Transform root in s_Roots.ToArray())
                if (!root.m_GameObject.m_DontDestroyOnLoad) DestroyNow(root.m_GameObject);
            s_LevelLoadTime = s_Time;
            Build(s);
        }

        internal static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            var op = new AsyncOperation();
            Scene s = s_Scenes.Find(x => x.name == name);
            if (s == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                op.m_IsDone = true;
                op.m_Progress = 1f;
            }
            else
            {
                s_PendingAdditive.Add(new KeyValuePair<Scene, AsyncOperation>(s, op));
            }
            return op;
        }

        /// <summary>
        /// An additive load is built all at once at the start of the next frame once activation is
        /// allowed. Unity loads over several frames, with progress rising toward 0.9. A load held
        /// back by allowSceneActivation jumps straight to 0.9 here, the value at which Unity also
        /// waits.
        /// </summary>
        private static void RunAdditiveLoads()
        {
            foreach (var p in s_PendingAdditive.ToArray())
            {
                if (!p.Value.allowSceneActivation)
                {
                    p.Value.m_Progress = 0.9f;
                    continue;
                }
                s_PendingAdditive.Remove(p);
                Build(p.Key);
                p.Value.m_Progress = 1f;
                p.Value.m_IsDone = true;
            }
        }

        private static void Build(Scene s)
        {
            BeginDefer();
            try
            {
                s.build();
            }
            finally
            {
                EndDefer();
            }
        }

        // ---- creation: Awake and OnEnable wait for the end of a defer scope ----

        internal static void BeginDefer()
        {
            s_DeferDepth++;
        }

        internal static void AddDeferred(Component c)
        {
            c.m_PendingAwake = true;
            s_Deferred.Add(c);
        }

        /// <summary>Ends a defer scope; the outermost fills the serialized defaults of the components
        /// made in it, then awakens those that are active in the scene, in creation order.</summary>
        internal static void EndDefer()
        {
            if (--s_DeferDepth > 0) return;
            s_DeferDepth++;
            try
            {
                for (int i = 0; i < s_Deferred.Count; i++)
                {
                    Component c = s_Deferred[i];
                    if (!c.m_NeedsFill || c.m_Destroyed) continue;
                    c.m_NeedsFill = false;
                    try
                    {
                        Serialization.Fill(c);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            finally
            {
                s_DeferDepth--;
            }
            List<Component> list = s_Deferred;
            s_Deferred = new List<Component>();
            foreach (Component c in list)
                c.m_PendingAwake = false;
            foreach (Component c in list)
            {
                Behaviour b = c as Behaviour;
                if (b != null && !b.m_Awoken && !b.m_Destroyed && IsLive(b.m_GameObject)) Awaken(b);
            }
        }

        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)
                && !typeof(Transform).IsAssignableFrom(t);
        }

        /// <summary>Active in the hierarchy of a scene object (not a prefab kept aside) and not destroyed.</summary>
        internal static bool IsLive(GameObject go)
        {
            if (go.m_Destroyed) return false;
            Transform t = go.m_Transform;
            while (true)
            {
                if (!t.m_GameObject.m_ActiveSelf) return false;
                if (t.m_Parent == null) break;
                t = t.m_Parent;
            }
            return !t.m_GameObject.m_Asset;
        }

        /// <summary>Takes a root out of the scene: a prefab or asset that is neither ticked nor found.</summary>
        internal static GameObject NewAsset(string name)
        {
            var go = new GameObject(name);
            s_Roots.Remove(go.m_Transform);
            go.m_Asset = true;
            go.m_Placeholder = true;
            return go;
        }

        /// <summary>A prefab for a scene builder to fill with components: the engine would load it from
        /// the project's assets. Kept out of the scene; Instantiate makes live copies.</summary>
        public static GameObject NewPrefab(string name)
        {
            return NewAsset(name);
        }

        internal static void RaiseOpened(GameObject go)
        {
            if (Opened != null) Opened(go);
        }

        // ---- activation ----

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_ActiveSelf == value) return;
            bool wasLive = IsLive(go);
            go.m_ActiveSelf = value;
            bool nowLive = IsLive(go);
            if (wasLive == nowLive) return;
            if (nowLive)
            {
                Activate(go);
                if (IsLive(go)) RaiseOpened(go);
            }
            else
            {
                Deactivate(go);
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value) return;
            b.m_Enabled = value;
            if (!b.m_Awoken || b.m_Destroyed) return;
            if (value)
            {
                if (!b.m_Live && IsLive(b.m_GameObject)) Enable(b);
            }
            else if (b.m_Live)
            {
                Disable(b);
            }
        }

        /// <summary>The object has become active in the scene: Awake (first time) and OnEnable down its hierarchy.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.m_Destroyed || b.m_PendingAwake) continue;
                if (!IsLive(go)) return;
                if (!b.m_Awoken) Awaken(b);
                else if (b.m_Enabled && !b.m_Live) Enable(b);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_Parent == go.m_Transform && child.m_GameObject.m_ActiveSelf) Activate(child.m_GameObject);
        }

        /// <summary>The object has left the active scene: OnDisable down its hierarchy; coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null) continue;
                if (b.m_Live) Disable(b);
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb != null) mb.StopAllCoroutines();
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
        }

        private static void Awaken(Behaviour b)
        {
            b.m_Awoken = true;
            MessageTable m = b.m_Messages = MessageTable.For(b.GetType());
            s_Behaviours.Add(b);
            if (m.Ticks) s_StartQueue.Add(b);
            if (m.Awake != null) Call(m.Awake, b);
            if (b.m_Destroyed || !IsLive(b.m_GameObject)) return;
            if (b.m_Enabled && !b.m_Live) Enable(b);
        }

        private static void Enable(Behaviour b)
        {
            b.m_Live = true;
            if (b.m_Messages.OnEnable != null) Call(b.m_Messages.OnEnable, b);
        }

        private static void Disable(Behaviour b)
        {
            b.m_Live = false;
            if (b.m_Messages.OnDisable != null) Call(b.m_Messages.OnDisable, b);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, s_Time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject) DestroyGameObject((GameObject)obj);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted: " + obj.name);
            else if (obj is Component) DestroyComponent((Component)obj);
            else obj.m_Destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (IsLive(go)) Deactivate(go);
            SendOnDestroy(go);
            if (go.m_Destroyed) return;
            Transform t = go.m_Transform;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            else s_Roots.Remove(t);
            MarkDestroyed(go);
        }

        private static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.m_Awoken && !b.m_Destroyed && b.m_Messages.OnDestroy != null) Call(b.m_Messages.OnDestroy, b);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                SendOnDestroy(child.m_GameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
                Behaviour b = c as Behaviour;
                if (b != null) b.m_Live = false;
            }
            foreach (Transform child in go.m_Transform.m_Children)
                MarkDestroyed(child.m_GameObject);
            s_Compact = true;
        }

        private static void DestroyComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                if (b.m_Live) Disable(b);
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb != null) mb.StopAllCoroutines();
                if (b.m_Awoken && b.m_Messages.OnDestroy != null) Call(b.m_Messages.OnDestroy, b);
                b.m_Live = false;
            }
            c.m_GameObject.m_Components.Remove(c);
            c.m_Destroyed = true;
            s_Compact = true;
        }

        private static void RunDestroys()
        {
            for (int pass = 0; pass < 10 && s_PendingDestroy.Count > 0; pass++)
            {
                var due = new List<Object>();
                s_PendingDestroy.RemoveAll(p =>
                {
                    if (p.Value > s_Time + 1E-6) return false;
                    due.Add(p.Key);
                    return true;
                });
                if (due.Count == 0) return;
                foreach (Object obj in due)
                    DestroyNow(obj);
            }
        }

        // ---- player loop ----

        private static void Call(Action<Behaviour> f, Behaviour b)
        {
            try
            {
                f(b);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static void Call(Action<Behaviour, bool> f, Behaviour b, bool value)
        {
            try
            {
                f(b, value);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static void RunStarts()
        {
            if (s_StartQueue.Count == 0) return;
            List<Behaviour> queue = s_StartQueue;
            s_StartQueue = new List<Behaviour>();
            foreach (Behaviour b in queue)
            {
                if (b.m_Destroyed) continue;
                if (!b.m_Live)
                {
                    s_StartQueue.Add(b);    // Start waits until it is enabled and active
                    continue;
                }
                b.m_Started = true;
                if (b.m_Messages.Start != null) Call(b.m_Messages.Start, b);
            }
        }

        private static void Broadcast(Func<MessageTable, Action<Behaviour>> message)
        {
            int n = s_Behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                Behaviour b = s_Behaviours[i];
                Action<Behaviour> f = message(b.m_Messages);
                if (f == null || !b.m_Live || !b.m_Started || b.m_Destroyed) continue;
                Call(f, b);
            }
        }

        private static void ResumeRoutines()
        {
            if (s_Routines.Count == 0) return;
            Coroutine[] routines = s_Routines.ToArray();
            s_Routines.Clear();
            foreach (Coroutine r in routines)
            {
                if (r.m_Done) continue;
                if (!r.Ready) s_Routines.Add(r);
                else r.Step();
            }
        }

        private static void ResumeSwapped(ref List<Coroutine> waiting)
        {
            if (waiting.Count == 0) return;
            List<Coroutine> routines = waiting;
            waiting = new List<Coroutine>();
            foreach (Coroutine r in routines)
                if (!r.m_Done) r.Step();
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            Action<Behaviour> f = MessageTable.Named(owner.GetType(), name);
            if (f == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new InvokeCall { owner = owner, name = name, call = f, due = s_Time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (InvokeCall c in s_Invokes)
                if (c.owner == owner && (name == null || c.name == name)) c.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            foreach (InvokeCall c in s_Invokes)
                if (!c.cancelled && c.owner == owner && (name == null || c.name == name)) return true;
            return false;
        }

        private static void RunInvokes()
        {
            if (s_Invokes.Count == 0) return;
            foreach (InvokeCall c in s_Invokes.ToArray())
            {
                if (c.cancelled || c.owner.m_Destroyed)
                {
                    c.cancelled = true;
                    continue;
                }
                if (s_Time < c.due - 1E-6) continue;
                if (c.rate > 0f) c.due += c.rate;
                else c.cancelled = true;
                Call(c.call, c.owner);
            }
            s_Invokes.RemoveAll(c => c.cancelled);
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (Behaviour b in s_Behaviours.ToArray())
                if (b.m_Messages.OnApplicationQuit != null && !b.m_Destroyed && IsLive(b.m_GameObject))
                    Call(b.m_Messages.OnApplicationQuit, b);
        }
    }
}
