// Stands in for the Unity engine: objects, GameObjects, components and transforms, with no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Takes effect at once, unlike Unity, which destroys objects at the end of the current
        /// frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) {
                foreach (var child in gameObject.transform.children.ToList()) {
                    Destroy(child.gameObject);
                }
                foreach (var component in gameObject.components) {
                    component.destroyed = true;
                }
                gameObject.transform.SetParent(null);
                GameObject.all.Remove(gameObject);
            }
            else if (obj is Component component) {
                component.gameObject.components.Remove(component);
            }
            if (obj is not null) {
                obj.destroyed = true;
            }
        }

        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            ((RectTransform)copy.transform).rect = ((RectTransform)original.transform).rect;
            foreach (var component in original.components) {
                // A shallow copy: reference fields such as lists are shared with the original,
                // unlike Unity, which copies serialized fields by value.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                for (var type = clone.GetType(); type != typeof(Component); type = type.BaseType) {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        // Events are replaced by empty ones, so every listener is dropped,
                        // including persistent listeners that Unity would copy.
                        if (typeof(UnityEventBase).IsAssignableFrom(field.FieldType)) {
                            field.SetValue(clone, Activator.CreateInstance(field.FieldType));
                        }
                    }
                }
                // Awake is not called on the copy, unlike Unity, which calls it on an instantiated
                // active object.
                copy.components.Add(clone);
            }
            foreach (var child in original.transform.children) {
                Instantiate(child.gameObject).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation is ignored.
            var copy = Instantiate(original);
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        /// <summary>The live objects: the stand-in's scene.</summary>
        public static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            all.Add(this);
        }

        /// <summary>
        /// Only sets the flag; no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Inactive objects are searched too, unlike Unity, which skips them by default.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children) {
                if (found is not null) {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class MonoBehaviour : Component { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /// <summary>Position only: no rotation or scale.</summary>
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Transform parent { get => _parent; set => SetParent(value); }

        public Vector3 position {
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) {
                position = world;
            }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }
}
