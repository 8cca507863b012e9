/*
 * Carries command 90 as two ints, location then new_size, after the base class's part. UnMarshal
 * takes them in the order Marshal writes them, because nothing on the wire marks which int is
 * which.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 90.
/// </summary>
public class UEGSS2CPlayerChangeInventorySize : UEGSCmd
{
    public int location;
    public int new_size;

    public UEGSS2CPlayerChangeInventorySize() : base(90) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(location);
        os.marshal(new_size);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        location = os.unmarshal_int();
        new_size = os.unmarshal_int();
    }
}
