// Stand-in for the Unity engine: the player loop (object registry, frames, messages, Destroy, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<Component> live = new List<Component>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly List<MonoBehaviour> tracked = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        internal static string pendingLevel;

        public static SystemLanguage SystemLanguage = SystemLanguage.English;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static readonly List<string> OpenedURLs = new List<string>();

        internal static event Action reset, fixedStep, frameEnd;

        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in sceneObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            sceneObjects.Clear(); live.Clear(); pendingStart.Clear(); tracked.Clear(); pendingDestroy.Clear();
            pendingLevel = null;
            Time.Clear();
            System.IO.Directory.CreateDirectory(persistentDataPath);
            Application.s_persistentDataPath = persistentDataPath;
            Application.s_loadedLevelName = "";
            Application.s_targetFrameRate = -1;
            SystemLanguage = SystemLanguage.English;
            Platform = RuntimePlatform.Android;
            OpenedURLs.Clear();
            if (reset != null) reset();
        }

        public static void RunSeconds(float seconds, float deltaTime = 0.02f) { Run((int)Math.Ceiling(seconds / deltaTime - 1e-4), deltaTime); }

        public static void Run(int frames, float deltaTime = 0.02f)
        {
            for (int f = 0; f < frames; f++)
            {
                RunDestroys(); // what was destroyed while the scene was set up is gone before its first frame
                Time.Advance(deltaTime);
                RunStarts();
                float frameDelta = Time.s_deltaTime;
                Time.s_deltaTime = Time.s_fixedDeltaTime;
                while (Time.s_timeScale > 0 && Time.s_fixedTime + Time.D(Time.s_fixedDeltaTime) <= Time.s_time + 1e-6)
                {
                    Time.s_fixedTime += Time.D(Time.s_fixedDeltaTime);
                    if (fixedStep != null) fixedStep();
                    CallAll("FixedUpdate");
                }
                Time.s_deltaTime = frameDelta;
                CallAll("Update");
                RunInvokesAndCoroutines();
                CallAll("LateUpdate");
                // OnGUI is called exactly once per frame here, whereas Unity can call it several
                // times per frame, once for layout and once for each GUI event such as repaint or
                // input.
                CallAll("OnGUI");
                if (frameEnd != null) frameEnd();
                RunDestroys();
                if (pendingLevel != null) LoadLevel();
            }
        }

        public static void SendApplicationPause(bool paused) { SendToAll("OnApplicationPause", paused); }
        public static void SendApplicationQuit() { SendToAll("OnApplicationQuit", null); }

        static void SendToAll(string message, object arg)
        {
            foreach (Component c in live.ToArray())
                if (c is MonoBehaviour && !c.destroyed && c.m_gameObject.activeInHierarchy) Call(c, message, arg);
        }

        static void CallAll(string message)
        {
            foreach (Component c in live.ToArray())
                if (c.started && !c.destroyed && Enabled(c) && c.m_gameObject.activeInHierarchy && Find(c.GetType(), message) != null) Call(c, message, null);
        }

        static bool Enabled(Component c) { Behaviour b = c as Behaviour; return b == null || b.m_enabled; }

        static void RunStarts()
        {
            for (int i = 0; i < pendingStart.Count; i++)
            {
                Component c = pendingStart[i];
                if (!c.destroyed && !(Enabled(c) && c.m_gameObject.activeInHierarchy)) continue;
                pendingStart.RemoveAt(i--);
                if (c.destroyed) continue;
                c.started = true;
                Call(c, "Start", null);
            }
        }

        internal static void Track(MonoBehaviour mb) { if (!tracked.Contains(mb)) tracked.Add(mb); }

        static void RunInvokesAndCoroutines()
        {
            foreach (MonoBehaviour mb in tracked.ToArray())
                foreach (MonoBehaviour.Invocation inv in mb.invokes.ToArray())
                {
                    if (mb.destroyed || inv.due > Time.s_time + 1e-6 || !mb.invokes.Contains(inv)) continue;
                    if (inv.repeat > 0) inv.due += inv.repeat; else mb.invokes.Remove(inv);
                    if (!Call(mb, inv.method, null)) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
                }
            foreach (MonoBehaviour mb in tracked.ToArray())
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (!mb.destroyed && co.Ready) co.Step();
            tracked.RemoveAll(mb => mb.destroyed || mb.invokes.Count == 0 && mb.coroutines.Count == 0);
        }

        internal static void AddToScene(GameObject root)
        {
            Register(root.transform);
            if (root.activeInHierarchy) Activate(root.transform);
        }

        static void Register(Transform t)
        {
            t.m_gameObject.inScene = true;
            sceneObjects.Add(t.m_gameObject);
            foreach (Transform child in t.children) Register(child);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go.transform);
            if (!now && wasActive) Deactivate(go.transform, true);
        }

        static void Activate(Transform t)
        {
            GameObject go = t.m_gameObject;
            if (!go.m_active || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !go.activeInHierarchy) continue;
                if (!c.awoken) Awaken(c); else if (Enabled(c)) Enable(c);
            }
            foreach (Transform child in t.children.ToArray()) Activate(child);
        }

        static void Deactivate(Transform t, bool top)
        {
            GameObject go = t.m_gameObject;
            if (!go.m_active && !top) return;
            foreach (Component c in go.components.ToArray())
            {
                Disable(c);
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) mb.StopAllCoroutines();
            }
            foreach (Transform child in t.children.ToArray()) Deactivate(child, false);
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            if (c is Transform) return;
            live.Add(c);
            pendingStart.Add(c);
            Call(c, "Awake", null);
            if (!c.destroyed && Enabled(c) && c.m_gameObject.activeInHierarchy) Enable(c);
        }

        internal static void Enable(Component c)
        {
            if (c.enableCalled) return;
            c.enableCalled = true;
            Call(c, "OnEnable", null);
        }

        internal static void Disable(Component c)
        {
            if (!c.enableCalled) return;
            c.enableCalled = false;
            Call(c, "OnDisable", null);
        }

        internal static void QueueDestroy(Object obj, float t) { pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_time + Time.D(t))); }

        static void RunDestroys()
        {
            for (int i = 0; i < pendingDestroy.Count; i++)
            {
                if (pendingDestroy[i].Value > Time.s_time + 1e-6) continue;
                Object o = pendingDestroy[i].Key;
                pendingDestroy.RemoveAt(i--);
                if (o) DestroyNow(o);
            }
            Compact();
        }

        static void Compact()
        {
            sceneObjects.RemoveAll(go => go.destroyed);
            live.RemoveAll(c => c.destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            GameObject go = o as GameObject;
            Component comp = o as Component;
            if (go != null)
            {
                Transform p = go.transform.m_parent;
                if (p != null) p.children.Remove(go.transform);
                go.transform.m_parent = null;
                DestroyTree(go);
            }
            else if (comp is Transform) Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
            else if (comp != null) { DestroyComponent(comp); comp.m_gameObject.components.Remove(comp); }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.m_gameObject);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            Disable(c);
            if (c.awoken) Call(c, "OnDestroy", null);
            c.destroyed = true;
        }

        static void LoadLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in sceneObjects.ToArray())
                if (!go.destroyed && go.transform.m_parent == null && !go.dontDestroy) DestroyNow(go);
            Compact();
            Application.s_loadedLevelName = level;
            Time.s_sinceLevelLoad = 0;
            // OnLevelWasLoaded always receives 0 here, whatever level was loaded, while Unity
            // passes the loaded level's index.
            SendToAll("OnLevelWasLoaded", 0);
        }

        // Messages: methods of any access found by name on the component's own classes (cached per type).
        static MethodInfo[] Find(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            byName[name] = found = list.Count > 0 ? list.ToArray() : null;
            return found;
        }

        internal static bool Call(Component c, string name, object arg)
        {
            MethodInfo[] ms = Find(c.GetType(), name);
            if (ms == null) return false;
            CallMethod(c, Pick(ms, arg), arg);
            return true;
        }

        internal static object CallResult(Component c, string name, object arg)
        {
            MethodInfo[] ms = Find(c.GetType(), name);
            return ms == null ? null : CallMethod(c, Pick(ms, arg), arg);
        }

        static MethodInfo Pick(MethodInfo[] ms, object arg)
        {
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (arg != null && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg)) return m;
                if (arg == null && ps.Length == 0) return m;
            }
            foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) return m;
            return ms[0];
        }

        static object CallMethod(Component c, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args[0] = arg != null && pt.IsInstanceOfType(arg) ? arg : pt.IsValueType ? Activator.CreateInstance(pt) : null;
            }
            try
            {
                object result = m.Invoke(c, args);
                MonoBehaviour mb = c as MonoBehaviour;
                if (result is IEnumerator && mb != null) return mb.StartCoroutine((IEnumerator)result);
                return result;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
    }
}
