/*
 * Carries five ints, from `where` through drop_param, written and read in one fixed order after
 * the base command fields.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 85.
/// </summary>
public class UEGSS2CPlayerDropItem : UEGSCmd
{
    public int where;
    public int index;
    public int count;
    public int drop_type;
    public int drop_param;

    public UEGSS2CPlayerDropItem() : base(85) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(where);
        os.marshal(index);
        os.marshal(count);
        os.marshal(drop_type);
        os.marshal(drop_param);
        return os;
    }

    /// <summary>
    /// All five fields are ints, so any reordering between Marshal and UnMarshal still decodes
    /// without error but puts values into the wrong fields.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        where = os.unmarshal_int();
        index = os.unmarshal_int();
        count = os.unmarshal_int();
        drop_type = os.unmarshal_int();
        drop_param = os.unmarshal_int();
    }
}
