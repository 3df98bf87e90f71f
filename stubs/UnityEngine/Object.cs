// A stand-in for the Unity engine: objects, game objects, components and transforms, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideAndDontSave = 61
    }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal bool destroying;
        string objectName;
        public HideFlags hideFlags;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null and tests false, as in Unity.
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Returns the name alone, unlike Unity, which appends the type name in brackets.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0);

        // Takes effect at the end of the frame, or t seconds later.
        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                Host.destroyQueue.Add((obj, Time.time + t));
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
            {
                Host.DestroyNow(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.scene = Host.dontDestroyScene;
        }

        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Clone(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object => Host.Clone(original, parent, instantiateInWorldSpace, null, null);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        // Only a root's scene counts: its children belong to the scene of their root. Prefabs have none.
        [NonSerialized] internal SceneManagement.Scene scene;
        internal bool activeSelfValue = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, Host.TargetScene)
        {
        }

        internal GameObject(string name, SceneManagement.Scene scene)
        {
            this.name = name;
            this.scene = scene;
            transform = new Transform();
            Host.Attach(this, transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;
        internal SceneManagement.Scene Scene => transform.root.gameObject.scene;
        internal bool Live => !destroyed && !destroying && Scene != null && Scene.isLoaded;

        public void SetActive(bool value)
        {
            activeSelfValue = value;
            Host.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Host.Attach(this, component);
            Host.Refresh(this);
            return component;
        }

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Host.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        // The host delivers contacts this way: every script on the object with that method hears it.
        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                {
                    Host.Call(behaviour, methodName, value);
                }
            }
        }

        /// <summary>
        /// Matches the whole name only, unlike Unity, where a name containing slashes is read as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that matches no object gives an empty array even if the tag is not defined, unlike
        /// Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        /// <summary>
        /// Read-only here, unlike Unity, where a component's tag can also be set.
        /// </summary>
        public string tag => owner.tag;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                enabledValue = value;
                if (owner != null)
                {
                    Host.Refresh(owner);
                }
            }
        }

        public bool isActiveAndEnabled => enabledValue && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, on;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;
        [NonSerialized] internal Transform parentValue;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
        public Quaternion localRotation { get => localRotationValue; set => localRotationValue = value; }
        public Vector3 localScale { get => localScaleValue; set => localScaleValue = value; }
        public Vector3 lossyScale => parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue);

        public Vector3 position
        {
            get => parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue);
            set => localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue;
            set => localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;
        public Transform parent { get => parentValue; set => SetParent(value); }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Looks only at direct children by exact name, unlike Unity, which also follows a path
        /// with slashes.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetAsLastSibling()
        {
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
                parentValue.children.Add(this);
            }
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            SceneManagement.Scene oldScene = gameObject.Scene;
            parentValue?.children.Remove(this);
            parentValue = p;
            if (p == null)
            {
                gameObject.scene = oldScene;
            }
            else
            {
                p.children.Add(this);
            }
            // Only position and rotation are restored, and the local scale is left as it was,
            // unlike Unity, which also adjusts the scale so the world scale stays the same.
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
            }
            Host.Refresh(gameObject);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localRotationValue * Vector3.Scale(localScaleValue, point) + localPositionValue;
            return parentValue == null ? local : parentValue.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(localRotationValue) * ((parentValue == null ? point : parentValue.InverseTransformPoint(point)) - localPositionValue);
            return new Vector3(Divide(p.x, localScaleValue.x), Divide(p.y, localScaleValue.y), Divide(p.z, localScaleValue.z));
        }

        static float Divide(float value, float scale) => scale == 0 ? 0 : value / scale;

        // In local space: the move follows the transform's own rotation.
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotationValue = localRotationValue * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }
    }
}
