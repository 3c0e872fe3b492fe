// Stand-in for the Unity engine's objects and components: no physics and no renderer. Messages
// (Awake, Start, Update, OnTriggerEnter2D, ...) are called by name, whether private or public.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool Destroyed => false;
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the prefab with its components' field values and its children into the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.Wake();
            return copy;
        }

        /// <summary>
        /// Unlike Unity, which destroys the object only after the current Update loop, this stub
        /// removes it at once and calls no OnDestroy.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            Host.objects.Remove(obj);
            obj.transform.parent?.children.Remove(obj.transform);
            foreach (Transform child in obj.transform) Destroy(child.gameObject);
        }

        public static void DestroyImmediate(GameObject obj) => Destroy(obj);

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        public static T FindObjectOfType<T>() where T : Object => Host.Components<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, kept, prefab;
        internal override bool Destroyed => destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Wake();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unlike Unity, which calls Awake and OnEnable during AddComponent on an active object,
        /// this stub calls nothing until Wake runs.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Host.Active.FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active.Where(o => o.tag == tag).ToArray();

        /// <summary>Awake once, then OnEnable, for this object and its children when they are active in the scene.</summary>
        internal void Wake()
        {
            if (!activeInHierarchy || Root.prefab || destroyed) return;
            foreach (Component c in components.ToArray())
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    c.Call("Awake");
                    if (c is AudioSource { playOnAwake: true } source) source.Play();
                }
                if (destroyed) return;
                c.Call("OnEnable");
            }
            foreach (Transform child in transform) child.gameObject.Wake();
        }

        /// <summary>Sends a message to every script on this object; a method with no parameter is called without one.</summary>
        internal void Send(string message, object argument = null)
        {
            foreach (Component c in components.ToArray()) c.Call(message, argument);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (Component c in components) copy.components.Add(c.CopyTo(copy));
            if (parent != null) copy.transform.SetParent(parent);
            foreach (Transform child in transform) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool Destroyed => gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }

        /// <summary>Calls a message by name; an error in it is printed, as the engine's console would, and the frame goes on.</summary>
        internal void Call(string message, object argument = null)
        {
            var key = (GetType(), message);
            if (!Methods.TryGetValue(key, out MethodInfo method))
                Methods[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"[error] {e.InnerException.GetType().Name}: {e.InnerException.Message} in {GetType().Name}.{message}");
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.Schedule(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Schedule(this, methodName, time, repeatRate);
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 place;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        public int childCount => children.Count;

        /// <summary>World position; the children move with it.</summary>
        public Vector3 position
        {
            get => place;
            set
            {
                foreach (Transform child in children) child.position += value - place;
                place = value;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localEulerAngles += new Vector3(xAngle, yAngle, zAngle);

        /// <summary>
        /// Unlike Unity, the old parent here keeps the transform in its children.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public enum RigidbodyType2D { Dynamic, Kinematic }
    public enum ForceMode2D { Force, Impulse }

    /// <summary>Keeps a velocity; nothing moves the body by itself. Mass 1, physics step 0.02 s.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag, angularDrag;
        public RigidbodyType2D bodyType;

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (!isKinematic) velocity += mode == ForceMode2D.Force ? force * 0.02f : force;
        }
    }

    public class Collider2D : Behaviour
    {
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public Transform transform => collider.transform;
    }

    public class SpriteRenderer : Behaviour
    {
        public Vector4 color = new Vector4(1, 1, 1, 1);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.TryGetValue(name, out bool value) && value;
    }

    /// <summary>Plays nothing: prints what a player would hear.</summary>
    public class AudioSource : Behaviour
    {
        public bool playOnAwake;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"[sound] {gameObject.name} plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine($"[sound] {gameObject.name} stops");
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        /// <summary>
        /// This stub returns the point unchanged, unlike Unity, which converts screen pixels to
        /// world space through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
