// Stand-in for the Unity engine's objects (not a rebuild): names, tags, components, SetActive and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity's Instantiate, this copies no child objects and runs no Awake or OnEnable
        /// on the clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.tag = original.tag;
            clone.active = original.active;
            clone.transform.position = original.transform.position;
            clone.transform.parent = parent;
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    Component copy = (Component)((Object)c).MemberwiseClone();
                    copy.gameObject = clone;
                    clone.components.Add(copy);
                }
            }
            return clone;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class GameObject : Object
    {
        static List<GameObject> all = new List<GameObject>();
        public string tag = "Untagged";
        internal bool active = true;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        // The latest object of that name, if it is active; a scene loaded again hides the last one.
        public static GameObject Find(string name)
        {
            GameObject found = all.FindLast(o => o.name == name);
            return found != null && found.active ? found : null;
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        // Turning an object on calls OnEnable on its behaviours, as Unity does.
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Screen.show(name + (value ? " shown" : " hidden"));
            if (value)
            {
                SendMessage("OnEnable", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        // Calls the method, public or private, on each component; an inactive object receives nothing.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = active ? c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) : null;
                if (m != null)
                {
                    received = true;
                    if (value == null && m.GetParameters().Length > 0)
                    {
                        throw new ArgumentException(methodName + " needs a value");
                    }
                    try
                    {
                        m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Console.WriteLine("error: SendMessage " + methodName + " has no receiver on " + name);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        Vector3 scale = new Vector3(1, 1, 1);
        /// <summary>
        /// parent is a plain field in this stub; unlike Unity's Transform.parent, setting it
        /// changes no hierarchy or position.
        /// </summary>
        public Transform parent;

        // A new scale prints its x.
        public Vector3 localScale
        {
            get { return scale; }
            set { Screen.change(ref scale, value, this, v => Screen.number(v.x)); }
        }
    }
}
