// Stand-in for UnityEngine.GameObject: components, active state, hierarchy search and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;
        internal Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            m_InScene = !PlayerLoop.Building;
            if (m_InScene) PlayerLoop.Roots.Add(this);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            if (m_InScene) PlayerLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
                return type.IsInstanceOfType(m_Transform) ? m_Transform : m_Transform.ReplaceWith((Transform)Activator.CreateInstance(type, true));
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (m_InScene) PlayerLoop.RefreshComponent(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component[] GetComponents(Type type)
        {
            List<Component> l = new List<Component>();
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) l.Add(c);
            return l.ToArray();
        }
        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

        // Depth first from this object; inactive objects only when asked.
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> l = new List<Component>();
            Collect(type, includeInactive, l);
            return l.ToArray();
        }
        void Collect(Type type, bool includeInactive, List<Component> l)
        {
            if (!includeInactive && !activeInHierarchy) return;
            l.AddRange(GetComponents(type));
            foreach (Transform child in m_Transform.m_Children.ToArray())
                child.m_GameObject.Collect(type, includeInactive, l);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component[] all = GetComponentsInChildren(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        // Calls the named method (any visibility) on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value)
        {
            if (!Messages.Send(this, methodName, value))
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // "name" anywhere, or "a/b/c" as a chain of parents; active objects only.
        public static GameObject Find(string name)
        {
            // A leading slash leaves an empty first part, so for "/Hand" a root Hand has no parent
            // to match it and is passed over; in Unity "/Hand" finds a Hand that has no parent.
            string[] parts = name.Split('/');
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                int i = parts.Length - 2;
                while (i >= 0 && (t = t.m_Parent) != null && t.name == parts[i]) i--;
                if (i < 0) return go;
            }
            return null;
        }
    }
}
