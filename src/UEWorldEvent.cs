using System.Collections.Generic;
using GNET.Common;

/// <summary>
/// Events of the world the player sees once (first visits, first meetings). Which ones happened is
/// saved with the game configuration on the server.
/// </summary>
public class UEWorldEvent
{
    /// <summary>
    /// The ids of the once-events that happened, as saved in the game configuration: a count, then
    /// the ids.
    /// </summary>
    public static class EventRecord
    {
        private static HashSet<int> msWorldOnceEvents = new HashSet<int>();

        // the records came from the server (or it has none)
        public static bool DataReady = false;

        public static void ResetWorldOnceEventRecords()
        {
            msWorldOnceEvents.Clear();
        }

        public static OctetsStreamLE Marshal(OctetsStreamLE os)
        {
            os.marshal(msWorldOnceEvents.Count);
            foreach (int id in msWorldOnceEvents)
            {
                os.marshal(id);
            }
            return os;
        }

        public static void UnMarshal(OctetsStreamLE os, int confver)
        {
            msWorldOnceEvents.Clear();
            int count = os.unmarshal_int();
            for (int i = 0; i < count; i++)
            {
                msWorldOnceEvents.Add(os.unmarshal_int());
            }
            DataReady = true;
        }
    }
}
