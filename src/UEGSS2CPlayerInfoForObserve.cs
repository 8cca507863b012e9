/*
 * Builds an observed player's profile. It writes gender, then the shared player record inlined
 * through its own serializers, then league data, a long flat run of stat ints, and finally
 * player_id and fight_values. Unlike command 251, every stat here is one int: hpGen, propDmg,
 * propDef, master and resist have no count and no elements, and fatigue is an int rather than a
 * float. UnMarshal reads each field at the position where Marshal writes it, so the two lists must
 * stay in lockstep.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 252.
/// </summary>
public class UEGSS2CPlayerInfoForObserve : UEGSCmd
{
    public int gender;
    /// <summary>
    /// Comes second, after gender. Its fields are written inline with no length, so the reader must
    /// consume the whole record before reaching effectlevel.
    /// </summary>
    public UEGSS2CPlayerInfo.INFO info;
    public int effectlevel;
    public long leagueId;
    public int leagueCast;
    public int maxHp;
    public int maxMp;
    public int maxXp;
    public int hpGen;
    public int mpGen;
    public int xpGen;
    public int propDmg;
    public int propDef;
    public int luckHealRate;
    public int master;
    public int resist;
    public int runSpeed;
    public int mountSpeed;
    public int flySpeed;
    public int attack;
    public int armor;
    public int dmgLow;
    public int dmgHigh;
    public int def;
    public int specDamage;
    public int specDefense;
    public int dmgRatio;
    public int critRate;
    public int critDmgRatio;
    public int impairCritRate;
    public int impairCritDmgRatio;
    public int luckDmgRate;
    public int directDmgRate;
    public int expAddon;
    public int healAddon;
    /// <summary>
    /// An int in this command and written and read as one, although command 251 sends its fatigue
    /// as a float.
    /// </summary>
    public int fatigue;
    public int rout;
    public int block;
    public int impale;
    public int fortitude;
    public int strength;
    public int agility;
    public int intelligence;
    public int belief;
    public int constitution;
    public int attack_master;
    public int attack_resist;
    /// <summary>
    /// A second long id after `info`, which already carries cid. This class does not check that the
    /// two agree.
    /// </summary>
    public long player_id;
    public int fight_values;

    public UEGSS2CPlayerInfoForObserve() : base(252) { }

    /// <summary>
    /// `info` must be set before calling, since its Marshal is invoked directly. All other fields
    /// are value types and always have something to write.
    /// </summary>
    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(gender);
        // The record's own Marshal appends its fields here, so any field added to INFO also shifts
        // everything this command writes after it.
        info.Marshal(os);
        os.marshal(effectlevel);
        os.marshal(leagueId);
        os.marshal(leagueCast);
        os.marshal(maxHp);
        os.marshal(maxMp);
        os.marshal(maxXp);
        os.marshal(hpGen);
        os.marshal(mpGen);
        os.marshal(xpGen);
        os.marshal(propDmg);
        os.marshal(propDef);
        os.marshal(luckHealRate);
        os.marshal(master);
        os.marshal(resist);
        os.marshal(runSpeed);
        os.marshal(mountSpeed);
        os.marshal(flySpeed);
        os.marshal(attack);
        os.marshal(armor);
        os.marshal(dmgLow);
        os.marshal(dmgHigh);
        os.marshal(def);
        os.marshal(specDamage);
        os.marshal(specDefense);
        os.marshal(dmgRatio);
        os.marshal(critRate);
        os.marshal(critDmgRatio);
        os.marshal(impairCritRate);
        os.marshal(impairCritDmgRatio);
        os.marshal(luckDmgRate);
        os.marshal(directDmgRate);
        os.marshal(expAddon);
        os.marshal(healAddon);
        os.marshal(fatigue);
        os.marshal(rout);
        os.marshal(block);
        os.marshal(impale);
        os.marshal(fortitude);
        os.marshal(strength);
        os.marshal(agility);
        os.marshal(intelligence);
        os.marshal(belief);
        os.marshal(constitution);
        os.marshal(attack_master);
        os.marshal(attack_resist);
        os.marshal(player_id);
        os.marshal(fight_values);
        return os;
    }

    /// <summary>
    /// Every stat is a single int, so no count is read before any of them. Decoding a command-251
    /// style block with this method would misalign at hpGen.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        gender = os.unmarshal_int();
        info = new UEGSS2CPlayerInfo.INFO();
        info.UnMarshal(os);
        effectlevel = os.unmarshal_int();
        leagueId = os.unmarshal_long();
        leagueCast = os.unmarshal_int();
        maxHp = os.unmarshal_int();
        maxMp = os.unmarshal_int();
        maxXp = os.unmarshal_int();
        hpGen = os.unmarshal_int();
        mpGen = os.unmarshal_int();
        xpGen = os.unmarshal_int();
        propDmg = os.unmarshal_int();
        propDef = os.unmarshal_int();
        luckHealRate = os.unmarshal_int();
        master = os.unmarshal_int();
        resist = os.unmarshal_int();
        runSpeed = os.unmarshal_int();
        mountSpeed = os.unmarshal_int();
        flySpeed = os.unmarshal_int();
        attack = os.unmarshal_int();
        armor = os.unmarshal_int();
        dmgLow = os.unmarshal_int();
        dmgHigh = os.unmarshal_int();
        def = os.unmarshal_int();
        specDamage = os.unmarshal_int();
        specDefense = os.unmarshal_int();
        dmgRatio = os.unmarshal_int();
        critRate = os.unmarshal_int();
        critDmgRatio = os.unmarshal_int();
        impairCritRate = os.unmarshal_int();
        impairCritDmgRatio = os.unmarshal_int();
        luckDmgRate = os.unmarshal_int();
        directDmgRate = os.unmarshal_int();
        expAddon = os.unmarshal_int();
        healAddon = os.unmarshal_int();
        fatigue = os.unmarshal_int();
        rout = os.unmarshal_int();
        block = os.unmarshal_int();
        impale = os.unmarshal_int();
        fortitude = os.unmarshal_int();
        strength = os.unmarshal_int();
        agility = os.unmarshal_int();
        intelligence = os.unmarshal_int();
        belief = os.unmarshal_int();
        constitution = os.unmarshal_int();
        attack_master = os.unmarshal_int();
        attack_resist = os.unmarshal_int();
        // player_id and fight_values are the last two fields. Anything appended later must go at
        // the end of both methods so that earlier positions stay fixed.
        player_id = os.unmarshal_long();
        fight_values = os.unmarshal_int();
    }
}
