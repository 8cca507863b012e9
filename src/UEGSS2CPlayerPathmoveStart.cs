/*
 * Carries a long pid followed by the ints path_tid and path_segment, appended after the base
 * output and read back after the base step.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 97.
/// </summary>
public class UEGSS2CPlayerPathmoveStart : UEGSCmd
{
    public long pid;
    public int path_tid;
    public int path_segment;

    public UEGSS2CPlayerPathmoveStart() : base(97) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(pid);
        os.marshal(path_tid);
        os.marshal(path_segment);
        return os;
    }

    /// <summary>
    /// Must read in Marshal's order, the long first and then the two ints; a different order would
    /// misread every later field.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        pid = os.unmarshal_long();
        path_tid = os.unmarshal_int();
        path_segment = os.unmarshal_int();
    }
}
