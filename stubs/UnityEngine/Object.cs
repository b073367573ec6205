// Stand-in for the Unity engine (UnityEngine): the base objects of a scene. GameObjects with
// their components, names, tags and active flags, Unity's null rules for destroyed objects,
// component lookups, Instantiate (a clone of a whole hierarchy with its components' serialized
// field values) and Destroy at the end of the frame. No renderer, sound or physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps scene objects for the test host. Each GameObject registers itself in Host.objects and
    /// owns a component list whose first entry is its Transform, and a destroyed object, or a
    /// component of a destroyed GameObject, compares equal to null. Destroy only queues the object
    /// with the host. Instantiate first clones the whole transform tree through CloneTree, which
    /// records every source GameObject, Transform and component against its copy in one map, and
    /// only then copies component fields, so references into the cloned tree resolve to the new
    /// copies.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsGone { get { return destroyed; } }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Host.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.Root().gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Instantiate(original);
            GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return clone;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (var pair in map)
                if (pair.Key is Component)
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) copy.transform.SetParentLocal(parent);
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AttachNew(c.GetType());
            foreach (Transform child in source.transform.children.ToList())
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour) ((Behaviour)to).enabledFlag = ((Behaviour)from).enabledFlag;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    // Private fields of game scripts are skipped even when they carry
                    // SerializeField, which Unity would copy; fields declared in engine types are
                    // copied whether public or not.
                    if (f.IsNotSerialized || (!engine && !f.IsPublic)) continue;
                    object v = CopyValue(f.GetValue(from), f.FieldType, map);
                    if (v != NotCopied) f.SetValue(to, v);
                }
        }

        private static readonly object NotCopied = new object();

        private static object CopyValue(object v, Type type, Dictionary<Object, Object> map)
        {
            if (v == null || type.IsValueType || v is string) return v;
            if (v is Object)
            {
                Object mapped;
                if (map.TryGetValue((Object)v, out mapped)) return mapped;
                // A Material that a field names is copied here, whereas Unity's Instantiate keeps
                // the reference to the same material outside the cloned hierarchy.
                if (v is Material) return new Material((Material)v);
                return v;
            }
            if (v is Array)
            {
                var a = (Array)v;
                Type et = type.GetElementType();
                var copy = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), et, map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v) list.Add(CopyValue(e, et, map));
                return list;
            }
            // Only Serializable classes in the global namespace with a parameterless constructor
            // are deep-copied, and of them only public fields, while Unity also copies such
            // classes from other namespaces; anything else returns NotCopied, so the clone's field
            // keeps whatever its constructor set.
            if (type.IsSerializable && type.IsClass && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null && type.Namespace == null)
            {
                object copy = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map));
                return copy;
            }
            return NotCopied;
        }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsGone; }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsGone); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelf = true;
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] private Transform myTransform;
        [NonSerialized] private string myTag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool unused)
        {
            this.name = name;
            myTransform = (Transform)AttachNew(typeof(Transform));
            Host.objects.Add(this);
        }

        public Transform transform { get { return myTransform; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>Unity 4's deprecated flag: reads as active in the hierarchy, sets this object alone.</summary>
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActiveSelf(value); }
        }

        /// <summary>Host side: active with all its parents.</summary>
        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public string tag { get { return myTag; } set { myTag = value; } }

        public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }

        public Component GetComponentInChildren(Type type)
        {
            if (activeInHierarchy)
            {
                Component c = GetComponent(type);
                if (c != null) return c;
            }
            foreach (Transform child in transform.children)
            {
                Component c = child.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            var found = new List<Component>();
            CollectInChildren(type, found);
            return found.ToArray();
        }

        internal void CollectInChildren(Type type, List<Component> found)
        {
            if (!activeInHierarchy) return;
            found.AddRange(components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
            foreach (Transform child in transform.children) child.gameObject.CollectInChildren(type, found);
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.requiredComponent) == null) AddComponent(r.requiredComponent);
            return AttachNew(componentType);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AttachNew(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType);
            c.owner = this;
            components.Add(c);
            return c;
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(state);
            SetActiveSelf(state);
        }

        internal void SetActiveSelf(bool value)
        {
            if (activeSelf == value) return;
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy) Host.ActiveChanged(this, activeInHierarchy);
        }

        /// <summary>Host side: calls the method on every script of this object, as Unity's SendMessage.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // The result of Host.Call is ignored here, so a method that no script has goes
            // unreported, whereas Unity's SendMessage reports an error by default.
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour) Host.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && name.StartsWith("/") && t.parent != null) match = false;
                if (match) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, where Unity throws; the tag
            // setter likewise takes any string.
            return Host.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        internal override bool IsGone { get { return destroyed || owner == null || owner.destroyed; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        public Transform transform { get { return owner.transform; } }
        public GameObject gameObject { get { return owner; } }
        public Renderer renderer { get { return owner.renderer; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public Component GetComponentInChildren(Type t) { return owner.GetComponentInChildren(t); }
        public T GetComponentInChildren<T>() where T : Component { return (T)owner.GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type t) { return owner.GetComponentsInChildren(t); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components.ToList())
                    if (c is MonoBehaviour && Host.Call(c, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour && gameObject.activeInHierarchy) Host.EnabledChanged((MonoBehaviour)this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, enableSent;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName, 0);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public static void print(object message) { Debug.Log(message); }
    }
}
