// Stand-in for the Unity engine, not Unity's own code: objects, components and the built-in
// components that the game's scripts call, written from those callers. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] private string objectName;

        public string name
        {
            get { return this is Component component ? component.gameObject.objectName : objectName; }
            // Setting a component's name stores it apart and never changes what name returns,
            // whereas Unity renames the GameObject.
            set { objectName = value; }
        }

        /// <summary>
        /// Unlike Unity, the copy keeps the original's name without a (Clone) suffix.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => Host.Copy(original);

        public static void Destroy(GameObject obj)
        {
            foreach (var item in obj.Hierarchy())
            {
                item.destroyed = true;
                Host.StopCoroutines(item);
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true, destroyed, prefab, seen;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Host.objects.Add(this);
        }

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Unlike Unity, no OnDisable or OnEnable is sent; deactivating only stops coroutines in
        /// the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (!value)
            {
                foreach (var item in Hierarchy())
                {
                    Host.StopCoroutines(item);
                }
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Hierarchy().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds what [RequireComponent] asks for first. A Transform type replaces the transform.
        /// Behaviours wake on the next frame, so fields set after this are in place by then.
        /// </summary>
        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if (component is Transform newTransform)
            {
                components.Remove(transform);
                transform = newTransform;
            }
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Host.pending.Add(behaviour);
            }
            return component;
        }

        public void SendMessage(string methodName, object value = null) => Host.Send(this, methodName, value);

        internal IEnumerable<GameObject> Hierarchy() => new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Hierarchy()));
    }

    public class Component : Object
    {
        [field: NonSerialized] public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;
        [field: NonSerialized] public Transform parent { get; private set; }

        public Vector3 position
        {
            // Parent rotation and scale are ignored: the world position is just the parents'
            // positions added up, where Unity applies the full parent transform.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        internal Vector3 lossyScale
        {
            get
            {
                var scale = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers)
        {
            var angles = eulerAngles + eulers;
            eulerAngles = new Vector3((angles.x % 360 + 360) % 360, (angles.y % 360 + 360) % 360, (angles.z % 360 + 360) % 360);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        [NonSerialized] internal bool awake;

        /// <summary>
        /// Enabling an awake behaviour again sends it OnEnable.
        /// </summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                bool wasEnabled = isEnabled;
                isEnabled = value;
                if (value && !wasEnabled && awake)
                {
                    Host.Invoke(this, "OnEnable", null);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs to the first yield at once; Host resumes it in later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Begin(routine, null);

        /// <summary>
        /// Starts this behaviour's coroutine method of that name, which StopCoroutine(name) stops.
        /// </summary>
        public void StartCoroutine(string methodName, object value = null) => Begin((IEnumerator)Host.Invoke(this, methodName, value), methodName);

        void Begin(IEnumerator routine, string methodName)
        {
            var coroutine = new Host.Coroutine { routine = routine, owner = this, name = methodName };
            Host.coroutines.Add(coroutine);
            Host.Step(coroutine);
        }

        public void StopCoroutine(IEnumerator routine) => Stop(c => c.routine == routine);

        public void StopCoroutine(string methodName) => Stop(c => c.owner == this && c.name == methodName);

        public void StopAllCoroutines() => Stop(c => c.owner == this);

        void Stop(System.Func<Host.Coroutine, bool> match)
        {
            foreach (var coroutine in Host.coroutines.Where(match))
            {
                coroutine.stopped = true;
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>
        /// Applies at once, as if mass were 1 over a fixed 0.02 s step, ignoring timeScale:
        /// AddForce((0, 400)) adds 8 to the y velocity. Unity's default Force mode divides by mass
        /// and applies during the physics step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 center => transform.position;
        internal Vector2 half => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);

        internal bool Overlaps(BoxCollider2D other) =>
            Math.Abs(center.x - other.center.x) < half.x + other.half.x && Math.Abs(center.y - other.center.y) < half.y + other.half.y;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool flipX;
        public SpriteMaskInteraction maskInteraction;
    }

    public class Animator : Component
    {
        private Dictionary<int, object> parameters = new Dictionary<int, object>();

        /// <summary>
        /// Unlike Unity's fixed hash, string.GetHashCode can differ from run to run in .NET, so ids
        /// hold only within one process.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();
        public void SetBool(int id, bool value) => parameters[id] = value;
        public void SetFloat(int id, float value) => parameters[id] = value;
        public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out var value) && (bool)value;
        public float GetFloat(string name) => parameters.TryGetValue(StringToHash(name), out var value) ? (float)value : 0;
    }

    public class CanvasGroup : Component
    {
        private float alphaValue = 1;

        public float alpha
        {
            get { return alphaValue; }
            set { alphaValue = Mathf.Clamp01(value); }
        }
    }
}
