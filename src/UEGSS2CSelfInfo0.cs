/*
 * Carries eleven fields in one fixed sequence: ten ints and one bool, rage_state, which sits
 * between maxMp and max_rage.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 34.
/// </summary>
public class UEGSS2CSelfInfo0 : UEGSCmd
{
    public int level;
    public int hp;
    public int maxHp;
    public int mp;
    public int maxMp;
    public bool rage_state;
    public int max_rage;
    public int rage;
    public int xp;
    public int maxXp;
    public int fight;

    public UEGSS2CSelfInfo0() : base(34) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(level);
        os.marshal(hp);
        os.marshal(maxHp);
        os.marshal(mp);
        os.marshal(maxMp);
        // rage_state is the only bool and uses the bool overloads; it is the sixth field, after
        // maxMp, so the reader must call unmarshal_boolean at exactly that step.
        os.marshal(rage_state);
        os.marshal(max_rage);
        os.marshal(rage);
        os.marshal(xp);
        os.marshal(maxXp);
        os.marshal(fight);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        // The reads mirror Marshal's order one for one; because most fields are ints, a swap among
        // them would not fail to decode but would put values such as hp and maxHp in each other's
        // fields.
        base.UnMarshal(os);
        level = os.unmarshal_int();
        hp = os.unmarshal_int();
        maxHp = os.unmarshal_int();
        mp = os.unmarshal_int();
        maxMp = os.unmarshal_int();
        rage_state = os.unmarshal_boolean();
        max_rage = os.unmarshal_int();
        rage = os.unmarshal_int();
        xp = os.unmarshal_int();
        maxXp = os.unmarshal_int();
        fight = os.unmarshal_int();
    }
}
