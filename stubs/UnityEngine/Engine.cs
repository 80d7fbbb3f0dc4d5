// Part of the plain stand-in for the Unity engine: Engine, what Unity's player loop does. It keeps the objects, the
// registered scenes and prefabs, and runs frames (Step) for the player program and the tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        // Every live GameObject (scene and prefab) in the order created.
        private static readonly List<GameObject> sObjects = new List<GameObject>();
        // The scene MonoBehaviours in the order added: who gets Update, LateUpdate and OnGUI.
        private static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> sPendingStart = new List<MonoBehaviour>();
        // Not null while a scene build runs: the behaviours whose Awake waits for its end.
        private static List<MonoBehaviour> sPendingAwake;
        private static bool sBuildingPrefab;
        private static readonly List<KeyValuePair<Object, double>> sDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Func<GameObject>> sPrefabBuilders = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> sPendingLoads = new List<KeyValuePair<string, AsyncOperation>>();

        public static int frameCount { get; private set; }

        /// <summary>Destroys every object at once and forgets scenes, prefabs, time, input, GUI record, placeholders
        /// and screen size.</summary>
        public static void Reset()
        {
            foreach (GameObject go in sObjects)
            {
                foreach (Component c in go.mComponents) c.mDestroyed = true;
                go.mDestroyed = true;
            }
            sObjects.Clear();
            sBehaviours.Clear();
            sPendingStart.Clear();
            sPendingAwake = null;
            sBuildingPrefab = false;
            sDestroys.Clear();
            sScenes.Clear();
            sPrefabBuilders.Clear();
            sPrefabs.Clear();
            sPendingLoads.Clear();
            frameCount = 0;
            Coroutine.Clear();
            Physics.ClearContacts();
            Resources.ClearCache();
            Time.Reset();
            Input.SetMouse(Vector3.zero, false, false, false);
            Input.EndFrame();
            GUI.BeginFrame();
            Screen.SetResolution(960, 640, false);
        }

        /// <summary>build() creates the scene's objects; Awake runs on their components after it returns, in the
        /// order added.</summary>
        public static void RegisterScene(string name, Action build)
        {
            sScenes[name] = build;
        }

        /// <summary>Built on first Resources.Load of the path. Objects created meanwhile are prefab objects: not in
        /// the scene, no messages.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            sPrefabBuilders[path] = build;
        }

        /// <summary>Destroys the scene objects that are not under a DontDestroyOnLoad root, builds the scene, runs Awake
        /// on its components, then the destroys asked for so far.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!sScenes.TryGetValue(name, out build)) throw new ArgumentException("No scene registered as '" + name + "'");
            foreach (GameObject go in sObjects.ToArray())
            {
                if (!go.mIsPrefab && !go.mDestroyed && go.mTransform.mParent == null && !go.mDontDestroyOnLoad) DestroyNow(go);
            }
            RemoveDestroyed();
            List<MonoBehaviour> built = sPendingAwake = new List<MonoBehaviour>();
            build();
            sPendingAwake = null;
            Awake(built);
            // What the new objects destroyed in their Awake (e.g. a second copy of a kept object) goes at once, as
            // Unity's load ends with the end of a frame.
            RunDestroys();
        }

        /// <summary>One frame of 1/60 s real time: pending Starts, physics contacts, Update, coroutines, LateUpdate,
        /// OnGUI, the scene loads asked for by LoadLevelAsync, destroys, then Input.EndFrame.</summary>
        public static void Step()
        {
            frameCount++;
            Time.Advance();
            RunPendingStarts();
            Rigidbody.MoveBodies();
            Physics.SendTriggers();
            ParticleEmitter.SendCollisions();
            SendToEnabled("Update");
            Coroutine.Tick();
            SendToEnabled("LateUpdate");
            GUI.BeginFrame();
            SendToEnabled("OnGUI");
            while (sPendingLoads.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> load = sPendingLoads[0];
                sPendingLoads.RemoveAt(0);
                LoadScene(load.Key);
                load.Value.mIsDone = true;
            }
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>Step() for that many seconds of real (unscaled) time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.FrameSeconds);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Calls the message on every MonoBehaviour of the active scene objects that has it, with these
        /// arguments or, if it takes none, without.</summary>
        public static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (!mb.mDestroyed && mb.mGameObject.activeInHierarchy) mb.Message(message, args);
            }
        }

        // ---- for the rest of the stand-in ----

        internal static void Register(GameObject go)
        {
            go.mIsPrefab = sBuildingPrefab;
            sObjects.Add(go);
        }

        /// <summary>New components (AddComponent or an Instantiate copy): the scene's MonoBehaviours get Awake now,
        /// or after the scene build, and Start later.</summary>
        internal static void ComponentsCreated(List<Component> components)
        {
            List<MonoBehaviour> created = new List<MonoBehaviour>();
            foreach (Component c in components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.mGameObject.mIsPrefab) continue;
                sBehaviours.Add(mb);
                sPendingStart.Add(mb);
                created.Add(mb);
            }
            if (sPendingAwake != null) sPendingAwake.AddRange(created);
            else Awake(created);
        }

        private static void Awake(List<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour mb in behaviours)
                if (!mb.mDestroyed) mb.Message("Awake");
        }

        /// <summary>The live, active scene objects in the order created.</summary>
        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in sObjects)
                if (!go.mDestroyed && !go.mIsPrefab && go.activeInHierarchy) list.Add(go);
            return list;
        }

        /// <summary>The active scene GameObjects (type GameObject) or their live components of that type.</summary>
        internal static List<Object> FindSceneObjects(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in SceneObjects())
            {
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.mComponents)
                    if (!c.mDestroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }

        internal static GameObject GetPrefab(string path)
        {
            GameObject prefab;
            if (sPrefabs.TryGetValue(path, out prefab)) return prefab;
            Func<GameObject> build;
            if (!sPrefabBuilders.TryGetValue(path, out build)) return null;
            sBuildingPrefab = true;
            prefab = build();
            sBuildingPrefab = false;
            sPrefabs[path] = prefab;
            return prefab;
        }

        internal static AsyncOperation QueueLoad(string name)
        {
            AsyncOperation op = new AsyncOperation();
            sPendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        internal static void QueueDestroy(Object obj, double time)
        {
            sDestroys.Add(new KeyValuePair<Object, double>(obj, time));
        }

        internal static void LogException(string where, Exception e)
        {
            string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Console.Error.WriteLine("[exception] " + where + ": " + e.GetType().Name + ": " + e.Message + " " + at);
        }

        // ---- the frame's phases ----

        /// <summary>Start for each new behaviour that is enabled on an active object, until none is left.</summary>
        private static void RunPendingStarts()
        {
            while (true)
            {
                List<MonoBehaviour> ready = sPendingStart.FindAll(mb => !mb.mDestroyed && mb.enabled && mb.mGameObject.activeInHierarchy);
                sPendingStart.RemoveAll(mb => mb.mDestroyed || ready.Contains(mb));
                if (ready.Count == 0) return;
                foreach (MonoBehaviour mb in ready)
                {
                    if (mb.mDestroyed) continue;
                    mb.mStarted = true;
                    mb.Message("Start");
                }
            }
        }

        private static void SendToEnabled(string message)
        {
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (!mb.mDestroyed && mb.mStarted && mb.enabled && mb.mGameObject.activeInHierarchy) mb.Message(message);
            }
        }

        /// <summary>The destroys asked for this frame and the delayed ones whose time came.</summary>
        private static void RunDestroys()
        {
            List<KeyValuePair<Object, double>> due = sDestroys.FindAll(d => d.Value <= Time.sTime + 1e-5);
            sDestroys.RemoveAll(d => d.Value <= Time.sTime + 1e-5);
            foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
            RemoveDestroyed();
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.mTransform.mChildren.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.mComponents) c.mDestroyed = true;
                if (go.mTransform.mParent != null) go.mTransform.mParent.mChildren.Remove(go.mTransform);
                go.mDestroyed = true;
                return;
            }
            Component component = (Component)obj;
            component.mGameObject.mComponents.Remove(component);
            component.mDestroyed = true;
        }

        private static void RemoveDestroyed()
        {
            sObjects.RemoveAll(go => go.mDestroyed);
            sBehaviours.RemoveAll(mb => mb.mDestroyed);
            sPendingStart.RemoveAll(mb => mb.mDestroyed);
            Coroutine.StopDestroyed();
        }
    }
}
