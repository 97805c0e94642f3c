// Stand-in for Unity's object model (UnityEngine): objects, components, behaviours, transforms and coroutines.
// Unity is not rebuilt: this holds only the members that the game and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        public static void Destroy(Object o)
        {
            // Only a GameObject can be destroyed here: passing a component throws an
            // InvalidCastException, where Unity removes just that component.
            Engine.destroyQueue.Add((GameObject)o);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        // A deep copy whose fields that point into the copied hierarchy point to the copies.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Unlike Unity, which copies only serialized fields, every field is copied shallowly:
            // private state carries over, non-Object references such as a Button's onClick or a
            // List stay shared with the original, and Objects held inside lists are not redirected
            // to the copies.
            var copies = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Copy(source, copies);
            foreach (Component c in copies.Values.OfType<Component>())
            {
                if (c is MonoBehaviour m)
                    m.started = false;
                for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    {
                        if (f.GetValue(c) is Object o && copies.ContainsKey(o))
                            f.SetValue(c, copies[o]);
                        else if (f.GetValue(c) is Object[] array)
                        {
                            var remapped = (Object[])array.Clone();
                            for (int i = 0; i < remapped.Length; i++)
                                if (remapped[i] != null && copies.ContainsKey(remapped[i]))
                                    remapped[i] = copies[remapped[i]];
                            f.SetValue(c, remapped);
                        }
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            Engine.roots.Add(copy);
            return (T)copies[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)source.MemberwiseClone();
            copies[source] = copy;
            copy.components = source.components.Select(c => (Component)(copies[c] = (Component)c.MemberwiseClone())).ToList();
            copy.transform.parent = null;
            copy.transform.children = source.transform.children.Select(child => Copy(child.gameObject, copies).transform).ToList();
            foreach (Transform child in copy.transform.children)
                child.parent = copy.transform;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Unity's new GameObject gets a plain Transform; here every object gets a
            // RectTransform.
            AddComponent<RectTransform>();
            Engine.roots.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only sets the flag; here no OnEnable or OnDisable is called, as Unity would.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(g => g.name == name);
        }

        // This object and its descendants, depth first, leaving out the inactive ones.
        internal IEnumerable<GameObject> Tree()
        {
            if (!active)
                yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Tree())
                    yield return g;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            Engine.Run(this, methodName, (IEnumerator)Engine.Call(this, methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, null, routine);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.Stop(this, methodName);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(methodName, time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Call(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            // Adds local offsets only, ignoring the parent's rotation and scale, which Unity
            // applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            Detach();
            parent = p;
            if (p == null)
                Engine.roots.Add(gameObject);
            else
                p.children.Add(this);
            position = world;
        }

        internal void Detach()
        {
            if (parent == null)
                Engine.roots.Remove(gameObject);
            else
                parent.children.Remove(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
