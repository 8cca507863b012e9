/*
 * Sends game command 84 carrying a byte array, code, which is written as its length followed by
 * each byte in order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 84.
/// </summary>
public class UEGSC2SBindSpreadCode : UEGSCmd
{
    public byte[] code;

    public UEGSC2SBindSpreadCode() : base(84) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // A null code throws here, and an empty one writes only a count of 0.
        os.marshal(code.Length);
        for (int i = 0; i < code.Length; i++)
            os.marshal(code[i]);
        return os;
    }
}
