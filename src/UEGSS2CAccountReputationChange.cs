/*
 * Carries an index and its new reputation value for command 142. Marshal writes the two ints after
 * the base stream's contents, and UnMarshal reads them back in that same order, so the two methods
 * must stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 142.
/// </summary>
public class UEGSS2CAccountReputationChange : UEGSCmd
{
    public int index;
    public int new_reputation;

    public UEGSS2CAccountReputationChange() : base(142) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(index);
        os.marshal(new_reputation);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        index = os.unmarshal_int();
        new_reputation = os.unmarshal_int();
    }
}
