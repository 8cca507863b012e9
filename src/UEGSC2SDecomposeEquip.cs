/*
 * Sends game command 25 with a counted list of EQUIP entries, each of which writes its own tid and
 * then its index into the shared stream.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 25.
/// </summary>
public class UEGSC2SDecomposeEquip : UEGSCmd
{
    public UEGSC2SDecomposeEquip.EQUIP[] equips;

    public UEGSC2SDecomposeEquip() : base(25) { }

    /// <summary>
    /// One entry is a uint tid and a short index; Marshal and UnMarshal use the same order, so a
    /// round trip gives back both.
    /// </summary>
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

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The int count is written first, and a null entry in equips throws when its Marshal is
        // called.
        os.marshal(equips.Length);
        for (int i = 0; i < equips.Length; i++)
            equips[i].Marshal(os);
        return os;
    }
}
