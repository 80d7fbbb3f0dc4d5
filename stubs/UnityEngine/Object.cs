// Part of the plain stand-in for the Unity engine: Object, the base of every engine object (null when destroyed,
// Destroy at the end of the frame, Instantiate, Find*OfType, DontDestroyOnLoad).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int sNextId;

        private string mName = "";
        internal bool mDestroyed;
        internal int mId = ++sNextId;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.mDestroyed;
        }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.mId = ++sNextId;
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Takes effect at the end of the first frame at least t scaled seconds from now.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj, Time.sTime + t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).gameObject;
            if (go != null) go.mDontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiator.Copy(original, position, rotation);
        }

        /// <summary>The first active scene object of that type, or null.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindSceneObjects(type)) return o;
            return null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.FindSceneObjects(type).ToArray();
        }

        public static Object[] FindSceneObjectsOfType(Type type)
        {
            return FindObjectsOfType(type);
        }
    }

    /// <summary>Instantiate: copies a GameObject's hierarchy and components. Fields of the copied scripts (any
    /// visibility) that point at an object inside the original hierarchy point at its copy.</summary>
    internal static class Instantiator
    {
        internal static Object Copy(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject;
            if ((object)source == null && original is Component) source = ((Component)original).gameObject;
            Dictionary<object, Object> map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> copies = new List<Component>();
            GameObject root = CopyObject(source, null, map, copies);
            root.name = source.name + "(Clone)";
            root.mTransform.mLocalPosition = position;
            root.mTransform.mLocalRotation = rotation;
            foreach (Component c in copies) Remap(c, map);
            Engine.ComponentsCreated(copies);
            return map[original];
        }

        private static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, Object> map, List<Component> copies)
        {
            GameObject go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.mActiveSelf = source.mActiveSelf;
            map[source] = go;
            foreach (Component c in source.mComponents)
            {
                if (c.mDestroyed) continue;
                Component copy = (Component)c.ShallowCopy();
                copy.PrepareCopy();
                go.Attach(copy);
                map[c] = copy;
                copies.Add(copy);
            }
            go.mTransform.mParent = parent;
            if (parent != null) parent.mChildren.Add(go.mTransform);
            foreach (Transform child in source.mTransform.mChildren) CopyObject(child.gameObject, go.mTransform, map, copies);
            return go;
        }

        /// <summary>The fields declared by the game's own classes; the engine's are set by PrepareCopy.</summary>
        private static void Remap(Component c, Dictionary<object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object copy;
                    object value = f.GetValue(c);
                    if (value != null && map.TryGetValue(value, out copy)) f.SetValue(c, copy);
                }
            }
        }
    }
}
