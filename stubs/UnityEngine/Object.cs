// Stand-in for the Unity engine: objects, components, transforms and scripts, written from what
// the game's scripts call. Not Unity's code; only the members the game, example/ and tests use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(Object obj) => Engine.GameObjectOf(obj).transform.root.gameObject.kept = true;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.GameObjectOf(original).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activated(copy);
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        bool active = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            Engine.objects.Add(this);
            foreach (Type type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Activated(this);
        }

        public bool CompareTag(string other) => tag == other;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Activated(this);
            return c;
        }

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;

        public Component GetComponent(Type type)
        {
            if (type.IsInstanceOfType(transform)) return transform;
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public static GameObject Find(string name) =>
            Engine.objects.Find(o => o.name == name && !o.destroyed && o.activeInHierarchy);

        // Copies this object, its components and its children; references inside the copied
        // hierarchy are not remapped beyond each component's own object.
        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name, transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = tag, active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in components)
            {
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal virtual Component Clone()
        {
            var c = (Component)MemberwiseClone();
            if (c is MonoBehaviour m) { m.awoken = false; m.started = false; }
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // The parent's position is simply added, with no parent rotation or scale applied,
            // unlike Unity, which transforms the local position through the parent's full matrix.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are searched and only by exact name, unlike Unity, which also
        /// accepts slash-separated paths to deeper descendants.
        /// </summary>
        public Transform Find(string name) => children.Find(c => c.gameObject.name == name);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Scales the offset by this transform's own local scale only and adds the world position,
        /// ignoring rotation and parent scale, which Unity's TransformPoint applies.
        /// </summary>
        public Vector3 TransformPoint(float x, float y, float z) =>
            position + new Vector3(x * localScale.x, y * localScale.y, z * localScale.z);
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Engine.time + time));

        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.owner == this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal float resumeAt;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
