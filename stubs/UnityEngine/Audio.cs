// Stands in for the Unity engine: audio sources, clips and the listener (play state and clocks kept; no sound).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { name = ""; }

        // Clips carry no sound data here.
        public float length { get { return 0f; } }
    }

    // Plays for the clip's length (until stopped when looping).
    public class AudioSource : Behaviour
    {
        float mStartTime;
        bool mPlaying;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float dopplerLevel { get; set; } = 1f;

        public bool isPlaying
        {
            get
            {
                if (!mPlaying) return false;
                if (loop) return true;
                return Time.time - mStartTime < clip.length;
            }
        }

        public void Play()
        {
            mPlaying = clip != null;
            mStartTime = Time.time;
        }

        public void Stop() { mPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
