using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 221. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CSceneVarUpdate : UEGSCmd
{
    public List<int> data;

    public UEGSS2CSceneVarUpdate() : base(221) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(data.Count);
        for (int i = 0; i < data.Count; i++)
            os.marshal(data[i]);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        int dataCount = os.unmarshal_int();
        data = new List<int>(dataCount);
        for (int i = 0; i < dataCount; i++)
            data.Add(os.unmarshal_int());
    }
}
