/*
 * Packs command 80 with the code bytes as a length followed by each byte.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 80.
/// </summary>
public class UEGSC2SUseGiftCard : UEGSCmd
{
    public byte[] code;

    public UEGSC2SUseGiftCard() : base(80) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // This is the same layout UEGSCmdCodec.WriteBytes uses, but code must not be null here; a
        // 3-byte code sends 3 and then the three bytes.
        os.marshal(code.Length);
        for (int i = 0; i < code.Length; i++)
            os.marshal(code[i]);
        return os;
    }
}
