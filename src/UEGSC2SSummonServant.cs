using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 104. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSummonServant : UEGSCmd
{
    public UEGSC2SSummonServant() : base(104) { }

    public class SUMMON_INFO
    {
        public uint tid;
        public int location;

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
}
