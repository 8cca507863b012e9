/*
 * Carries command 295's list of tid and times pairs. Marshal prefixes the list with its length and
 * writes each InfosInfo's two ints. UnMarshal reads the length, allocates infos and lets each new
 * entry read its own fields.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 295.
/// </summary>
public class UEGSS2CBuyBackActivityInfo : UEGSCmd
{
    public InfosInfo[] infos;

    public UEGSS2CBuyBackActivityInfo() : base(295) { }

    public class InfosInfo
    {
        /// <summary>
        /// tid is a signed int here. It is read with unmarshal_int, which matches the int overload
        /// used in Marshal.
        /// </summary>
        public int tid;
        public int times;

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_int();
            times = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(times);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(infos.Length);
        for (int i = 0; i < infos.Length; i++)
            infos[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        infos = new InfosInfo[os.unmarshal_int()];
        for (int i = 0; i < infos.Length; i++)
        {
            infos[i] = new InfosInfo();
            infos[i].UnMarshal(os);
        }
    }
}
