/*
 * Packs command 74 with a list of int ids: the count first, then each id.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 74.
/// </summary>
public class UEGSC2STitleView : UEGSCmd
{
    public int[] ids;

    public UEGSC2STitleView() : base(74) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // ids must not be null; an empty array sends just 0, and {5, 9} sends 2, 5, 9.
        os.marshal(ids.Length);
        for (int i = 0; i < ids.Length; i++)
            os.marshal(ids[i]);
        return os;
    }
}
