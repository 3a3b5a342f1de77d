// Stand-in for the Unity engine: GameObject (components, tag, layer, activation, find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_active = true, inScene, dontDestroy;
        readonly Transform m_transform;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            components.Add(m_transform);
            if (scene && !Resources.loading) Host.AddToScene(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is stored as the tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value; } }
        /// <summary>
        /// Any int is stored in this stub, while Unity accepts only layers 0 to 31 and logs an
        /// error for other values.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// A tag that is not defined simply compares unequal here, unlike Unity, which reports an
        /// error for an undefined tag.
        /// </summary>
        public bool CompareTag(string tag) { return m_tag == tag; }

        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { for (Transform t = m_transform; t != null; t = t.m_parent) if (!t.m_gameObject.m_active) return false; return true; }
        }
        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (inScene && !destroyed) Host.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (System.Reflection.CustomAttributeData a in type.GetCustomAttributesData())
                if (a.AttributeType.Name == "RequireComponent")
                    foreach (System.Reflection.CustomAttributeTypedArgument arg in a.ConstructorArguments)
                    {
                        Type req = arg.Value as Type;
                        if (req != null && GetComponent(req) == null) AddComponent(req);
                    }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            components.Add(c);
            if (inScene && activeInHierarchy) Host.Awaken(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (c is T && !c.destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(m_transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            foreach (Component c in t.m_gameObject.components) if (c is T && !c.destroyed) list.Add((T)(object)c);
            foreach (Transform child in t.children)
                if (includeInactive || child.m_gameObject.m_active) Collect(child, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            if (!activeInHierarchy) return default(T);
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                T c = t.m_gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/", StringComparison.Ordinal);
            foreach (GameObject go in Host.sceneObjects)
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.m_transform.m_parent;
                int i = parts.Length - 2;
                for (; i >= (rooted ? 1 : 0) && t != null && t.m_gameObject.name == parts[i]; i--) t = t.m_parent;
                if (i < (rooted ? 1 : 0) && (!rooted || t == null)) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Host.sceneObjects) if (!go.destroyed && go.m_tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in GetComponentsInChildrenObjects()) received |= go.Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        List<GameObject> GetComponentsInChildrenObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform t in GetComponentsInChildren<Transform>(false)) list.Add(t.m_gameObject);
            return list;
        }

        bool Deliver(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) received |= Host.Call(c, methodName, value);
            return received;
        }
    }
}
