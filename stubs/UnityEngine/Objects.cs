// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform, RectTransform): objects live in the scene of EngineLoop, which calls
// their messages by name. Only the members the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the original's whole hierarchy into the scene, with references inside it pointing at
        /// the copies, and calls Awake on every copied component before it returns.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, copies);
            foreach (var pair in copies)
            {
                foreach (FieldInfo field in AllFields(pair.Value.GetType()))
                {
                    object value = field.GetValue(pair.Value);
                    if (value is Object o && copies.TryGetValue(o, out Object inside))
                        field.SetValue(pair.Value, inside);
                    else if (value is List<Transform> children)
                        field.SetValue(pair.Value, children.Select(c => (Transform)copies[c]).ToList());
                }
            }
            copy.transform.SetParent(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (GameObject go in copies.Values.OfType<GameObject>())
                EngineLoop.objects.Add(go);
            foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
                EngineLoop.Send(behaviour, "Awake");
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copy.inScene = true;
            copies[original] = copy;
            copy.components = original.components.Select(c => (Component)(copies[c] = (Component)c.MemberwiseClone())).ToList();
            foreach (Transform child in original.transform)
                CopyTree(child.gameObject, copies);
            return copy;
        }

        internal static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
        }

        public static T[] FindObjectsOfType<T>() => EngineLoop.Behaviours().OfType<T>().ToArray();

        /// <summary>Removes a GameObject, with its children, or a component at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            EngineLoop.destroys.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool inScene;

        /// <summary>Joins the running scene, unless Resources.AddPrefab is building an asset.</summary>
        public GameObject(string name)
        {
            this.name = name;
            inScene = !Resources.building;
            components.Add(transform = new Transform { gameObject = this, name = name });
            if (inScene)
                EngineLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            if (component is UI.Image && !(transform is RectTransform))
                components[0] = transform = new RectTransform { gameObject = this, name = name };
            components.Add(component);
            // The serializer fills empty lists, arrays and events of the fields it saves.
            foreach (FieldInfo field in AllFields(typeof(T)))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                {
                    if (field.FieldType.IsArray)
                        field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                    else if (typeof(IList).IsAssignableFrom(field.FieldType) || typeof(Events.UnityEventBase).IsAssignableFrom(field.FieldType))
                        field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            if (inScene && component is MonoBehaviour)
                EngineLoop.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// A name is matched whole here, unlike Unity, which reads a '/' in it as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(o => o.name == name);

        /// <summary>
        /// A tag that no object carries gives null here; Unity does the same for a defined tag but
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineLoop.objects.FirstOrDefault(o => o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the coroutine to its first yield now, then a step each frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing here, unlike Unity, whose StartCoroutine returns a Coroutine handle.
            EngineLoop.Resume(new EngineLoop.Coroutine { owner = this, routine = routine });
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>World position; a child keeps its offset to its parent when the parent moves.</summary>
    public class Transform : Component, IEnumerable
    {
        private Transform parent;
        private Vector3 localPosition;
        private List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Only the parent's position is added here, unlike Unity, where the parent's rotation
            // and scale also turn and stretch the child's offset.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            // x and y are always 0 here, unlike Unity, which gives the rotation about all three
            // axes.
            get => new Vector3(0, 0, rotation.angle);
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        /// <summary>
        /// Only direct children and whole names here, unlike Unity, which follows a '/' path.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = world;
        }

        public IEnumerator GetEnumerator() => children.Where(c => !c.gameObject.destroyed).ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped here, unlike Unity, whose HeaderAttribute keeps it in a header
        /// field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }
}
