// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour). No rendering: objects, components, messages and coroutines only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal bool destroyed;

        // As in Unity, a destroyed object equals null and converts to false.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
                return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Destruction happens at once here, while Unity waits until the end of the current frame
        /// and the object stays usable until then.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
                go.DestroyNow();
            else if (obj is Component c)
                c.gameObject.RemoveComponent(c);
        }

        /// <summary>Destroys the object after that many seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t)
        {
            Engine.Schedule(t, () => Destroy(obj));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.objects.Where(g => g.activeInHierarchy))
            {
                var c = go.GetComponent(type);
                if (c)
                    return c;
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            // Marks the root of a child object, unlike Unity, which keeps only root objects and
            // warns for others.
            go.transform.root.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        public Transform transform { get; }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            foreach (var mb in Behaviours())
            {
                if (value)
                    Engine.Wake(mb);
                else
                    Engine.StopCoroutines(mb, null);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour mb)
                Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject Find(string name)
        {
            // Matches the name only, unlike Unity, where a name with slashes is a path through the
            // hierarchy.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        // The behaviours of this object and its children, for activation and deactivation.
        internal IEnumerable<MonoBehaviour> Behaviours()
        {
            return components.OfType<MonoBehaviour>().Concat(transform.children.SelectMany(t => t.gameObject.Behaviours())).ToList();
        }

        internal void RemoveComponent(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour mb)
                Engine.StopCoroutines(mb, null);
        }

        internal void DestroyNow()
        {
            foreach (var child in transform.children.ToList())
                child.gameObject.DestroyNow();
            foreach (var c in components.ToList())
                RemoveComponent(c);
            transform.parent = null;
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }
    }

    /// <summary>No rotation: world position = parent's position + localPosition times the parent's scale.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(localPosition, parentTransform.lossyScale);
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                var s = parentTransform.lossyScale;
                var d = value - parentTransform.position;
                localPosition = new Vector3(s.x == 0 ? d.x : d.x / s.x, s.y == 0 ? d.y : d.y / s.y, s.z == 0 ? d.z : d.z / s.z);
            }
        }

        public Transform Find(string name)
        {
            // Looks only at direct children, by exact name, while Unity's Transform.Find also
            // takes a path such as a/b.
            return children.FirstOrDefault(t => t.name == name);
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        // Enabled, on an active object, and not destroyed.
        internal bool Live => this && enabled && gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string method;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null);
            return Engine.StartCoroutine(this, methodName, routine);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, null, routine);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }

        // Sends a message found by name, private ones too; an exception is logged and play goes on.
        internal void Send(string message, object arg = null)
        {
            var m = Engine.Method(GetType(), message, arg == null ? 0 : 1);
            if (m != null)
                Engine.Guard(() => m.Invoke(this, arg == null ? null : new[] { arg }));
        }
    }
}
