// Stands in for the Unity engine: audio sources, clips and the listener (play state and clocks kept; no sound).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { name = ""; }

        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
        public int samples { get; internal set; }
        public int channels { get; internal set; } = 1;
        public int frequency { get; internal set; } = 44100;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.samples = lengthSamples;
            c.channels = channels;
            c.frequency = frequency;
            return c;
        }

        public bool SetData(float[] data, int offsetSamples) { return true; }
    }

    // Plays for the clip's length (or until stopped when looping).
    public class AudioSource : Behaviour
    {
        float mStartTime;
        bool mPlaying;
        bool mPaused;
        float mPausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float dopplerLevel { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public int priority { get; set; } = 128;
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool bypassEffects { get; set; }
        public float panStereo { get; set; }

        public float time
        {
            get
            {
                if (!mPlaying) return 0f;
                float t = (mPaused ? mPausedAt : Time.time) - mStartTime;
                float len = clip != null ? clip.length : 0f;
                if (loop && len > 0f) t %= len;
                return t;
            }
            set { mStartTime = Time.time - value; }
        }

        public bool isPlaying
        {
            get
            {
                if (!mPlaying || mPaused) return false;
                if (loop) return true;
                float len = clip != null ? clip.length : 0f;
                return Time.time - mStartTime < len;
            }
        }

        public void Play()
        {
            mPlaying = clip != null;
            mPaused = false;
            mStartTime = Time.time;
        }

        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay)
        {
            Play();
            mStartTime += delay;
        }

        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public void Stop()
        {
            mPlaying = false;
            mPaused = false;
        }

        public void Pause()
        {
            if (!mPlaying || mPaused) return;
            mPaused = true;
            mPausedAt = Time.time;
        }

        public void UnPause()
        {
            if (!mPaused) return;
            mPaused = false;
            mStartTime += Time.time - mPausedAt;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
