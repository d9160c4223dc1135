// Stand-in for the Unity engine: GameObject (components, activity, hierarchy queries).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, prefabRoot, keep;

        public Transform transform { get; internal set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                    if (!t.go.active) return false;
                return true;
            }
        }

        // A scene object (not a prefab, not destroyed) that is active in the hierarchy: it gets messages.
        internal bool IsLive
        {
            get
            {
                if (destroyed) return false;
                Transform t = transform;
                for (; ; t = t.parentT)
                {
                    if (!t.go.active) return false;
                    if (t.parentT == null) return !t.go.prefabRoot;
                }
            }
        }

        internal bool InScene { get { return !destroyed && !transform.Root.gameObject.prefabRoot; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this, true);
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return transform is RectTransform ? transform : RectTransform.ReplaceTransform(this);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            // As Unity's serializer does, a null serialized List field gets an empty list.
            for (Type t = type; t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
            c.go = this;
            components.Add(c);
            Engine.Refresh(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        // Like Unity without includeInactive: only objects active in the hierarchy are searched.
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            if (activeInHierarchy) AddInChildren(transform, list);
            return list.ToArray();
        }

        static void AddInChildren<T>(Transform t, List<T> list)
        {
            foreach (Component c in t.go.components)
                if (c is T x) list.Add(x);
            foreach (Transform child in t.children)
                if (child.go.active) AddInChildren(child, list);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t.parentT)
                if (t.go.activeInHierarchy)
                    foreach (Component c in t.go.components)
                        if (c is T x) list.Add(x);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            T[] all = GetComponentsInParent<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.IsLive) return go;
            return null;
        }
    }
}
