// Stand-in for the engine's scene objects (Object, GameObject, Component, Transform, MonoBehaviour); not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string ownName = "";

        public string name
        {
            get => this is Component c ? c.gameObject.name : ownName;
            set
            {
                if (this is Component c) c.gameObject.name = value;
                else ownName = value;
            }
        }

        // False when null or destroyed, as `if (obj)` reads it.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : false;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Returns only the name, unlike Unity, where ToString on an object gives its name followed
        /// by its type in parentheses.
        /// </summary>
        public override string ToString() => name;

        // A deep copy of the object and its children, put into the scene: Awake runs at once.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.transform.localScale = source.transform.localScale;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponentOf(c.GetType(), false);
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject childCopy = Clone(child.gameObject, map);
                childCopy.transform.SetParentLocal(copy.transform, child);
            }
            return copy;
        }

        // Copies what the inspector would keep: public fields of scripts, every field of engine parts.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                var flags = BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public;
                // Only public fields of scripts are copied, so a private field marked
                // SerializeField starts at its default in the clone, unlike Unity, which copies
                // such fields too.
                if (!(from is MonoBehaviour)) flags |= BindingFlags.NonPublic;
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        // Takes effect at the end of the frame; OnDestroy runs then.
        public static void Destroy(Object obj)
        {
            // A component passed in takes its whole GameObject with it here, unlike Unity, where
            // destroying a component removes just that component and leaves the object.
            if (obj) Host.pendingDestroy.Add(obj is Component c ? c.gameObject : (GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : (GameObject)obj;
            go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab, keptOnLoad;
        bool selfActive = true;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject => this;

        // A new object joins the scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        internal bool activeSelf
        {
            get => selfActive;
            set => selfActive = value;
        }

        internal bool activeInHierarchy => selfActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal bool inScene => !destroyed && !transform.root.gameObject.isPrefab;

        public bool active
        {
            get => activeInHierarchy;
            set => SetActive(value);
        }

        // Turning an object off stops its coroutines and those below it; turning it on wakes it.
        public void SetActive(bool value)
        {
            selfActive = value;
            if (!value) Host.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
            else if (inScene && Host.inFrame) Host.AwakeTree(this);
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        internal IEnumerable<T> GetComponentsInChildren<T>() where T : Component =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>()));

        // Host side: adds a part as the scene holds it; its Awake runs with the next frame.
        public T AddComponent<T>() where T : Component => (T)AddComponentOf(typeof(T), true);

        /// <summary>
        /// Neither path runs Awake here, unlike Unity's AddComponent, which runs the new script's
        /// Awake before it returns when the object is active.
        /// </summary>
        internal Component AddComponentOf(Type type, bool required)
        {
            if (required)
                foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                    if (GetComponent(r.type) is null) AddComponentOf(r.type, true);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// The name is compared whole, so a path such as a parent name, a slash and a child name
        /// finds nothing, unlike Unity, which can search by such a path.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.inScene && g.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        /// <summary>
        /// A tag that was never defined gives null here, unlike Unity, which throws for a tag that
        /// is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.Live().FirstOrDefault(g => g.tag == tag);

        /// <summary>
        /// A tag that was never defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs the body at once up to its first yield, then on with the frames.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + name + " is inactive");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(c);
            Host.Resume(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public static void print(object message) => Debug.Log(message);
    }

    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        internal Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        internal Transform root => parentTransform is null ? this : parentTransform.root;

        public Vector3 position
        {
            get => parentTransform is null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }

        // Raw quaternions are normalised when set.
        public Quaternion rotation
        {
            get => parentTransform is null ? localRot : Quaternion.Mul(parentTransform.rotation, localRot);
            set
            {
                Quaternion q = value.Normalized();
                localRot = parentTransform is null ? q : Quaternion.Mul(parentTransform.rotation.Inverse(), q).Normalized();
            }
        }

        public Vector3 forward
        {
            get => Quaternion.Rotate(rotation, Vector3.forward);
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 up => Quaternion.Rotate(rotation, Vector3.up);

        // Setting a parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal void SetParentLocal(Transform newParent, Transform likeThis)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
            localPos = likeThis.localPos;
            localRot = likeThis.localRot;
            localScale = likeThis.localScale;
        }

        internal Vector3 TransformPoint(Vector3 local) => position + Quaternion.Rotate(rotation, Vector3.Scale(lossyScale, local));

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 p = Quaternion.Rotate(rotation.Inverse(), world - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }

        public void Rotate(Vector3 eulers) => localRot = Quaternion.Mul(localRot, Quaternion.Euler(eulers)).Normalized();

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) Rotate(eulers);
            else rotation = Quaternion.Mul(Quaternion.Euler(eulers), rotation);
        }

        // The direct children.
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}
