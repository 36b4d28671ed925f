// Stand-in for the Unity engine: objects, components and the hierarchy, done plainly.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the object with its components' field values and its children, at the root.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied in this stub; passing a component makes the cast
            // null and throws, whereas Unity copies the component's whole object and returns the
            // copied component.
            return (original as GameObject).Copy(null) as T;
        }
    }

    public class GameObject : Object
    {
        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        internal static readonly List<GameObject> loaded = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            loaded.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;

        public void SetActive(bool value)
        {
            // This only sets the flag; Unity also calls OnEnable or OnDisable on the object's
            // scripts when this changes whether they are active.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>Calls the method of that name, public or not, on every component that has it.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToArray())
            {
                component.Call(methodName);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any tag string is accepted here, and one with no active match gives null; Unity
            // throws for a tag not defined in its tag manager.
            return loaded.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.SetParent(parent);
            foreach (var component in components)
            {
                var copied = copy.AddComponent(component.GetType());
                for (var type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(copied, field.GetValue(component));
                    }
                }
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>Holds a world position; children keep their own, as nothing here moves a parent.</summary>
    public class Transform : Component
    {
        internal Transform parent;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position { get; set; }
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }
}
