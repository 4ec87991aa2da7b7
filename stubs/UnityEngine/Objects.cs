// Stand-in for the Unity engine (not a rebuild): the object, component and message model that the
// game's scripts use. Message methods (Awake, OnEnable, Start, Update, ...) are found by name, private
// ones too, and called by the loop in Loop.cs as Unity calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Alive => !destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        /// A component passed here or to DestroyImmediate throws on the cast, unlike Unity, which
        /// accepts a component too.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static void DestroyImmediate(Object target) => ((GameObject)target).Destroy();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (!EngineLoop.building && activeInHierarchy)
                EngineLoop.Wake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (!EngineLoop.building && was != activeInHierarchy)
                Propagate(value);
        }

        /// <summary>Sends activation or deactivation to this object and its active children.</summary>
        void Propagate(bool value)
        {
            foreach (Component component in components.ToList())
            {
                if (value)
                    EngineLoop.Wake(component);
                else if (component is Behaviour behaviour)
                {
                    if (behaviour.enabled && behaviour.awake)
                        EngineLoop.Send(behaviour, "OnDisable");
                    EngineLoop.routines.ForEach(r => r.done |= r.owner == behaviour);
                }
            }
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.active)
                    child.gameObject.Propagate(value);
        }

        internal void Destroy()
        {
            if (destroyed)
                return;
            if (activeInHierarchy)
                Propagate(false);
            foreach (Component component in components)
                if (component is Behaviour behaviour && behaviour.awake)
                    EngineLoop.Send(behaviour, "OnDestroy");
            destroyed = true;
            EngineLoop.objects.Remove(this);
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Destroy();
            transform.parent?.children.Remove(transform);
        }

        /// <summary>
        /// Only an exact name matches; a path with slashes finds nothing here, unlike Unity.
        /// </summary>
        public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => EngineLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Alive => !destroyed && gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (awake && gameObject.activeInHierarchy)
                    EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => EngineLoop.Start(this, null, routine);

        public void StartCoroutine(string methodName) =>
            EngineLoop.Start(this, methodName, (IEnumerator)EngineLoop.Find(GetType(), methodName).Invoke(this, null));

        public void StopCoroutine(string methodName) => EngineLoop.routines.ForEach(r => r.done |= r.owner == this && r.name == methodName);

        public void StopAllCoroutines() => EngineLoop.routines.ForEach(r => r.done |= r.owner == this);

        /// <summary>
        /// Built on a coroutine, so StopAllCoroutines cancels it too, unlike Unity's Invoke.
        /// </summary>
        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            EngineLoop.Send(this, methodName);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 forward = new Vector3(0, 0, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Reparenting keeps localPosition, so the world position moves, unlike Unity,
                // which keeps the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are not applied, unlike Unity: the world position is the
            // sum of the local positions up the chain.
            get => (parent is null ? Vector3.zero : parent.position) + localPosition;
            set => localPosition = value - (parent is null ? Vector3.zero : parent.position);
        }

        public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;

        /// <summary>No rotation or scale is modelled: a point relative to this position.</summary>
        public Vector3 InverseTransformPoint(Vector3 point) => point - position;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
