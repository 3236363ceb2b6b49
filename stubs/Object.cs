// Stand-in for the Unity engine: objects, components, the hierarchy, copies and behaviours,
// written from what the game's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if ((object)b == null)
            {
                return (object)a == null || a.destroyed;
            }
            if ((object)a == null)
            {
                return b.destroyed;
            }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        internal virtual Object Copy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.name = name + "(Clone)";
            return copy;
        }
        /// <summary>
        /// Here, Instantiate of a component copies only that component and makes no new object.
        /// Unity copies the component's whole GameObject and returns the matching component on the
        /// copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)original.Copy();
        }
        /// <summary>
        /// Takes the object out of the scene at once; a destroyed behaviour gets no more frames and its
        /// coroutines stop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity defers the actual destruction until after the current Update loop, whereas
            // here the object reads as null immediately.
            obj.destroyed = true;
            // A component passed in here is only flagged and stays in its object's component list,
            // so GetComponent can still return it. Unity removes it from the object.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.Detach();
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
            }
        }
        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (Component component in Engine.Active())
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            Engine.roots.Add(this);
        }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }
        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }
        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake is run here; Unity also calls OnEnable or OnDisable on each behaviour
            // when its activation changes.
            Engine.Wake(this);
        }
        /// <summary>
        /// Copies the whole tree; fields that point into the original are pointed at the copy's parts.
        /// </summary>
        internal override Object Copy()
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(map);
            copy.name = name + "(Clone)";
            foreach (Object part in map.Values)
            {
                for (Type type = part.GetType(); part is Component && type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(part) is Object target && map.TryGetValue(target, out Object mapped))
                        {
                            field.SetValue(part, mapped);
                        }
                    }
                }
            }
            Engine.Wake(copy);
            return copy;
        }
        private GameObject CopyTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components)
            {
                if (component != transform)
                {
                    Component part = (Component)component.Copy();
                    part.name = component.name;
                    if (part is MonoBehaviour behaviour)
                    {
                        behaviour.awoken = behaviour.started = false;
                    }
                    copy.components.Add(part);
                    map[component] = part;
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CopyTree(map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform
        {
            get { return gameObject.transform; }
        }
        internal virtual string Show()
        {
            return null;
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        /// <summary>
        /// World position: the parent's plus the local one (no rotation or scale).
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            Detach();
            parent = newParent;
            if (parent == null)
            {
                Engine.roots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }
        internal void Detach()
        {
            if (parent == null)
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Returns nothing here; Unity's StartCoroutine returns the Coroutine, which StopCoroutine
        /// can take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
        internal void Call(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    /// <summary>
    /// UI under a root with a Canvas is what the renderer draws.
    /// </summary>
    public class Canvas : Component
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
