/*
 * Carries one player's live status: a long idPlayer, sLevel, current and maximum hp and mp as
 * ints, a bool rage flag, the rage cap and current rage, and a long target. All are in one fixed
 * order after the base fields.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 27.
/// </summary>
public class UEGSS2CPlayerInfo0 : UEGSCmd
{
    public long idPlayer;
    public int sLevel;
    public int hp;
    public int maxHp;
    public int mp;
    public int maxMp;
    public bool rage_state;
    public int max_rage;
    public int rage;
    public long target;

    public UEGSS2CPlayerInfo0() : base(27) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idPlayer);
        os.marshal(sLevel);
        os.marshal(hp);
        os.marshal(maxHp);
        os.marshal(mp);
        os.marshal(maxMp);
        os.marshal(rage_state);
        os.marshal(max_rage);
        os.marshal(rage);
        os.marshal(target);
        return os;
    }

    /// <summary>
    /// rage_state is the only bool. It is read with unmarshal_boolean to match the bool overload
    /// Marshal uses, and every field after it depends on those two agreeing on its width.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idPlayer = os.unmarshal_long();
        sLevel = os.unmarshal_int();
        hp = os.unmarshal_int();
        maxHp = os.unmarshal_int();
        mp = os.unmarshal_int();
        maxMp = os.unmarshal_int();
        rage_state = os.unmarshal_boolean();
        max_rage = os.unmarshal_int();
        rage = os.unmarshal_int();
        target = os.unmarshal_long();
    }
}
