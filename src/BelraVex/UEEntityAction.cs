namespace BelraVex
{
    /// <summary>
    /// An action playing (or queued) on one of an entity's action channels.
    /// </summary>
    public class UEEntityAction
    {
        float mLocalTime;

        public UEEntityAction(string name, UEACTIONLAYER layer)
        {
            ActName = name;
            ActionLayer = layer;
        }

        public string ActName { get; private set; }

        public UEACTIONLAYER ActionLayer { get; private set; }

        public bool IsLoop { get; set; }

        /// <summary>
        /// True once the action has ended.
        /// </summary>
        public bool LifeOver { get; set; }

        public float AnimSpeed { get; private set; }

        /// <summary>
        /// Seconds the action has played.
        /// </summary>
        public float GetActionLocalTime()
        {
            return mLocalTime;
        }

        public bool ResetAnimSpeed(float speed)
        {
            if (LifeOver)
            {
                return false;
            }
            AnimSpeed = speed;
            return true;
        }

        internal void Tick(float deltaTime)
        {
            mLocalTime += deltaTime;
        }
    }
}
