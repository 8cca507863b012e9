/*
 * Packs command 57: the name as a string block, then the bool use_random_name.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 57.
/// </summary>
public class UEGSC2SRename : UEGSCmd
{
    public string name;
    public bool use_random_name;

    public UEGSC2SRename() : base(57) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // WriteString sends the UTF-16 byte count and then the bytes; "Ab" sends 4 and four bytes,
        // and a null name sends just 0.
        UEGSCmdCodec.WriteString(os, name);
        os.marshal(use_random_name);
        return os;
    }
}
