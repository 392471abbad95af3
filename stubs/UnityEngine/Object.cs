// Stands in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour as
// plain objects that Engine's frame loop runs.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj, float t = 0f)
        {
            // With no delay the object is removed at once, unlike Unity, which destroys it after
            // the current Update loop. Here GameObject.Find misses it immediately, and the stub
            // takes only a GameObject.
            if (t > 0f)
                Engine.Schedule(null, t, 0f, () => Destroy(obj));
            else
                obj.Remove();
        }

        public static GameObject Instantiate(GameObject original)
        {
            return original.Clone(null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    found.AddRange(go.GetComponents<T>());
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly string scene = SceneManagement.SceneManager.current;
        internal bool destroyed;

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            if (c is Transform t)
            {
                components.Remove(transform);
                components.Insert(0, transform = t);
            }
            else
                components.Add(c);
            // Sent even when the object or a parent is inactive, unlike Unity, which delays Awake
            // until the object first becomes active.
            Engine.Send(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        /// <summary>
        /// Inactive children are searched too, unlike Unity's GetComponentInChildren, which by
        /// default skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                Engine.Send(b, methodName, value);
        }

        internal void Remove()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            while (transform.childCount > 0)
                transform.GetChild(0).gameObject.Remove();
            transform.parent = null;
        }

        // Copies the object with its children and the public and [SerializeField] fields of its
        // components, as Unity's Instantiate does.
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : ""));
            copy.activeSelf = activeSelf;
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components)
            {
                if (c is Transform)
                    continue;
                Component n = (Component)System.Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                // Values are copied as they stand, so a field referring to the original or one of
                // its children still points there, unlike Unity, which redirects such references
                // to the matching copies.
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(n, f.GetValue(c));
                copy.components.Add(n);
                Engine.Send(n, "Awake");
            }
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(gameObject, time, 0f, () => Engine.Send(this, methodName));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(gameObject, time, repeatRate, () => Engine.Send(this, methodName));
        }

        public void StartCoroutine(string methodName)
        {
            Engine.Step(gameObject, (IEnumerator)Engine.Send(this, methodName));
        }
    }
}
