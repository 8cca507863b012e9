/*
 * Packs command 73 with two ints, type and then title_id, after the base data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 73.
/// </summary>
public class UEGSC2STitleSelect : UEGSCmd
{
    public int type;
    public int title_id;

    public UEGSC2STitleSelect() : base(73) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // type is written first and title_id second; the values are placed only by position.
        os.marshal(type);
        os.marshal(title_id);
        return os;
    }
}
