namespace BelraVex
{
    /// <summary>
    /// An event a scene region fires when a player enters, leaves or stays in it.
    /// </summary>
    public class UEScnRegionEvent
    {
        public REGION_EVENT_TYPE EventType { get; protected set; }

        /// <summary>
        /// The event object for a stored kind; no kind is known to the client, so a region holding
        /// events fails to load (with the kind logged).
        /// </summary>
        public static UEScnRegionEvent CreateEvent(REGION_EVENT_TYPE type)
        {
            UELogMan.LogError("unknown region event type: " + (int)type, LoggerFile.LF_DEFAULT);
            return null;
        }

        public virtual bool Load(UEBinaryFile fs, uint version)
        {
            return true;
        }

        public virtual bool Save(UEBinaryFile fs)
        {
            return true;
        }
    }
}
