/*
 * Packs command 104 with a list of summons, each a uint tid and an int location; the nested
 * SUMMON_INFO reads and writes one entry.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 104.
/// </summary>
public class UEGSC2SSummonServant : UEGSCmd
{
    public UEGSC2SSummonServant.SUMMON_INFO[] summons;

    public UEGSC2SSummonServant() : base(104) { }

    public class SUMMON_INFO
    {
        public uint tid;
        public int location;

        /// <summary>
        /// Reads tid and then location, the order Marshal writes them in, so a written entry reads
        /// back with the same values.
        /// </summary>
        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_uint();
            location = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(location);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // Writes the count and then each entry, so two summons give 2, tid, location, tid,
        // location; summons and its entries must not be null.
        os.marshal(summons.Length);
        for (int i = 0; i < summons.Length; i++)
            summons[i].Marshal(os);
        return os;
    }
}
