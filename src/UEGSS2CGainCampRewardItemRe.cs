/*
 * Reports an int result and an int reward level. Since both fields are ints, reordering only one
 * of the two methods would not fail at all. It would silently exchange the two values.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 285.
/// </summary>
public class UEGSS2CGainCampRewardItemRe : UEGSCmd
{
    public int result;
    public int reward_level;

    public UEGSS2CGainCampRewardItemRe() : base(285) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(result);
        os.marshal(reward_level);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        reward_level = os.unmarshal_int();
    }
}
