// Stands in for the Unity engine: ParticleSystem and Light (play state and settings kept; nothing is drawn).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float mStartTime;
        bool mPlaying;
        bool mPaused;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public uint randomSeed { get; set; }
        public bool useAutoRandomSeed { get; set; } = true;

        // No particles are simulated.
        public int particleCount { get { return 0; } }

        public bool isPlaying { get { return mPlaying && !mPaused && (loop || time < duration + startLifetime); } }
        public bool isPaused { get { return mPaused; } }
        public bool isStopped { get { return !mPlaying; } }
        public bool isEmitting { get { return isPlaying; } }

        public float time
        {
            get { return mPlaying ? (Time.time - mStartTime) * playbackSpeed : 0f; }
            set { mStartTime = Time.time - value; }
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            if (!mPlaying || !mPaused) mStartTime = Time.time;
            mPlaying = true;
            mPaused = false;
            if (withChildren) ForChildren(p => p.Play(false));
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            mPlaying = false;
            mPaused = false;
            if (withChildren) ForChildren(p => p.Stop(false));
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            mPaused = true;
            if (withChildren) ForChildren(p => p.Pause(false));
        }

        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            mPlaying = true;
            mPaused = true;
            mStartTime = Time.time - t;
        }

        public void Emit(int count) { }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { return isPlaying; }

        void ForChildren(System.Action<ParticleSystem> action)
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p != this) action(p);
            }
        }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public float shadowStrength { get; set; } = 1f;
        public int cullingMask { get; set; } = -1;
    }
}
