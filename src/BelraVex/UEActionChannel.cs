using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// One action channel of an entity: the active action and the ones queued after it.
    /// </summary>
    public class UEActionChannel
    {
        public UEEntityAction ActiveAct;
        public List<UEEntityAction> QueuedActs = new List<UEEntityAction>();
    }
}
