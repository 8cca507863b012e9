/*
 * Carries command 55 as an int count followed by int entries.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 55.
/// </summary>
public class UEGSS2CSubObjInfoList : UEGSCmd
{
    public int count;
    public int[] infoList;

    public UEGSS2CSubObjInfoList() : base(55) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // Marshal writes the count field but loops over infoList.Length. count must equal that
        // length so that UnMarshal, which allocates count entries, stays aligned.
        os.marshal(count);
        for (int i = 0; i < infoList.Length; i++)
            os.marshal(infoList[i]);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        count = os.unmarshal_int();
        infoList = new int[(int)count];
        for (int i = 0; i < infoList.Length; i++)
            infoList[i] = os.unmarshal_int();
    }
}
