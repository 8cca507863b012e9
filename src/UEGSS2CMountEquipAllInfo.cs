/*
 * Carries command 265's int power, then an outer mount count, then for each mount its id and a
 * count-prefixed list of int equipment ids.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 265: the host's mount equipment power and the equipment in the
/// slots of each mount.
/// </summary>
public class UEGSS2CMountEquipAllInfo : UEGSCmd
{
    public class MountEquips
    {
        public int mount_id;
        /// <summary>
        /// Arrays default to empty, so a new object marshals as power followed by a mount count of
        /// 0.
        /// </summary>
        public int[] equips = new int[0];
    }

    public int power;
    public MountEquips[] mounts = new MountEquips[0];

    public UEGSS2CMountEquipAllInfo() : base(265) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(power);
        // For example, two mounts with 3 and 0 equipment write count 2, then id, 3 and three ids,
        // then id and 0.
        os.marshal(mounts.Length);
        for (int i = 0; i < mounts.Length; i++)
        {
            os.marshal(mounts[i].mount_id);
            os.marshal(mounts[i].equips.Length);
            for (int j = 0; j < mounts[i].equips.Length; j++)
                os.marshal(mounts[i].equips[j]);
        }
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        power = os.unmarshal_int();
        mounts = new MountEquips[os.unmarshal_int()];
        for (int i = 0; i < mounts.Length; i++)
        {
            mounts[i] = new MountEquips();
            mounts[i].mount_id = os.unmarshal_int();
            // The inner count is read per mount, right after that mount's id; a negative count
            // throws.
            mounts[i].equips = new int[os.unmarshal_int()];
            for (int j = 0; j < mounts[i].equips.Length; j++)
                mounts[i].equips[j] = os.unmarshal_int();
        }
    }
}
