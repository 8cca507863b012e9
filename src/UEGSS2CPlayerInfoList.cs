/*
 * Carries a count followed by that many shared player records back to back, each written and read
 * by the record's own serializers.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 2.
/// </summary>
public class UEGSS2CPlayerInfoList : UEGSCmd
{
    public int count;
    public UEGSS2CPlayerInfo.INFO[] infoList;

    public UEGSS2CPlayerInfoList() : base(2) { }

    /// <summary>
    /// count is written from the field but the loop walks infoList, so the two must be kept equal
    /// for the reader to recover every record.
    /// </summary>
    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(count);
        for (int i = 0; i < infoList.Length; i++)
            infoList[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        count = os.unmarshal_int();
        infoList = new UEGSS2CPlayerInfo.INFO[(int)count];
        for (int i = 0; i < infoList.Length; i++)
        {
            infoList[i] = new UEGSS2CPlayerInfo.INFO();
            infoList[i].UnMarshal(os);
        }
    }
}
