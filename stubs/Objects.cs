// Stand-in for the Unity engine (UnityEngine): game objects, their components and the plain components
// that the game's scripts use. Nothing is drawn or simulated: components hold what the code sets.
// Not Unity's code; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        /// <summary>
        /// True for any reference that is not null; Unity's conversion is also false for a
        /// destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;

        // Like Unity, finds only components of active objects in the loaded scene.
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only sets gameObject and adds the component; unlike Unity, it sends no Awake or
        /// OnEnable, and the engine sends Start on the next frame instead.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    // Keeps a local position and a turn about z; a child moves and turns with its parent.
    public class Transform : Component
    {
        /// <summary>
        /// A plain field: setting it keeps localPosition, so the world position shifts with the new
        /// parent, whereas Unity's parent setter keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        float localDegrees;

        float degrees => localDegrees + (parent == null ? 0 : parent.degrees);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.degrees);
            set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.degrees);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, degrees);
            set => localDegrees += value.degrees - degrees;
        }

        public Vector3 eulerAngles => new Vector3(0, 0, (degrees % 360 + 360) % 360);

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => localDegrees += zAngle;

        public void Rotate(Vector3 eulers, Space relativeTo) => localDegrees += eulers.z;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            position = point + Turn(position - point, angle * axis.z);
            localDegrees += angle * axis.z;
        }

        static Vector3 Turn(Vector3 v, float angle)
        {
            float cos = Mathf.Cos(angle * Mathf.Deg2Rad), sin = Mathf.Sin(angle * Mathf.Deg2Rad);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 600;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        // An orthographic camera that looks down z.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            return transform.position + new Vector3((position.x - pixelWidth / 2f) * unitsPerPixel, (position.y - pixelHeight / 2f) * unitsPerPixel, position.z);
        }
    }
}
