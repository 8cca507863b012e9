/*
 * Sends an int-to-int map: Marshal writes data's entries after the base output, and UnMarshal
 * rebuilds data from the stream.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 221.
/// </summary>
public class UEGSS2CSceneVarUpdate : UEGSCmd
{
    // Scene variables by key: a count, then key and value pairs.
    public Dictionary<int, int> data = new Dictionary<int, int>();

    public UEGSS2CSceneVarUpdate() : base(221) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(data.Count);
        // Pairs go out in the dictionary's enumeration order, which the code does not fix, so a
        // reader must not rely on order.
        foreach (KeyValuePair<int, int> pair in data)
        {
            os.marshal(pair.Key);
            os.marshal(pair.Value);
        }
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        int count = os.unmarshal_int();
        data = new Dictionary<int, int>(count);
        for (int i = 0; i < count; i++)
        {
            int key = os.unmarshal_int();
            // A duplicate key overwrites the earlier value instead of throwing, so data.Count can
            // end below count; a negative count makes the Dictionary constructor throw.
            data[key] = os.unmarshal_int();
        }
    }
}
