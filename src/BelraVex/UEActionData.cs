namespace BelraVex
{
    /// <summary>
    /// Base of the data pieces an action is made of (animation, attachments, attack action,
    /// camera shake). Subclasses save and load their fields after the base's.
    /// </summary>
    public class UEActionData
    {
        public UEActionData(UEActionType type)
        {
            ActionType = type;
        }

        public UEActionType ActionType { get; private set; }

        public virtual bool Load(UEBinaryFile fs, uint version)
        {
            return fs != null && (object)fs.Reader != null;
        }

        public virtual bool Save(UEBinaryFile fs)
        {
            return fs != null && (object)fs.Writer != null;
        }

        /// <summary>
        /// Copies from data of the same kind.
        /// </summary>
        internal virtual bool CloneData(UEActionData clone)
        {
            return clone != null && clone.ActionType == ActionType;
        }
    }
}
