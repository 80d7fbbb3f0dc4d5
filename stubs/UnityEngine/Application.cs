// Part of the plain stand-in for the Unity engine: Application, a desktop player whose scenes are the ones registered
// with Engine.RegisterScene.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>A desktop player, as in Unity's editor with the Android target: the code takes its mouse paths.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        /// <summary>The load happens at the end of the frame (before its destroys); then isDone is true, and a coroutine
        /// waiting for it resumes in the next frame, after the new objects had Awake and Start.</summary>
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return Engine.QueueLoad(levelName);
        }
    }
}
