namespace BelraVex
{
    /// <summary>
    /// A component of an engine object (UEComponentOperation): switched on and off through
    /// Enable, updated by its owner while enabled.
    /// </summary>
    public class UEBaseComponent
    {
        protected bool mEnable = true;

        public UEComponentOperation Owner { get; set; }

        /// <summary>
        /// Changing the state calls OnEnabled or OnDisabled.
        /// </summary>
        public bool Enable
        {
            get { return mEnable; }
            set
            {
                if (mEnable == value)
                {
                    return;
                }
                mEnable = value;
                if (mEnable)
                {
                    OnEnabled();
                }
                else
                {
                    OnDisabled();
                }
            }
        }

        protected virtual void OnEnabled()
        {
        }

        protected virtual void OnDisabled()
        {
        }

        internal virtual void Update()
        {
        }

        internal virtual void OnDestroy()
        {
            mEnable = false;
        }
    }
}
