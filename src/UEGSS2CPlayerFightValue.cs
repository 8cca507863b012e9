/*
 * Carries eleven int power values, one per source, written after the base fields in a fixed order
 * that UnMarshal reads back unchanged. The class stores only the parts and computes no total.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 129.
/// </summary>
public class UEGSS2CPlayerFightValue : UEGSCmd
{
    public int equip_power;
    public int servant_power;
    public int gem_power;
    public int skill_power_for_helper;
    public int wing_power;
    public int mount_power;
    public int self_power;
    public int skill_power;
    public int horcrux_power;
    public int military_power;
    public int common_cultivate_power;

    public UEGSS2CPlayerFightValue() : base(129) { }

    /// <summary>
    /// Every field is an int, so the order is the whole contract. Moving skill_power before
    /// self_power would swap their values at the other end without any decoding error.
    /// </summary>
    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(equip_power);
        os.marshal(servant_power);
        os.marshal(gem_power);
        os.marshal(skill_power_for_helper);
        os.marshal(wing_power);
        os.marshal(mount_power);
        os.marshal(self_power);
        os.marshal(skill_power);
        os.marshal(horcrux_power);
        os.marshal(military_power);
        os.marshal(common_cultivate_power);
        return os;
    }

    /// <summary>
    /// skill_power_for_helper sits fourth, between gem_power and wing_power, well apart from
    /// skill_power in eighth place. Keep both method lists in step when adding a field.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        equip_power = os.unmarshal_int();
        servant_power = os.unmarshal_int();
        gem_power = os.unmarshal_int();
        skill_power_for_helper = os.unmarshal_int();
        wing_power = os.unmarshal_int();
        mount_power = os.unmarshal_int();
        self_power = os.unmarshal_int();
        skill_power = os.unmarshal_int();
        horcrux_power = os.unmarshal_int();
        military_power = os.unmarshal_int();
        common_cultivate_power = os.unmarshal_int();
    }
}
