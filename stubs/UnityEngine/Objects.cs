// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and the plain components that the game's scripts touch (Renderer, SpriteRenderer,
// AudioSource, ParticleSystem). Nothing is drawn or heard; the objects keep their state and
// EngineLoop runs their scripts.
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

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        /// <summary>
        /// Copies a GameObject, or the GameObject of a component, with its children and components,
        /// and answers the copy of what was given.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            GameObject copy = source.copy(null, copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Value is Component)
                {
                    ((Component)pair.Value).relink(copies);
                }
            }
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Value is MonoBehaviour)
                {
                    // Outside a frame, these copies wake only at the next Step, whereas Unity
                    // calls Awake during Instantiate.
                    EngineLoop.added((MonoBehaviour)pair.Value);
                }
            }
            return copies[original];
        }

        /// <summary>
        /// Destruction happens at once here, whereas Unity's Destroy waits until the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o)
            {
                return;
            }
            if (o is GameObject)
            {
                GameObject g = (GameObject)o;
                g.transform.parent = null;
                g.destroyTree();
            }
            else
            {
                Component c = (Component)o;
                c.gameObject.components.Remove(c);
                c.destroy();
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public int layer;
        bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            // Deactivating calls no OnDisable here, unlike Unity.
            if (!was && activeInHierarchy)
            {
                EngineLoop.activated(this);
            }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            c.fillArrays();
            components.Add(c);
            if (c is MonoBehaviour)
            {
                // Outside a frame, Awake is deferred to the next Step, whereas Unity calls it
                // during AddComponent.
                EngineLoop.added((MonoBehaviour)(Component)c);
            }
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return c as T;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add(c as T);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The first active object in the scene with this name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in EngineLoop.objects)
            {
                if (g.name == name && g.activeInHierarchy)
                {
                    return g;
                }
            }
            return null;
        }

        internal GameObject copy(Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject g = new GameObject(name);
            g.layer = layer;
            g.active = active;
            copies[this] = g;
            copies[transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (c != transform)
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType());
                    cc.gameObject = g;
                    g.components.Add(cc);
                    copies[c] = cc;
                }
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.copy(g.transform, copies);
            }
            foreach (Component c in components)
            {
                if (c != transform)
                {
                    ((Component)copies[c]).copyFields(c);
                }
            }
            return g;
        }

        internal void destroyTree()
        {
            destroyed = true;
            EngineLoop.objects.Remove(this);
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.destroyTree();
            }
            foreach (Component c in components.ToArray())
            {
                c.destroy();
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

        public Renderer renderer
        {
            get { return gameObject.GetComponent<Renderer>(); }
        }

        public AudioSource audio
        {
            get { return gameObject.GetComponent<AudioSource>(); }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : class
        {
            return gameObject.GetComponents<T>();
        }

        /// <summary>
        /// Looks on this object first, then up through its parents.
        /// </summary>
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal virtual void destroy()
        {
            destroyed = true;
        }

        /// <summary>
        /// The fields that a scene saves: public ones and those marked SerializeField, not
        /// NonSerialized ones.
        /// </summary>
        List<FieldInfo> savedFields()
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                    {
                        fields.Add(f);
                    }
                }
            }
            return fields;
        }

        /// <summary>
        /// Unity's serializer leaves no saved array empty-handed: a missing one becomes empty.
        /// </summary>
        internal void fillArrays()
        {
            foreach (FieldInfo f in savedFields())
            {
                if (f.FieldType.IsArray && f.GetValue(this) == null)
                {
                    f.SetValue(this, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
            }
        }

        internal void copyFields(Component from)
        {
            foreach (FieldInfo f in savedFields())
            {
                object value = f.GetValue(from);
                if (value is Array)
                {
                    value = ((Array)value).Clone();
                }
                f.SetValue(this, value);
            }
        }

        /// <summary>
        /// Points fields that lead into the copied hierarchy at the copies, as Unity's Instantiate does.
        /// </summary>
        internal void relink(Dictionary<Object, Object> copies)
        {
            foreach (FieldInfo f in savedFields())
            {
                object value = f.GetValue(this);
                if (value is Object && copies.ContainsKey((Object)value))
                {
                    f.SetValue(this, copies[(Object)value]);
                }
                else if (value is Array)
                {
                    Array array = (Array)value;
                    for (int i = 0; i < array.Length; i++)
                    {
                        object item = array.GetValue(i);
                        if (item is Object && copies.ContainsKey((Object)item))
                        {
                            array.SetValue(copies[(Object)item], i);
                        }
                    }
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        /// <summary>
        /// Setting the parent keeps localPosition.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            // The local position is kept, whereas Unity's parent setter keeps the world position.
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        /// <summary>
        /// The parent's position plus localPosition; rotation and scale are not applied.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                // Turning a behaviour off calls no OnDisable here, unlike Unity.
                if (value && !was && this is MonoBehaviour)
                {
                    EngineLoop.enabled((MonoBehaviour)this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.owner = this;
            c.routine = routine;
            EngineLoop.runCoroutine(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            EngineLoop.stopCoroutines(this);
        }

        internal override void destroy()
        {
            if (destroyed)
            {
                return;
            }
            destroyed = true;
            StopAllCoroutines();
            if (awoken)
            {
                EngineLoop.call(this, "OnDestroy");
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
    }

    public class WaitForEndOfFrame
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        /// <summary>
        /// No sound is made here; the source only says that it played.
        /// </summary>
        public void Play()
        {
            // isPlaying stays true from then on, whereas in Unity it turns false when the clip
            // ends.
            isPlaying = true;
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Nothing is drawn here.
        /// </summary>
        public void Play()
        {
        }
    }
}
