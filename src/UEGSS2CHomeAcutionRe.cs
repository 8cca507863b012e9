/*
 * Carries a nested info record, a return code and a world id. The nested record goes first and
 * writes only a house id, so after the base content the stream holds three ints: house_id, retcode
 * and world_id.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 292.
/// </summary>
public class UEGSS2CHomeAcutionRe : UEGSCmd
{
    /// <summary>
    /// Must be set before Marshal, because Marshal calls into it directly. UnMarshal always
    /// replaces it with a new instance.
    /// </summary>
    public InfoInfo info;
    public int retcode;
    public int world_id;

    public UEGSS2CHomeAcutionRe() : base(292) { }

    public class InfoInfo
    {
        public int house_id;

        public void UnMarshal(OctetsStreamLE os)
        {
            house_id = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(house_id);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        info.Marshal(os);
        os.marshal(retcode);
        os.marshal(world_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        info = new InfoInfo();
        info.UnMarshal(os);
        retcode = os.unmarshal_int();
        world_id = os.unmarshal_int();
    }
}
