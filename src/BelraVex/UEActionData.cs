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

        /// <summary>
        /// Reads the base data that comes before a subclass's fields.
        /// </summary>
        public virtual bool Load(UEBinaryFile fs, uint version)
        {
            throw new System.NotImplementedException();
        }

        public virtual bool Save(UEBinaryFile fs)
        {
            throw new System.NotImplementedException();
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
