// Stand-in for the Unity engine, not Unity: scene objects, components, messages, coroutines and
// invokes, only as far as the game scripts call them. A Unity 4 shortcut (renderer, audio, collider,
// ...) on an object that has no such component adds a blank one, since the scenes and art are not
// written here.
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

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>Clones a GameObject with its children and components, fields copied.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The original is cast to GameObject, so passing a Component throws
            // InvalidCastException here, whereas Unity clones that component's whole object and
            // returns the copied component.
            GameObject clone = ((GameObject)original).Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        private bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool active
        {
            get => activeSelf;
            set => SetActive(value, false);
        }

        public void SetActiveRecursively(bool state) => SetActive(state, true);

        private void SetActive(bool state, bool recursive)
        {
            List<GameObject> tree = Subtree().ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            foreach (GameObject g in recursive ? tree : tree.Take(1))
                g.activeSelf = state;
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (before[i] && !now)
                    Engine.Deactivated(tree[i]);
                // Becoming active here only runs Awake, once per behaviour; Unity also calls
                // OnEnable on every activation.
                if (!before[i] && now)
                    foreach (MonoBehaviour m in tree[i].components.OfType<MonoBehaviour>().ToList())
                        m.Awaken();
            }
        }

        internal IEnumerable<GameObject> Subtree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Subtree()));

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (c is MonoBehaviour m && activeInHierarchy)
                m.Awaken();
            return c;
        }

        private void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour m)
                Engine.behaviours.Add(m);
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        internal T Shortcut<T>() where T : Component => GetComponent<T>() ?? AddComponent<T>();
        public Renderer renderer => Shortcut<Renderer>();
        public AudioSource audio => Shortcut<AudioSource>();
        public Collider collider => Shortcut<Collider>();
        public Rigidbody rigidbody => Shortcut<Rigidbody>();
        public ParticleEmitter particleEmitter => Shortcut<ParticleEmitter>();
        public Animation animation => Shortcut<Animation>();

        public void SendMessage(string methodName) => Message(methodName, null, SendMessageOptions.RequireReceiver, false);
        public void SendMessage(string methodName, object value) => Message(methodName, value, SendMessageOptions.RequireReceiver, false);
        public void SendMessage(string methodName, SendMessageOptions options) => Message(methodName, null, options, false);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Message(methodName, value, options, false);
        public void BroadcastMessage(string methodName) => Message(methodName, null, SendMessageOptions.RequireReceiver, true);
        public void BroadcastMessage(string methodName, object value) => Message(methodName, value, SendMessageOptions.RequireReceiver, true);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => Message(methodName, null, options, true);

        /// <summary>Calls the method on every MonoBehaviour of this object (and, broadcast, of its
        /// active descendants), when active.</summary>
        private void Message(string methodName, object value, SendMessageOptions options, bool broadcast)
        {
            bool received = false;
            foreach (GameObject g in broadcast ? Subtree().ToList() : new List<GameObject> { this })
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                        received |= m.Call(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also reads a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// An unknown tag gives an empty array here, where Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = false };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                // Every field is copied as is, private and non-serialized ones included, so
                // references to the original's own children or components still point at the
                // original. Unity copies only serialized fields and redirects such references to
                // the matching parts of the clone.
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, f.GetValue(c));
                if (n is MonoBehaviour m)
                    m.awoken = m.started = false;
                copy.Attach(n);
            }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Clone(copy.transform);
            copy.SetActive(activeSelf, false);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public override string name { get => go.name; set => go.name = value; }
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public AudioSource audio => go.audio;
        public Collider collider => go.collider;
        public Animation animation => go.animation;

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => go.BroadcastMessage(methodName, options);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Awaken()
        {
            if (awoken)
                return;
            awoken = true;
            Call("Awake", null);
        }

        /// <summary>Calls the named method, public or not, with 0 or 1 parameter; one that returns
        /// IEnumerator runs as a coroutine. False where this behaviour has no such method.</summary>
        internal bool Call(string methodName, object value)
        {
            MethodInfo method = Engine.Method(GetType(), methodName);
            if (method == null)
                return false;
            Engine.Guard(() =>
            {
                object result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine)
                    StartCoroutine(routine);
            });
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Invocation { owner = this, method = methodName, next = Time.now + time, rate = repeatRate });

        public void CancelInvoke(string methodName) =>
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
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

        public Vector3 position
        {
            // World position and rotation combine only the parent's position and rotation; Unity
            // also applies the parent's scale, which this Transform lacks.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), yaw = Math.Atan2(d.x, d.z);
            rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }
    }
}
