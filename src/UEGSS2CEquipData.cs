/*
 * Carries a player id, an unsigned weapon id, an effect level and a crc value, in the order long,
 * uint, int, int. The layout is identical to the command 89 class, so the two classes decode the
 * same bytes the same way.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 88.
/// </summary>
public class UEGSS2CEquipData : UEGSCmd
{
    public long idPlayer;
    public uint weaponID;
    public int effectLvl;
    public int crc;

    public UEGSS2CEquipData() : base(88) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idPlayer);
        os.marshal(weaponID);
        os.marshal(effectLvl);
        os.marshal(crc);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idPlayer = os.unmarshal_long();
        weaponID = os.unmarshal_uint();
        effectLvl = os.unmarshal_int();
        crc = os.unmarshal_int();
    }
}
