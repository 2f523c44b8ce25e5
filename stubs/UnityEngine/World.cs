// Stand-in for the Unity engine: the one world that holds the scene, runs the scripts' messages and
// coroutines and carries out Destroy and LoadLevel at the end of each frame. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        internal static readonly List<string> log = new List<string>(), errors = new List<string>();
        internal static string pendingLevel;
        internal static int frame;

        internal static void Reset()
        {
            objects.Clear(); destroyQueue.Clear(); routines.Clear(); resources.Clear(); sprites.Clear();
            log.Clear(); errors.Clear();
            pendingLevel = null;
            frame = 0;
        }

        /// <summary>Calls a message method that the script declares, by name, as the engine does.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            for (var type = c.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var m = type.GetMethod(message, Flags | BindingFlags.DeclaredOnly);
                if (m == null || m.GetParameters().Length != args.Length) continue;
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
                return;
            }
        }

        internal static IEnumerable<MonoBehaviour> Scripts(GameObject g)
        {
            return g.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList();
        }

        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Subtree(c.gameObject)) yield return d;
        }

        internal static void Wake(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.destroyed) Send(b, "OnEnable");
        }

        /// <summary>Runs Awake and OnEnable, or OnDisable, where an object's activeInHierarchy changed.</summary>
        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now || !g.InScene) return;
            foreach (var o in Subtree(g).Where(o => ActiveUpTo(o, g)))
                foreach (var b in Scripts(o))
                {
                    if (now) Wake(b);
                    else if (b.enabled && b.awoken) Send(b, "OnDisable");
                }
        }

        /// <summary>Whether the object and its parents below top are active themselves.</summary>
        static bool ActiveUpTo(GameObject o, GameObject top)
        {
            for (var t = o.transform; t.gameObject != top; t = t.parent)
                if (!t.gameObject.activeSelf) return false;
            return true;
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        internal static bool Step(Coroutine c)
        {
            routines.Remove(c);
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.ToString()); return false; }
            if (!more) return false;
            var wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
            c.resumeFrame = frame + 1;
            routines.Add(c);
            return true;
        }

        internal static void Frame(float step, Action mouse)
        {
            frame++;
            Time.deltaTime = step;
            Time.time += step;
            // Unity's realtimeSinceStartup follows the wall clock, but here it only grows by the
            // simulated step, so it always equals the summed steps.
            Time.realtimeSinceStartup += step;
            var scene = objects.Where(g => g.InScene && g.activeInHierarchy).ToList();
            foreach (var b in scene.SelectMany(Scripts).ToList())
                if (b.enabled && !b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Bodies move once per frame by the whole frame step, after Start and before Update,
            // rather than on Unity's fixed physics timestep.
            foreach (var body in scene.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null && !r.isKinematic))
                body.Move(step);
            mouse();
            foreach (var b in objects.Where(g => g.InScene && g.activeInHierarchy).SelectMany(Scripts).ToList())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var c in routines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { routines.Remove(c); continue; }
                if (frame >= c.resumeFrame && Time.time >= c.resumeAt) Step(c);
            }
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject g) DestroyObject(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else o.destroyed = true;
            }
            if (pendingLevel != null)
            {
                foreach (var g in objects.Where(g => g.InScene && g.transform.parent == null).ToList()) DestroyObject(g);
                Application.loadedLevelName = pendingLevel;
                pendingLevel = null;
            }
        }

        static void DestroyObject(GameObject g)
        {
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            foreach (var o in Subtree(g).ToList())
            {
                foreach (var b in Scripts(o).Where(b => b.awoken))
                {
                    if (b.enabled && o.activeInHierarchy) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                foreach (var c in o.components) c.destroyed = true;
                o.destroyed = true;
                objects.Remove(o);
            }
            routines.RemoveAll(c => c.owner.destroyed);
        }

        /// <summary>Instantiate: a copy of the object with its children and components, in the scene.</summary>
        internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var c in map.Values.OfType<MonoBehaviour>())
                foreach (var f in c.GetType().GetFields(Flags))
                {
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] a && a.Any(e => e != null && map.ContainsKey(e)))
                    {
                        var b = (Object[])a.Clone();
                        for (int i = 0; i < b.Length; i++) if (b[i] != null && map.ContainsKey(b[i])) b[i] = map[b[i]];
                        f.SetValue(c, b);
                    }
                }
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeSelf)
                foreach (var g in Subtree(copy).Where(g => g.activeInHierarchy))
                    foreach (var b in Scripts(g)) Wake(b);
            return original is GameObject ? copy : map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            foreach (var c in source.components.Where(c => !c.destroyed))
            {
                Component n;
                if (c is MonoBehaviour)
                {
                    // Scripts get their serialised state: public fields, as the engine copies them.
                    n = (Component)Activator.CreateInstance(c.GetType());
                    n.go = copy;
                    // Only public fields are copied here. Unity also copies private fields marked
                    // SerializeField, which a clone made here leaves at their defaults.
                    foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                        if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(n, f.GetValue(c));
                    ((MonoBehaviour)n).enabled = ((MonoBehaviour)c).enabled;
                }
                else n = c.CloneFor(copy);
                if (!(c is Transform)) copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children.ToList())
            {
                var cc = Clone(child.gameObject, map);
                cc.transform.parent = copy.transform;
                cc.transform.localPosition = child.localPosition;
                cc.transform.localEulerAngles = child.localEulerAngles;
                cc.transform.localScale = child.localScale;
            }
            return copy;
        }
    }
}
