// Part of the plain stand-in for the Unity engine: AudioClip, a name and a length in seconds, no sound.
// Make one with new AudioClip(name, lengthSeconds); length is settable.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds.</summary>
        public float length { get; set; }

        public AudioClip()
        {
        }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }
}
