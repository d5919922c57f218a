// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform),
// written from what the game's scripts call. Not Unity's code: the engine is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = "";
        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        /// <summary>
        /// Equals compares references only, so a destroyed object does not equal null through it,
        /// unlike Unity, whose Equals treats a destroyed object as equal to null just as == does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the bare name in this stub, unlike Unity, which appends the type in parentheses.
        /// </summary>
        public override string ToString() => name;

        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>An active copy of the original, with its components and children.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.CloneTree(source, null, map);
            foreach (Object o in map.Values)
                if (o is Component c) c.Remap(map);
            copy.name = source.name + "(Clone)";
            // The copy is always made active here, unlike Unity, where a copy of an inactive
            // original stays inactive.
            copy.SetActive(true);
            return (T)map[original];
        }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object o) => EngineLoop.s_ToDestroy.Add(o);
        public static void DestroyImmediate(Object o)
        {
            if (o is GameObject go) go.DestroyTree();
            else if (o is Component c && !c.m_Destroyed) c.DestroyComponent();
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type;
        public RequireComponent(Type type) { m_Type = type; }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineLoop.s_Objects.Add(this);
        }

        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_Destroyed && m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            EngineLoop.Refresh(this);
        }

        public T GetComponent<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent r in typeof(T).GetCustomAttributes<RequireComponent>(true))
                if (!r.m_Type.IsAbstract && GetComponents<Component>().All(c => !r.m_Type.IsInstanceOfType(c)))
                    Attach((Component)Activator.CreateInstance(r.m_Type));
            T component = new T();
            Attach(component);
            EngineLoop.Refresh(this);
            return component;
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        /// <summary>Calls the method on every MonoBehaviour of an active object, as Unity's SendMessage.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                received |= EngineLoop.Call(b, methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) =>
            EngineLoop.s_Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, m_ActiveSelf = parent != null && source.m_ActiveSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.m_LocalPosition = source.transform.m_LocalPosition;
            go.transform.m_LocalRotation = source.transform.m_LocalRotation;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                // MemberwiseClone copies every field, unserialized private ones included, and
                // leaves lists and arrays shared with the original, unlike Unity, which copies
                // only serialized fields and gives the copy its own collections.
                Component copy = (Component)c.Copy();
                copy.ResetState();
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_Children.ToArray())
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        internal void DestroyTree()
        {
            if (m_Destroyed) return;
            foreach (Transform child in transform.m_Children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in m_Components.ToArray()) c.DestroyComponent();
            m_Destroyed = true;
            transform.SetParent(null, true);
            EngineLoop.s_Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_Started, m_OnEnabled;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();

        internal virtual void ResetState() { m_Awoken = m_Started = m_OnEnabled = false; }

        /// <summary>After a copy, fields pointing into the original tree point into the copy.</summary>
        internal void Remap(Dictionary<Object, Object> map)
        {
            // Only fields that hold an Object directly are remapped; Objects inside arrays or
            // lists still point into the original, unlike Unity, which remaps those too.
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(this, mapped);
        }

        internal void DestroyComponent()
        {
            if (m_OnEnabled) { m_OnEnabled = false; EngineLoop.Call(this, "OnDisable"); }
            if (m_Awoken) EngineLoop.Call(this, "OnDestroy");
            EngineLoop.StopRoutines(this, null);
            m_Destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { m_Enabled = value; EngineLoop.Refresh(gameObject); }
        }
        public bool isActiveAndEnabled => m_OnEnabled;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName)
        {
            // A method name that is not found throws here, unlike Unity, which logs an error and
            // starts nothing.
            var routine = (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
            return EngineLoop.StartRoutine(this, routine, methodName);
        }
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine, null);
        public void StopCoroutine(string methodName) => EngineLoop.StopRoutines(this, r => r.m_Name == methodName);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineLoop.s_Invokes.Add(new EngineLoop.Invocation { m_Owner = this, m_Method = methodName, m_Next = Time.time + time, m_Rate = repeatRate });
    }

    public sealed class Coroutine
    {
        internal IEnumerator m_Routine;
        internal string m_Name;
        internal MonoBehaviour m_Owner;
        internal float m_WaitUntil;
        internal int m_Frame;
    }

    public sealed class WaitForSeconds
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = newParent;
            newParent?.m_Children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
            EngineLoop.Refresh(gameObject);
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + m_Parent.rotation * m_LocalPosition;
            set => m_LocalPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>Turns around the object's own axes.</summary>
        public void Rotate(Vector3 eulers) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
    }
}
