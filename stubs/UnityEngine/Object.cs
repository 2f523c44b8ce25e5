// Stand-in for the Unity engine (UnityEngine), written from the calls that the game's scripts make.
// It is not Unity: a plain single-threaded world of objects, components and frames that a host
// (a test or the example, see Host.cs) builds and advances. Only the members the scripts use are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && Dead(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Returns the bare name; Unity appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>Carried out at the end of the frame; Destroy(null) does nothing.</summary>
        public static void Destroy(Object obj) { if (!Dead(obj)) World.destroyQueue.Add(obj); }

        public static Object Instantiate(Object original) { return World.Copy(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return World.Copy(original, position, rotation); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;
        readonly Transform t;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            t = new Transform { go = this };
            components.Add(t);
            World.objects.Add(this);
        }

        public Transform transform { get { return t; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (t.parent == null || t.parent.gameObject.activeInHierarchy); } }
        internal bool InScene { get { return !destroyed && !t.root.gameObject.asset; } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            World.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { go = this };
            components.Add(c);
            if (InScene && activeInHierarchy) World.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

        /// <summary>The first such component on this object or an active child below it.</summary>
        public T GetComponentInChildren<T>()
        {
            return World.Subtree(this).Where(g => g == this || g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        /// <summary>An active object of the loaded scene with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity also reads a name containing '/' as a path
            // through the hierarchy.
            return World.objects.FirstOrDefault(g => g.name == name && g.InScene && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.go = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs to the first yield now; the rest runs after Update on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            return World.Step(c) ? c : null;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, World.Flags, null, Type.EmptyTypes, null);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos, localEuler, scale = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = Quaternion.Normalise(value); } }
        public Quaternion localRotation { get { return Quaternion.Euler(localEuler); } set { localEuler = value.eulerAngles; } }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentT == null ? scale : Vector3.Scale(parentT.lossyScale, scale); } }
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }

        public Transform root { get { return parentT == null ? this : parentT.root; } }

        /// <summary>Setting a parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                bool was = gameObject.activeInHierarchy;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                scale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
                World.ActiveChanged(gameObject, was);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>A direct child with that name, active or not.</summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
        /// <summary>
        /// Like Find, matches only a direct child's exact name; Unity's Find and FindChild also
        /// accept a slash-separated path that searches deeper.
        /// </summary>
        public Transform FindChild(string name) { return Find(name); }
        /// <summary>
        /// Adds the angles to the local Euler angles, which agrees with Unity only when both
        /// rotations turn about the same single axis; Unity composes localRotation with
        /// Quaternion.Euler(eulers).
        /// </summary>
        public void Rotate(Vector3 eulers) { localEulerAngles = localEuler + eulers; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal override Component CloneFor(GameObject owner)
        {
            var c = owner.transform;
            c.localPos = localPos; c.localEuler = localEuler; c.scale = scale;
            return c;
        }
    }
}
