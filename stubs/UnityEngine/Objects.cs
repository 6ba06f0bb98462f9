// Part of the engine's stand-in (stubs/UnityEngine): the object model.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Anything the scene holds: copied by Instantiate, removed by Destroy at the end of the frame.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference is false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object obj) => obj is not null;

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Copy(parent);
            copy.name = original.name + "(Clone)";
            // The copy is always switched on here, while Unity's Instantiate keeps the original's
            // active state.
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// Only GameObjects can be destroyed here, because the cast throws for any other object,
        /// while Unity's Destroy also removes a single component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroying.Add((GameObject)obj);
    }

    /// <summary>
    /// An object of the scene: a transform, a tag, a layer and its components.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Add(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            transform = (Transform)components[0];
            foreach (Type type in types.Where(t => t != typeof(RectTransform)))
                Add(type);
            Engine.roots.Add(transform);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity would also send OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        private Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = (GameObject)MemberwiseClone();
            copy.components = components.Select(c => c.Clone(copy)).ToList();
            copy.transform = (Transform)copy.components[0];
            copy.transform.parent = parent;
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive children are searched too, unlike Unity's default, which skips inactive
        /// objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public bool CompareTag(string tag) => gameObject.tag == tag;

        internal virtual Component Clone(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;

        internal override Component Clone(GameObject owner)
        {
            var copy = (Behaviour)base.Clone(owner);
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    /// <summary>
    /// A script: the frame calls its messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.Invoke(this, args);
    }

    /// <summary>
    /// Place, scale and rotation under a parent.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                siblings.Remove(this);
                parentTransform = value;
                siblings.Add(this);
            }
        }

        /// <summary>
        /// The list this transform is kept in: its parent's children, or the scene's roots.
        /// </summary>
        internal List<Transform> siblings => parentTransform == null ? Engine.roots : parentTransform.children;

        public Vector3 position
        {
            // Parent rotation is ignored here; Unity rotates the local position by it.
            get => parent == null ? localPosition : parent.position + Scaled(localPosition, parent.localScale, false);
            set => localPosition = parent == null ? value : Scaled(value - parent.position, parent.localScale, true);
        }

        public int childCount => children.Count;

        private static Vector3 Scaled(Vector3 v, Vector3 s, bool divide) =>
            divide ? new Vector3(v.x / s.x, v.y / s.y, v.z / s.z) : new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);

        internal override Component Clone(GameObject owner)
        {
            var copy = (Transform)base.Clone(owner);
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    /// <summary>
    /// The transform of a UI object.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
