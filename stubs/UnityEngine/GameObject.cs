// Part of the plain stand-in for the Unity engine: GameObject, a named, tagged holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mActiveSelf = true;
        internal bool mIsPrefab;
        internal bool mDontDestroyOnLoad;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>withTransform false: for Instantiate, which adds the copied Transform itself.</summary>
        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            Engine.Register(this);
            if (withTransform) AddComponent(typeof(Transform));
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; t != null; t = t.mParent)
                    if (!t.gameObject.mActiveSelf) return false;
                return true;
            }
        }

        /// <summary>Old API: reads activeInHierarchy, writes SetActive.</summary>
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        /// <summary>Deactivating stops the coroutines of this object and its children.</summary>
        public void SetActive(bool value)
        {
            mActiveSelf = value;
            if (!value) Coroutine.StopAllIn(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
                if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        /// <summary>By class name (the class or one of its base classes).</summary>
        public Component GetComponent(string type)
        {
            foreach (Component c in mComponents)
            {
                if (c.mDestroyed) continue;
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type) return c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>A MonoBehaviour gets its Awake at once (deferred during a scene build, never on a prefab).</summary>
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Engine.ComponentsCreated(new List<Component> { c });
            return c;
        }

        internal void Attach(Component c)
        {
            c.mGameObject = this;
            mComponents.Add(c);
            if (c is Transform && mTransform == null) mTransform = (Transform)c;
        }

        /// <summary>Calls the message on every MonoBehaviour of this object that has it, enabled or not.</summary>
        internal void Send(string message, object value)
        {
            foreach (Component c in mComponents.ToArray())
                if (c is MonoBehaviour && !c.mDestroyed) ((MonoBehaviour)c).Message(message, value);
        }

        /// <summary>The first active scene object with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.name == name) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.tag == tag) list.Add(go);
            return list.ToArray();
        }
    }
}
