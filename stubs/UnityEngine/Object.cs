// Stand-in for the Unity engine (UnityEngine): the scene's objects, components and hierarchy.
// Only what the game's scripts call. Destroyed objects compare equal to null, and using the
// transform or gameObject of one throws MissingReferenceException, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Unity's ToString also appends the type in parentheses after the name; this gives the
            // name alone.
            return name;
        }

        internal void CheckAlive()
        {
            if (destroyed)
                throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            return (T)Clone(source)[original];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Instantiate(original);
            GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
            go.transform.localPosition = position;
            return clone;
        }

        /// <summary>
        /// Copies the object's hierarchy and components; gives back each original's copy.
        /// Inspector values (public fields) are copied, and those that point into the copied
        /// hierarchy point into the clone.
        /// </summary>
        private static Dictionary<Object, Object> Clone(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root;
            using (Engine.Building())
            {
                root = CloneTree(source, null, map);
                root.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            Engine.Wake(root);
            return map;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelf = source.activeSelf;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                    map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType))
                    continue;
                object value = field.GetValue(from);
                // Only public fields are copied, and arrays or other class instances in them stay
                // shared with the original; Unity also copies private [SerializeField] fields and
                // gives the clone its own copies of arrays and serializable class instances.
                if (value is Object && map.ContainsKey((Object)value))
                    value = map[(Object)value];
                else if (value is IList && field.FieldType.IsGenericType)
                {
                    IList list = (IList)Activator.CreateInstance(field.FieldType);
                    foreach (object item in (IList)value)
                        list.Add(item is Object && map.ContainsKey((Object)item) ? map[(Object)item] : item);
                    value = list;
                }
                field.SetValue(to, value);
            }
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// The object goes at the end of the frame, or once t seconds have passed.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null))
                Engine.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                Component c = go.GetComponent(type);
                if (c != null)
                    return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        private readonly Transform ownTransform;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { CheckAlive(); return ownTransform; }
        }

        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = ownTransform.parentTransform;
                return activeSelf && !destroyed && (parent == null || parent.owner.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            CheckAlive();
            activeSelf = value;
            if (value)
                Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the components that the type requires first; Awake runs at once on an active
        /// object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            CheckAlive();
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.type) == null)
                    AddComponent(require.type);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour)
            {
                Engine.behaviours.Add((MonoBehaviour)c);
                Engine.Wake(this);
            }
            return c;
        }

        /// <summary>
        /// Any tag is accepted and one with no match gives null; Unity throws for a tag that is not
        /// defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { CheckAlive(); return owner; }
        }

        public Transform transform
        {
            get { CheckAlive(); return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine up to its first yield now, and on from there in later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Positions are kept as local values; world position is only read, through the parents.
    /// Setting the parent keeps the local values.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                // Unity's parent setter instead keeps the world position and recomputes
                // localPosition, so an object reparented here can move in the world.
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                Engine.Wake(owner);
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                    return localPosition;
                // The child's offset is scaled by its parent's localScale alone, not by the scales
                // above it, and is not rotated; Unity applies the parent's whole world transform,
                // scale and rotation together.
                Vector3 scale = parentTransform.localScale;
                return parentTransform.position + new Vector3(localPosition.x * scale.x, localPosition.y * scale.y, localPosition.z * scale.z);
            }
        }

        public Quaternion rotation
        {
            // Always the identity, whatever localEulerAngles holds; Unity's rotation follows the
            // Euler angles of the object and its parents.
            get { return Quaternion.identity; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
