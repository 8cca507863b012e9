using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 77: inlay the gem of bag slot gem_index into hole slot of the
/// worn equipment index (the answer, UEGSS2CGemInlayResult, names the same three).
/// </summary>
public class UEGSC2SGemInlay : UEGSCmd
{
    public int index;
    public int gem_index;
    public int slot;

    public UEGSC2SGemInlay() : base(77) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(index);
        os.marshal(gem_index);
        os.marshal(slot);
        return os;
    }
}
