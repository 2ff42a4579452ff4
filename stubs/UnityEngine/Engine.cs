// Stand-in for the Unity engine's native core: the scene registry, MonoBehaviour life cycle
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnPostRender, OnDisable, OnDestroy),
// coroutines, Invoke, Instantiate's copy of serialized fields, Destroy and the player loop step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Engine
    {
        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> s_enabledCalled = new HashSet<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, float at)> s_destroys = new List<(Object, float)>();
        private static readonly List<Invocation> s_invokes = new List<Invocation>();
        private static readonly List<(AsyncOperation op, Action<AsyncOperation> cb)> s_asyncCallbacks = new List<(AsyncOperation, Action<AsyncOperation>)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static int s_suspend;

        internal static bool LoadingAsset;

        private sealed class Invocation
        {
            public MonoBehaviour mb;
            public string method;
            public float at;
            public float rate;
        }

        // ---------------------------------------------------------------- registry

        internal static void RegisterGameObject(GameObject go)
        {
            if (!go.m_isAsset) s_objects.Add(go);
        }

        internal static List<GameObject> SceneObjects() => s_objects.Where(o => !o.m_destroyed).ToList();

        internal static IEnumerable<Component> AllSceneComponents()
        {
            foreach (var go in SceneObjects())
            {
                foreach (var c in go.m_components.ToArray())
                {
                    if (!c.m_destroyed) yield return c;
                }
            }
        }

        internal static bool RequiresRect(Type t)
        {
            if (typeof(RectTransform).IsAssignableFrom(t)) return true;
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var r in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (r != null && r != t && RequiresRect(r)) return true;
                }
            }
            return false;
        }

        /// <summary>Suspends life-cycle calls while a scene or a clone is assembled.</summary>
        internal static void Suspend() { s_suspend++; }

        internal static void Resume(GameObject root)
        {
            s_suspend--;
            if (s_suspend == 0 && root != null) Refresh(root);
        }

        internal static void ResumeAll()
        {
            s_suspend--;
            if (s_suspend == 0)
            {
                foreach (var go in SceneObjects())
                {
                    if (go.transform.parent == null) Refresh(go);
                }
            }
        }

        // ---------------------------------------------------------------- components

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.m_transform;
            if (type == typeof(RectTransform))
            {
                if (go.m_transform is RectTransform r) return r;
                return ReplaceTransform(go);
            }
            if (type.IsAbstract)
            {
                Debug.LogError("Cannot add component of abstract type " + type.FullName);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (req != null && req != type && go.GetComponent(req) == null && !req.IsAbstract) AddComponent(go, req);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.m_components.Add(c);
            if (c is MonoBehaviour mb && !go.m_isAsset)
            {
                s_behaviours.Add(mb);
                if (s_suspend == 0) RefreshBehaviour(mb);
            }
            return c;
        }

        private static RectTransform ReplaceTransform(GameObject go)
        {
            Transform old = go.m_transform;
            var rt = new RectTransform();
            rt.m_gameObject = go;
            rt.CopyLocal(old);
            rt.m_parent = old.m_parent;
            if (old.m_parent != null)
            {
                int i = old.m_parent.m_children.IndexOf(old);
                old.m_parent.m_children[i] = rt;
            }
            foreach (var child in old.m_children)
            {
                child.m_parent = rt;
                rt.m_children.Add(child);
            }
            old.m_children.Clear();
            go.m_components[go.m_components.IndexOf(old)] = rt;
            go.m_transform = rt;
            old.m_destroyed = true;
            return rt;
        }

        // ---------------------------------------------------------------- life cycle

        internal static void HierarchyActiveChanged(GameObject go, bool before)
        {
            if (s_suspend > 0 || go.m_isAsset) return;
            if (before == go.activeInHierarchy) return;
            Refresh(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (s_suspend > 0) return;
            if (b is MonoBehaviour mb && mb.m_gameObject != null && !mb.m_gameObject.m_isAsset) RefreshBehaviour(mb);
        }

        /// <summary>Brings every behaviour under go in line with its active and enabled state.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb) RefreshBehaviour(mb);
            }
            foreach (var child in go.m_transform.m_children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        private static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (mb.m_destroyed || mb.m_gameObject == null || mb.m_gameObject.m_isAsset) return;
            bool active = mb.m_gameObject.activeInHierarchy;
            if (active && !mb.m_awoken)
            {
                mb.m_awoken = true;
                CallMessage(mb, "Awake", null);
                if (mb.m_destroyed) return;
            }
            bool on = active && mb.m_enabled && mb.m_awoken;
            if (on && !s_enabledCalled.Contains(mb))
            {
                s_enabledCalled.Add(mb);
                CallMessage(mb, "OnEnable", null);
            }
            else if (!on && s_enabledCalled.Contains(mb))
            {
                s_enabledCalled.Remove(mb);
                CallMessage(mb, "OnDisable", null);
            }
            if (!active)
            {
                StopCoroutines(mb, c => true);
            }
        }

        // ---------------------------------------------------------------- messages

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (s_methods.TryGetValue(key, out var mi)) return mi;
            mi = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition)
                    {
                        mi = m;
                        break;
                    }
                }
                if (mi != null) break;
            }
            s_methods[key] = mi;
            return mi;
        }

        internal static object CallMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo mi = arg == null ? FindMethod(mb.GetType(), name, 0) : null;
            object[] args = null;
            if (mi == null)
            {
                mi = FindMethod(mb.GetType(), name, 1);
                if (mi == null) return null;
                args = new[] { arg };
            }
            try
            {
                return mi.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static void SendMessage(MonoBehaviour mb, string name, object arg)
        {
            var result = CallMessage(mb, name, arg);
            if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
        }

        private static List<MonoBehaviour> Running(bool started)
        {
            var list = new List<MonoBehaviour>();
            foreach (var mb in s_behaviours.ToArray())
            {
                if (!mb.m_destroyed && s_enabledCalled.Contains(mb) && mb.m_started == started) list.Add(mb);
            }
            return list;
        }

        private static void CallStarts()
        {
            foreach (var mb in Running(false))
            {
                if (mb.m_destroyed || mb.m_started || !s_enabledCalled.Contains(mb)) continue;
                mb.m_started = true;
                SendMessage(mb, "Start", null);
            }
        }

        private static void Broadcast(string message, Func<MonoBehaviour, bool> filter = null)
        {
            foreach (var mb in Running(true))
            {
                if (mb.m_destroyed || !s_enabledCalled.Contains(mb)) continue;
                if (filter != null && !filter(mb)) continue;
                if (FindMethod(mb.GetType(), message, 0) != null) CallMessage(mb, message, null);
            }
        }

        internal static void BroadcastAll(string message, object arg)
        {
            foreach (var mb in s_behaviours.ToArray())
            {
                if (!mb.m_destroyed && mb.m_awoken) CallMessage(mb, message, arg);
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.m_gameObject != null && !owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in s_coroutines.ToArray())
            {
                if (ReferenceEquals(co.owner, owner) && which(co))
                {
                    co.done = true;
                    s_coroutines.Remove(co);
                }
            }
        }

        private static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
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
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = y;
                co.waitFrame = Time.frameCount;
                if (y is WaitForSeconds ws) co.resumeAt = Time.time + ws.m_Seconds;
                return;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            s_coroutines.Remove(co);
        }

        private enum Phase { Fixed, Update, EndOfFrame }

        private static void ResumeCoroutines(Phase phase)
        {
            foreach (var co in s_coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.m_destroyed || (co.owner.m_gameObject != null && !co.owner.m_gameObject.activeInHierarchy))
                {
                    Finish(co);
                    continue;
                }
                if (Ready(co, phase)) Advance(co);
            }
        }

        private static bool Ready(Coroutine co, Phase phase)
        {
            object w = co.waitFor;
            switch (phase)
            {
                case Phase.EndOfFrame:
                    return w is WaitForEndOfFrame;
                case Phase.Fixed:
                    return w is WaitForFixedUpdate && co.waitFrame < Time.frameCount;
                default:
                    if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) return false;
                    if (co.waitFrame >= Time.frameCount) return false;
                    if (w is WaitForSeconds) return Time.time >= co.resumeAt;
                    if (w is CustomYieldInstruction cy) return !Safe(() => cy.keepWaiting, false);
                    if (w is Coroutine other) return other.done;
                    if (w is AsyncOperation op) return op.isDone;
                    return true;
            }
        }

        private static T Safe<T>(Func<T> f, T fallback)
        {
            try
            {
                return f();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return fallback;
            }
        }

        // ---------------------------------------------------------------- invoke

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            s_invokes.Add(new Invocation { mb = mb, method = method, at = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            s_invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method) =>
            s_invokes.Any(i => ReferenceEquals(i.mb, mb) && i.method == method);

        private static void RunInvokes()
        {
            foreach (var inv in s_invokes.ToArray())
            {
                if (inv.mb.m_destroyed)
                {
                    s_invokes.Remove(inv);
                    continue;
                }
                if (Time.time < inv.at) continue;
                if (inv.rate > 0) inv.at += inv.rate;
                else s_invokes.Remove(inv);
                CallMessage(inv.mb, inv.method, null);
            }
        }

        internal static void WhenDone(AsyncOperation op, Action<AsyncOperation> cb)
        {
            s_asyncCallbacks.Add((op, cb));
        }

        // ---------------------------------------------------------------- instantiate

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            Suspend();
            GameObject root;
            try
            {
                root = CloneTree(srcRoot, map);
                root.name = srcRoot.name + "(Clone)";
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map, IsEngineType(sc.GetType()));
                    if (pair.Key is RectTransform srt) CopyFields(srt, pair.Value, map, true);
                }
                root.m_transform.CopyLocal(srcRoot.m_transform);
                if (parent != null)
                {
                    if (worldSpace && !position.HasValue)
                    {
                        root.m_transform.position = srcRoot.m_transform.position;
                        root.m_transform.rotation = srcRoot.m_transform.rotation;
                    }
                    root.m_transform.SetParent(parent, false);
                    if (worldSpace && !position.HasValue)
                    {
                        root.m_transform.position = srcRoot.m_transform.position;
                        root.m_transform.rotation = srcRoot.m_transform.rotation;
                    }
                }
                if (position.HasValue) root.m_transform.position = position.Value;
                if (rotation.HasValue) root.m_transform.rotation = rotation.Value;
            }
            finally
            {
                s_suspend--;
            }
            if (s_suspend == 0) Refresh(root);
            return map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            bool wasLoading = LoadingAsset;
            LoadingAsset = false;
            var go = new GameObject(src.name);
            LoadingAsset = wasLoading;
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            if (src.m_transform is RectTransform) ReplaceTransform(go);
            go.m_transform.CopyLocal(src.m_transform);
            map[src.m_transform] = go.m_transform;
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = go;
                go.m_components.Add(copy);
                if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.m_enabled;
                if (copy is MonoBehaviour mb) s_behaviours.Add(mb);
                map[c] = copy;
            }
            foreach (var child in src.m_transform.m_children)
            {
                if (child.m_destroyed) continue;
                GameObject cc = CloneTree(child.gameObject, map);
                cc.m_transform.m_parent = go.m_transform;
                go.m_transform.m_children.Add(cc.m_transform);
            }
            return go;
        }

        internal static bool IsEngineType(Type t) => t.Assembly == typeof(Engine).Assembly;

        /// <summary>Which fields Unity would serialize: public or [SerializeField], not
        /// [NonSerialized], not delegates or events. Engine types keep all their own state.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type, bool all)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform)) break;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Fields of UnityEvent types are skipped here, so a clone keeps whatever its
                    // constructor gives them; Unity serializes UnityEvent fields and copies their
                    // persistent listeners into the clone.
                    if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    bool isEngine = all && IsEngineType(t);
                    if (!isEngine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    yield return f;
                }
            }
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool all)
        {
            foreach (var f in SerializedFields(src.GetType(), all))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            // Any struct, marked [Serializable] or not, is copied whole here with every one of its
            // fields; Unity serializes only structs marked [Serializable], and only their
            // serialized fields.
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (depth > 8) return v;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                // An array whose elements are themselves arrays or lists is copied level by level
                // here; Unity does not serialize such nested collections.
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var e in list) copy.Add(CopyValue(e, map, depth + 1));
                return copy;
            }
            if (t.GetCustomAttribute<SerializableAttribute>() != null && !(v is IEnumerable) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(t);
                foreach (var f in SerializedFields(t, false)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            // Values of any other type, such as a Dictionary or a class without [Serializable],
            // are shared by reference between source and clone here; Unity does not serialize such
            // fields, so its clone keeps the value its own field initializer gives.
            return v;
        }

        // ---------------------------------------------------------------- destroy

        internal static void Destroy(Object obj, float t)
        {
            if (!Object.IsAlive(obj)) return;
            s_destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (var g in all)
                {
                    foreach (var c in g.m_components.ToArray())
                    {
                        if (c is MonoBehaviour mb && s_enabledCalled.Remove(mb)) CallMessage(mb, "OnDisable", null);
                    }
                }
                foreach (var g in all)
                {
                    foreach (var c in g.m_components.ToArray())
                    {
                        if (c is MonoBehaviour mb)
                        {
                            StopCoroutines(mb, x => true);
                            if (mb.m_awoken && !mb.m_destroyed) CallMessage(mb, "OnDestroy", null);
                            s_behaviours.Remove(mb);
                            CancelInvoke(mb, null);
                        }
                        c.m_destroyed = true;
                    }
                    g.m_destroyed = true;
                    s_objects.Remove(g);
                }
                if (go.m_transform.m_parent != null) go.m_transform.m_parent.m_children.Remove(go.m_transform);
                go.m_transform.m_parent = null;
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (s_enabledCalled.Remove(mb)) CallMessage(mb, "OnDisable", null);
                    StopCoroutines(mb, x => true);
                    if (mb.m_awoken) CallMessage(mb, "OnDestroy", null);
                    s_behaviours.Remove(mb);
                    CancelInvoke(mb, null);
                }
                comp.m_destroyed = true;
                comp.m_gameObject?.m_components.Remove(comp);
            }
            else
            {
                // Other objects, a ScriptableObject among them, are only marked destroyed here;
                // Unity also sends a ScriptableObject its OnDisable and OnDestroy messages.
                obj.m_destroyed = true;
            }
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var c in go.m_transform.m_children.ToArray()) Collect(c.gameObject, all);
        }

        private static void ProcessDestroys()
        {
            foreach (var d in s_destroys.ToArray())
            {
                if (d.at > Time.time) continue;
                s_destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        // ---------------------------------------------------------------- player loop

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        internal static void Step(float dt)
        {
            Time.Advance(dt);
            CallStarts();
            while (Time.NextFixedStep())
            {
                Broadcast("FixedUpdate");
                ResumeCoroutines(Phase.Fixed);
                Time.EndFixedStep();
            }
            CallStarts();
            Broadcast("Update");
            ResumeCoroutines(Phase.Update);
            RunInvokes();
            foreach (var cb in s_asyncCallbacks.ToArray())
            {
                if (!cb.op.isDone) continue;
                s_asyncCallbacks.Remove(cb);
                try { cb.cb(cb.op); } catch (Exception e) { Debug.LogException(e); }
            }
            Broadcast("LateUpdate");
            Broadcast("OnPostRender", mb => mb.GetComponent<Camera>() is Camera cam && cam.enabled);
            ResumeCoroutines(Phase.EndOfFrame);
            ProcessDestroys();
        }

        /// <summary>Destroys every scene object and forgets all scheduling; for a fresh start.</summary>
        internal static void Reset()
        {
            foreach (var go in SceneObjects())
            {
                if (go.transform.parent == null) DestroyNow(go);
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_enabledCalled.Clear();
            s_coroutines.Clear();
            s_destroys.Clear();
            s_invokes.Clear();
            s_asyncCallbacks.Clear();
        }
    }
}
