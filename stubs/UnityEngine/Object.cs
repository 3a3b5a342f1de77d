// Stand-in for the Unity engine: Object (identity, null semantics, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string m_name = "";
        internal bool destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null && c.m_gameObject != null ? c.m_gameObject.name : m_name; }
            set { Component c = this as Component; if (c != null && c.m_gameObject != null) c.m_gameObject.name = value; else m_name = value; }
        }

        public int GetInstanceID() { return id; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null) return !Alive(b);
            if ((object)b == null) return !Alive(a);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (Alive(obj)) Host.QueueDestroy(obj, t); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (Alive(obj)) Host.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            // In this stub a GameObject below the root marks its whole root hierarchy to be kept;
            // Unity accepts only root GameObjects, or components on them, and otherwise logs a
            // warning and does nothing.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object Instantiate(Object original) { return Clone(original, false, default(Vector3), default(Quaternion)); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, default(Vector3), default(Quaternion)); }

        static Object Clone(Object original, bool pose, Vector3 position, Quaternion rotation)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject go = comp != null ? comp.gameObject : original as GameObject;
            if (go == null)
            {
                // Objects outside a GameObject are copied shallowly here, so a reference field
                // such as a list stays shared with the original, whereas Unity's Instantiate
                // copies serialized fields into the clone.
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++nextId;
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = Cloner.CloneTree(go);
            GameObject clone = (GameObject)map[go];
            clone.name = go.name + "(Clone)";
            if (pose) { clone.transform.localPosition = position; clone.transform.localRotation = rotation; }
            Host.AddToScene(clone);
            return comp != null ? map[comp] : clone;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Host.sceneObjects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    // Copies a GameObject tree for Instantiate: every field copied, references inside the tree remapped.
    static class Cloner
    {
        internal static Dictionary<Object, Object> CloneTree(GameObject root)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            Build(root, null, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
            return map;
        }

        static GameObject Build(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, false);
            go.tag = src.tag; go.layer = src.layer; go.m_active = src.m_active;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (parent != null) { t.m_parent = parent; parent.children.Add(t); }
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = go;
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)n).m_enabled = b.m_enabled;
                go.components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.children) Build(child.gameObject, t, map, pairs);
            return go;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (Type ty = type; ty != null && ty != typeof(object) && !IsCore(ty); ty = ty.BaseType)
            {
                // Every instance field is copied in this stub, private ones without SerializeField
                // and NonSerialized ones included; Unity copies only serialized fields and leaves
                // the others at the values the new object starts with.
                foreach (System.Reflection.FieldInfo f in ty.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(src);
                    bool keep;
                    object nv = CopyValue(v, f.FieldType, map, out keep);
                    if (keep) f.SetValue(dst, nv);
                }
            }
        }

        // The core classes hold bookkeeping; engine classes below them (AudioSource, ...) are copied like scripts.
        static bool IsCore(Type ty)
        {
            return ty == typeof(Object) || ty == typeof(Component) || ty == typeof(Behaviour) || ty == typeof(MonoBehaviour) || ty == typeof(Transform);
        }

        static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, out bool keep)
        {
            keep = true;
            if (v == null || v is string || v.GetType().IsValueType) return v;
            Object o = v as Object;
            if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (v is Delegate) { keep = false; return null; }
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { bool k; n.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, out k), i); }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                System.Collections.IList a = (System.Collections.IList)v, n = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (object e in a) { bool k; n.Add(CopyValue(e, t.GetGenericArguments()[0], map, out k)); }
                return n;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System", StringComparison.Ordinal))
            {
                object n = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, t, map);
                return n;
            }
            keep = false;
            return null;
        }
    }
}
