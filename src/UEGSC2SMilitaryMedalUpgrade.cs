/*
 * Sends game command 229 with three ints written in order: big_level, index and medal_tid, all
 * after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 229.
/// </summary>
public class UEGSC2SMilitaryMedalUpgrade : UEGSCmd
{
    public int big_level;
    public int index;
    public int medal_tid;

    public UEGSC2SMilitaryMedalUpgrade() : base(229) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(big_level);
        os.marshal(index);
        os.marshal(medal_tid);
        return os;
    }
}
