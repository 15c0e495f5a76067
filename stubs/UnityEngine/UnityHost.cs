// Stand-in for the Unity engine: the frame loop, the script lifecycle, coroutines and cloning.
// UnityHost is the one class here that is not Unity's API: whoever plays the engine (the example,
// the tests) runs frames, clicks objects and registers the prefabs that the scenes would hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class UnityHost
    {
        public static float Step = 0.02f;
        public static SystemLanguage Language = SystemLanguage.English;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static bool Echo = true;
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static string LoadedLevel;
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly List<Action> resetActions = new List<Action>();

        // Every object gone, PlayerPrefs empty, clock at 0.
        public static void Reset()
        {
            foreach (GameObject go in Scene.all)
            {
                go.destroyed = true;
            }
            Scene.all.Clear();
            Scene.pendingDestroy.Clear();
            Scene.coroutines.Clear();
            Scene.loadPending = false;
            Resources.Clear();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Log.Clear();
            Exceptions.Clear();
            OpenedUrls.Clear();
            LoadedLevel = null;
            Language = SystemLanguage.English;
            Platform = RuntimePlatform.Android;
            nextFrame.Clear();
            foreach (Action a in resetActions.ToArray())
            {
                a();
            }
        }

        public static void Frame()
        {
            Time.Advance(Step);
            Action[] queued = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in queued)
            {
                Scene.Guard(a);
            }
            Scene.RunLifecycle();
            Scene.TickCoroutines();
            Scene.EndOfFrame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        // Runs frames until done() holds (for answers from the network); false on time-out.
        public static bool RunUntil(Func<bool> done, float realSecondsTimeout = 10)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > realSecondsTimeout)
                {
                    return false;
                }
                Frame();
                Thread.Sleep(1);
            }
            return true;
        }

        // A pointer click: reaches the first object up the parent chain that handles clicks.
        public static bool Click(GameObject go)
        {
            if (!Scene.Live(go))
            {
                Debug.LogWarning("Click on an object that is not active: " + (go ? go.name : "null"));
                return false;
            }
            return ExecuteEvents.ExecuteHierarchy(go, new PointerEventData(), ExecuteEvents.pointerClickHandler) != null;
        }

        public static bool Click(Transform t)
        {
            return Click(t.gameObject);
        }

        // The engine's asset database: Resources.Load(path) gives this prefab. Build its root
        // inactive, so nothing under it wakes; once registered it is an active asset.
        public static GameObject RegisterPrefab(string resourcesPath, GameObject prefab)
        {
            prefab.isAsset = true;
            prefab.activeSelfField = true;
            Resources.prefabs[resourcesPath] = prefab;
            return prefab;
        }

        internal static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        internal static void AddResetAction(Action action)
        {
            resetActions.Add(action);
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal double resumeAt;
        internal bool done;
    }

    internal static class Scene
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loadPending;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;

        internal static GameObject RootOf(GameObject go)
        {
            Transform t = go.transform;
            while (t.parentTransform != null)
            {
                t = t.parentTransform;
            }
            return t.gameObject;
        }

        // In the scene (not a prefab asset), not destroyed and active in the hierarchy.
        internal static bool Live(GameObject go)
        {
            return !ReferenceEquals(go, null) && !go.destroyed && go.activeInHierarchy && !RootOf(go).isAsset;
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m != null)
            {
                Guard(() =>
                {
                    if (m.Invoke(mb, null) is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                });
            }
        }

        // Brings every script under go in line with its state: Awake once when first live,
        // OnEnable/OnDisable as it goes live or stops being live.
        internal static void Refresh(GameObject go)
        {
            if (building > 0 || go.destroyed)
            {
                return;
            }
            foreach (Transform t in Subtree(go.transform).ToArray())
            {
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    bool live = Live(t.gameObject) && !mb.destroyed;
                    if (live && !mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake");
                    }
                    live = Live(t.gameObject) && !mb.destroyed && mb.enabled;
                    if (live && !mb.enabledLive)
                    {
                        mb.enabledLive = true;
                        Call(mb, "OnEnable");
                    }
                    else if (!live && mb.enabledLive)
                    {
                        mb.enabledLive = false;
                        Call(mb, "OnDisable");
                    }
                }
            }
        }

        static IEnumerable<Transform> Subtree(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToArray())
            {
                foreach (Transform d in Subtree(c))
                {
                    yield return d;
                }
            }
        }

        static IEnumerable<MonoBehaviour> LiveScripts()
        {
            foreach (GameObject go in all.ToArray())
            {
                if (Live(go))
                {
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    {
                        yield return mb;
                    }
                }
            }
        }

        internal static void RunLifecycle()
        {
            foreach (MonoBehaviour mb in LiveScripts().ToArray())
            {
                if (mb.enabledLive && !mb.started && !mb.destroyed && Live(mb.gameObject))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in LiveScripts().ToArray())
            {
                if (mb.enabledLive && mb.started && !mb.destroyed && Live(mb.gameObject))
                {
                    Call(mb, "Update");
                }
            }
        }

        internal static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list)
                {
                    DestroyNow(o);
                }
            }
            if (loadPending)
            {
                // Loading a level removes every object not kept with DontDestroyOnLoad.
                loadPending = false;
                foreach (GameObject go in all.ToArray())
                {
                    if (!go.destroyed && go.transform.parentTransform == null && !go.dontDestroyOnLoad && !go.isAsset)
                    {
                        DestroyNow(go);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.IsDestroyed)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying a Transform is not allowed");
                return;
            }
            if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    EndScript(mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (obj is GameObject go)
            {
                Transform[] tree = Subtree(go.transform).ToArray();
                foreach (Transform t in tree.Reverse())
                {
                    foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    {
                        EndScript(mb);
                    }
                }
                if (go.transform.parentTransform != null)
                {
                    go.transform.parentTransform.children.Remove(go.transform);
                }
                foreach (Transform t in tree)
                {
                    t.gameObject.destroyed = true;
                    all.Remove(t.gameObject);
                }
                return;
            }
            obj.destroyed = true;
        }

        static void EndScript(MonoBehaviour mb)
        {
            if (mb.enabledLive)
            {
                mb.enabledLive = false;
                Call(mb, "OnDisable");
            }
            if (mb.awoken)
            {
                Call(mb, "OnDestroy");
            }
        }

        // SendMessage calls the method on every script of the object, private ones too.
        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
        {
            bool received = false;
            // The object's active state is not checked, so the method is called even when go is
            // inactive; Unity sends no message to inactive objects.
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = null;
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == methodName && x.GetParameters().Length <= 1)
                        .OrderBy(x => x.GetParameters().Length == (hasValue ? 1 : 0) ? 0 : 1)
                        .FirstOrDefault();
                }
                if (m == null)
                {
                    continue;
                }
                received = true;
                object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
                Guard(() => m.Invoke(mb, args));
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            Resume(c);
            if (!c.done)
            {
                coroutines.Add(c);
            }
            return c;
        }

        static void Resume(Coroutine c)
        {
            while (true)
            {
                IEnumerator top = c.stack.Peek();
                bool moved = false;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitFor = y;
                if (y is WaitForSeconds w)
                {
                    c.resumeAt = Time.now + w.seconds;
                }
                return;
            }
        }

        internal static void TickCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                // A script's coroutines stop when it is destroyed or its object is deactivated.
                if (c.owner.destroyed || !Live(c.owner.gameObject))
                {
                    c.done = true;
                    continue;
                }
                bool ready = c.waitFor is WaitForSeconds ? Time.now >= c.resumeAt - 1e-6
                    : c.waitFor is WWW www ? www.isDone
                    : c.waitFor is Coroutine other ? other.done
                    : true;
                if (ready)
                {
                    Resume(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> sources = new List<Component>();
            GameObject copy;
            building++;
            try
            {
                copy = CloneTree(source, map, sources);
                foreach (Component src in sources)
                {
                    CopyFields(src, (Component)map[src], map);
                }
                copy.name = source.name + "(Clone)";
                if (parent != null && !worldPositionStays)
                {
                    copy.transform.SetParent(parent, false);
                }
                else
                {
                    copy.transform.localPosition = source.transform.position;
                    copy.transform.localRotation = source.transform.rotation;
                    if (parent != null)
                    {
                        copy.transform.SetParent(parent, true);
                    }
                }
                if (position.HasValue)
                {
                    copy.transform.position = position.Value;
                    copy.transform.rotation = rotation.Value;
                }
            }
            finally
            {
                building--;
            }
            Refresh(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfField = source.activeSelfField;
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            ((RectTransform)ct).sizeDelta = ((RectTransform)st).sizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component n = copy.AddComponent(c.GetType());
                map[c] = n;
                sources.Add(c);
            }
            foreach (Transform child in st.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, sources);
                childCopy.transform.parentTransform = ct;
                ct.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Copies what Unity serializes: every field of the engine's own components, and the public
        // (or [SerializeField]) fields of serializable types of the game's scripts. References into
        // the cloned hierarchy point at the copies.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly)
                    {
                        continue;
                    }
                    // A field whose type is a game-defined [Serializable] class or struct, or a
                    // list or array of one, keeps the clone's own value here; Unity serializes
                    // such fields and copies them on Instantiate.
                    if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)))
                    {
                        continue;
                    }
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine")
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            }
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
