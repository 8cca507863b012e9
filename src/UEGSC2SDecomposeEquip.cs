using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 25. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SDecomposeEquip : UEGSCmd
{
    public UEGSC2SDecomposeEquip() : base(25) { }

    public class EQUIP
    {
        public uint tid;
        public short index;

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_uint();
            index = os.unmarshal_short();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(index);
        }
    }
}
