/*
 * Packs command 46 with two ints, wipeout_id and then times.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 46.
/// </summary>
public class UEGSC2SWipeout : UEGSCmd
{
    public int wipeout_id;
    public int times;

    public UEGSC2SWipeout() : base(46) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // times is sent as set; Marshal does not check that it is positive.
        os.marshal(wipeout_id);
        os.marshal(times);
        return os;
    }
}
