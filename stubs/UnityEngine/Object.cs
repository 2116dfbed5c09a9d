// Stand-in for the Unity engine: objects, game objects, components and scripts (no editor, no rendering).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null)
            {
                Engine.destroys.Add((obj, Time.time + t));
            }
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject root = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(root, null, copies);
            copy.name = root.name + "(Clone)";
            copy.components.ForEach(component => component.name = copy.name);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, copies);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awaken(new List<Object>(copies.Values));
            return (T)copies[original];
        }

        static GameObject CopyObject(GameObject from, Transform parent, Dictionary<Object, Object> copies)
        {
            var to = new GameObject(from.name);
            to.tag = from.tag;
            to.activeSelf = from.activeSelf;
            to.transform.parent = parent;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            copies[from] = to;
            copies[from.transform] = to.transform;
            foreach (Component component in from.components)
            {
                if (!(component is Transform))
                {
                    copies[component] = to.AddComponent(component.GetType());
                }
            }
            foreach (Transform child in from.transform.children)
            {
                CopyObject(child.gameObject, to.transform, copies);
            }
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            for (System.Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                // Every instance field is copied, private and unserialized ones too, whereas
                // Unity's Instantiate copies only serialized fields. A List field is shared with
                // the original rather than rebuilt with remapped references as Unity does.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(to, CopyValue(field.GetValue(from), copies));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj && copies.TryGetValue(obj, out Object copy))
            {
                return copy;
            }
            if (value is System.Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var newArray = (System.Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    newArray.SetValue(CopyValue(array.GetValue(i), copies), i);
                }
                return newArray;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here: unlike Unity, no OnEnable or OnDisable message reaches
            // the object's scripts.
            activeSelf = value;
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

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(System.Type type)
        {
            var component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            // The name must match exactly. Unity's GameObject.Find also accepts a path of names
            // joined by slashes, which this stub treats as a plain name.
            return Engine.scene.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // Any tag string is accepted here, while Unity throws for a tag that is not defined in
            // the project.
            return Engine.scene.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.Resume(coroutine);
            return coroutine;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float due;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
