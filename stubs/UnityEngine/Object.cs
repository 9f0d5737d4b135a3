// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object reads as null, as in Unity.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, Quaternion.identity);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.now + t));

        /// <summary>
        /// Any object here marks its topmost parent as kept, whereas Unity accepts only root
        /// objects or their components and just logs a warning for the others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject g ? g.tr : ((Component)target).gameObject.tr;
            while (t.parentT) t = t.parentT;
            t.go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        // Scene objects only (never prefabs), active ones unless includeInactive.
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject g in Engine.SceneObjects())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (g is T t) found.Add(t);
                found.AddRange(g.components.OfType<T>());
            }
            return found.ToArray();
        }

        // Copies the hierarchy first, then the fields, pointing references inside it at the copies; Awake runs after.
        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Engine.HoldAwake();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.tr.localPosition = position ?? source.tr.position;
            copy.tr.localRotation = position.HasValue ? rotation : source.tr.rotation;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            Engine.ReleaseAwake();
            return map[original];
        }

        static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.tr] = copy.tr;
            if (parent) copy.tr.SetParent(parent.tr);
            copy.tr.localPosition = source.tr.localPosition;
            copy.tr.localRotation = source.tr.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)).ToList())
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.tr.children.ToList())
                CopyTree(child.go, copy, map);
            return copy;
        }

        // Engine components keep all their state; scripts keep what the inspector serializes.
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            bool engine = source.GetType().Assembly == typeof(Object).Assembly;
            if (source is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(copy, CopyValue(f.GetValue(source), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                // The copy gets a fresh, empty event, so listeners set in the inspector are lost;
                // Unity's Instantiate carries persistent listeners over to the copy.
                case UnityEventBase e:
                    return Activator.CreateInstance(e.GetType());
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(CopyValue(item, map));
                    return copy;
                // Other values, such as instances of plain serializable classes, stay shared with
                // the original here, whereas Unity's Instantiate gives the copy its own deep copy
                // of serialized data.
                default:
                    return value;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform tr;
        internal bool active = true, isAsset, keep;

        public GameObject(string name)
        {
            this.name = name;
            tr = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Unity throws MissingReferenceException here; this stub throws InvalidOperationException
        /// with the same message.
        /// </summary>
        public Transform transform => destroyed ? throw new InvalidOperationException("The object of type 'GameObject' has been destroyed but you are still trying to access it.") : tr;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (!tr.parentT || tr.parentT.go.activeInHierarchy);

        // Not a prefab, and not destroyed.
        internal bool InScene
        {
            get
            {
                Transform t = tr;
                while (t.parentT) t = t.parentT;
                return !destroyed && !t.go.isAsset;
            }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>()) Engine.Awaken(mb);
        }

        Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour mb) Engine.Awaken(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            void Walk(GameObject g)
            {
                if (!includeInactive && !g.activeInHierarchy) return;
                found.AddRange(g.components.OfType<T>());
                foreach (Transform child in g.tr.children.ToList()) Walk(child.go);
            }
            Walk(this);
            return found.ToArray();
        }

        // Calls the method of that name, public or private, on every script of the object.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(mb, methodName, value);
            // Logged as a plain message here; Unity, which requires a receiver by default, reports
            // it as an error.
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only an exact name match here; Unity also accepts a path with slashes such as
        /// "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => parentT ? parentT.position + parentT.rotation * localPosition : localPosition;
            set => localPosition = parentT ? Quaternion.Inverse(parentT.rotation) * (value - parentT.position) : value;
        }

        public Quaternion rotation
        {
            get => parentT ? parentT.rotation * localRotation : localRotation;
            set => localRotation = parentT ? Quaternion.Inverse(parentT.rotation) * value : value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 forward => rotation * Vector3.forward;

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParent(Transform value)
        {
            parentT?.children.Remove(this);
            parentT = value;
            value?.children.Add(this);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

        /// <summary>
        /// Direct children by exact name only; Unity's Find also follows a slash-separated path
        /// down the hierarchy.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
