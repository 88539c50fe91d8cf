// Stand-in for UnityEngine.GameObject: name, active flag, its components and its place in the hierarchy (through its Transform).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // Stands for a scene object or prefab the scene loader made: GetComponent of a missing component adds it.
        internal bool blank;
        // DontDestroyOnLoad was called on this root object.
        internal bool persistent;
        private readonly Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform so UI code that asks for one finds it.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            components.Add(m_Transform);
            Engine.Register(this);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf)
                    return false;
                Transform p = m_Transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Engine.HierarchyActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Engine.AddComponent(this, componentType, true);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            }
            return Engine.AddToBlank(this, type);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = FindInChildren(typeof(T), includeInactive, true);
            if (c == null && blank)
            {
                // A scene object stand-in: use one on an inactive child, else add it here.
                c = FindInChildren(typeof(T), true, true) ?? Engine.AddToBlank(this, typeof(T));
            }
            return (T)(object)c;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive, true);
            return found.ToArray();
        }

        // The object itself always counts (also when inactive); its children only when active unless includeInactive.
        Component FindInChildren(Type type, bool includeInactive, bool self)
        {
            if (!self && !includeInactive && !m_ActiveSelf)
                return null;
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            }
            foreach (Transform child in m_Transform.children)
            {
                Component found = child.gameObject.FindInChildren(type, includeInactive, false);
                if (found != null)
                    return found;
            }
            return null;
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive, bool self)
        {
            if (!self && !includeInactive && !m_ActiveSelf)
                return;
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                    found.Add((T)(object)c);
            }
            foreach (Transform child in m_Transform.children)
                child.gameObject.CollectInChildren(found, includeInactive, false);
        }

        // Finds an active object by name, or by path "parent/child".
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (go.name == name || (name.Contains("/") && go.transform.PathEndsWith(name)))
                    return go;
            }
            return null;
        }
    }
}
