/*
 * Carries a uint servant_id and then three floats in the order attack, defence, hp, appended after
 * the base output and read back after the base step.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 219: a servant's attack, defence and hp factors after a refine.
/// </summary>
public class UEGSS2CRefineServantRe : UEGSCmd
{
    public uint servant_id;
    public float attack_factor;
    public float defence_factor;
    public float hp_factor;

    public UEGSS2CRefineServantRe() : base(219) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(servant_id);
        // The three factors share the float type, so a reordering in one method alone would decode
        // without error but swap the factors; Marshal and UnMarshal list them in the same order.
        os.marshal(attack_factor);
        os.marshal(defence_factor);
        os.marshal(hp_factor);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        servant_id = os.unmarshal_uint();
        attack_factor = os.unmarshal_float();
        defence_factor = os.unmarshal_float();
        hp_factor = os.unmarshal_float();
    }
}
