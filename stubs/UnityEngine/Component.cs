// Part of the plain stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (messages found by name,
// coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.mTransform; } }

        /// <summary>The GameObject's name.</summary>
        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public string tag
        {
            get { return mGameObject.tag; }
            set { mGameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return mGameObject.CompareTag(tag);
        }

        public Renderer renderer { get { return mGameObject.renderer; } }
        public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }

        public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }

        /// <summary>Instantiate: puts the engine's own state of a fresh shallow copy right.</summary>
        internal virtual void PrepareCopy()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mStarted;

        internal override void PrepareCopy()
        {
            mStarted = false;
        }

        // Methods by name over the class and its base classes (most derived first), any visibility; cached per type.
        private static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> sMethods =
            new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();

        private static List<MethodInfo> Methods(Type type, string name)
        {
            Dictionary<string, List<MethodInfo>> byName;
            if (!sMethods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, List<MethodInfo>>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.IsGenericMethodDefinition) continue;
                        List<MethodInfo> list;
                        if (!byName.TryGetValue(m.Name, out list)) byName[m.Name] = list = new List<MethodInfo>();
                        list.Add(m);
                    }
                }
                sMethods[type] = byName;
            }
            List<MethodInfo> found;
            return byName.TryGetValue(name, out found) ? found : null;
        }

        /// <summary>The method taking exactly these arguments, else the one taking none.</summary>
        private static MethodInfo FindMethod(Type type, string name, object[] args)
        {
            List<MethodInfo> methods = Methods(type, name);
            if (methods == null) return null;
            MethodInfo none = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0 && none == null) none = m;
                if (ps.Length != args.Length || args.Length == 0) continue;
                bool fits = true;
                for (int i = 0; i < ps.Length; i++)
                {
                    if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) fits = false;
                }
                if (fits) return m;
            }
            return none;
        }

        /// <summary>Calls the message if the class has it; an IEnumerator result runs as a coroutine. Exceptions are
        /// printed and swallowed, as Unity logs them and goes on.</summary>
        internal void Message(string name, params object[] args)
        {
            MethodInfo m = FindMethod(GetType(), name, args);
            if (m == null) return;
            object result;
            try
            {
                result = m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Engine.LogException(GetType().Name + "." + name, e.InnerException ?? e);
                return;
            }
            if (result is IEnumerator) StartCoroutine((IEnumerator)result);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Start(this, routine, null);
        }

        /// <summary>Finds the method by name (any visibility, base classes too); StopCoroutine(name) stops it.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object[] args = value == null ? new object[0] : new object[] { value };
            MethodInfo m = FindMethod(GetType(), methodName, args);
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
            return Coroutine.Start(this, routine, methodName);
        }

        /// <summary>Stops the coroutines of this behaviour started under that name.</summary>
        public void StopCoroutine(string methodName)
        {
            Coroutine.Stop(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutine.Stop(this, null);
        }
    }
}
