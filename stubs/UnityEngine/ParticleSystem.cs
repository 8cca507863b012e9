// Stands in for the Unity engine: ParticleSystem and Light (settings kept; nothing is simulated or drawn).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
