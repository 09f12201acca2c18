// Stand-in for UnityEngine.GameObject: components, activation, tags, layers, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool keptOnLoad;
        Transform m_transform;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type tt = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            m_transform = (Transform)AttachComponent(tt);
            Engine.Register(this);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity reports an error when the tag is not
        /// defined in its tag manager.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value; } }
        /// <summary>
        /// Any int is stored here, while Unity only accepts layers 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return !destroyed && selfActive && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return m_tag == t; }
        public UnityEngine.SceneManagement.Scene scene { get { return keptOnLoad ? new UnityEngine.SceneManagement.Scene("DontDestroyOnLoad", -1) : UnityEngine.SceneManagement.SceneManager.GetActiveScene(); } }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            Engine.SyncTree(this);
        }

        internal Component AttachComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.owner = this;
            if (c is Transform tr && m_transform != null)
            {
                tr.TakeOver(m_transform);
                components[components.IndexOf(m_transform)] = tr;
                m_transform = tr;
            }
            else components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            foreach (var rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var f in rc.GetType().GetFields().Where(f => f.FieldType == typeof(Type)))
                    if (f.GetValue(rc) is Type rt && GetComponent(rt) == null) AddComponent(rt);
            var c = AttachComponent(t);
            Engine.Added(c);
            return c;
        }

        internal IEnumerable<Component> Live { get { return components.Where(c => !c.destroyed); } }
        public Component GetComponent(Type t) { return Live.FirstOrDefault(t.IsInstanceOfType); }
        public Component GetComponent(string type) { return Live.FirstOrDefault(c => c.GetType().Name == type); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public bool TryGetComponent<T>(out T c) { c = GetComponent<T>(); return c != null; }
        public T[] GetComponents<T>() { return Live.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list, true);
            return list.ToArray();
        }
        // The object searched from is always searched, active or not; includeInactive decides only for its children.
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list, bool from = false)
        {
            if (!includeInactive && !from && !go.activeInHierarchy) return;
            list.AddRange(go.Live.OfType<T>());
            foreach (Transform c in go.transform) Collect(c.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.Live.OfType<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var b in Live.OfType<MonoBehaviour>().ToList())
                received |= Engine.CallMessage(b, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        /// <summary>
        /// The options argument is ignored, and each object is sent DontRequireReceiver, so no
        /// error is logged when nothing receives the message; Unity logs one under RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var t in GetComponentsInChildren<Transform>()) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        static IEnumerable<GameObject> Active { get { return Engine.objects.Where(g => g.activeInHierarchy).ToList(); } }
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var g in Active.Where(g => g.transform.parent == null && g.name == parts[0]))
                {
                    var t = g.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Active.FirstOrDefault(g => g.name == name);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return Active.FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Active.Where(g => g.tag == tag).ToArray(); }
    }
}
