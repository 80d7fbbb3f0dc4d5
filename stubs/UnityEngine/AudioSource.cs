// Part of the plain stand-in for the Unity engine: AudioSource, no sound. It keeps its clip, volume, loop and mute,
// and whether it plays: a source that does not loop stops playing after clip.length seconds of scaled time.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool mPlaying;
        private double mPlayStart;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        /// <summary>Kept only.</summary>
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                if (!mPlaying) return false;
                if (loop || clip == null) return true;
                return Time.sTime - mPlayStart < clip.length;
            }
        }

        /// <summary>Plays the clip from its start.</summary>
        public void Play()
        {
            mPlaying = true;
            mPlayStart = Time.sTime;
        }

        public void Stop()
        {
            mPlaying = false;
        }

        public void Pause()
        {
            mPlaying = false;
        }
    }
}
