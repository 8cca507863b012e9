/*
 * Carries command 37 as a fixed run of int stats with four int arrays mixed in: propDmg, hpGen,
 * master and resist. Each array goes on the wire as its length followed by its elements, so the
 * reader sizes the array from the stream rather than assuming a count. Marshal and UnMarshal walk
 * the fields in one identical order. Any change to that order, or to which fields are arrays, must
 * be made in both methods.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 37.
/// </summary>
public class UEGSS2COwnExtProp : UEGSCmd
{
    public int diffTip;
    public int maxHp;
    public int dmgHigh;
    public int dmgLow;
    public int[] propDmg;
    public int def;
    public int attack;
    public int armor;
    public int luckDmgRate;
    public int critRate;
    public int impairCritRate;
    public int critDmgRatio;
    public int impairCritDmgRatio;
    public int[] hpGen;
    public int[] master;
    public int[] resist;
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

    public UEGSS2COwnExtProp() : base(37) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(diffTip);
        os.marshal(maxHp);
        os.marshal(dmgHigh);
        os.marshal(dmgLow);
        // This is the length prefix for propDmg: an array of 3 goes out as the ints 3, a, b, c.
        // propDmg must not be null, since its Length is read here.
        os.marshal(propDmg.Length);
        for (int i = 0; i < propDmg.Length; i++)
            os.marshal(propDmg[i]);
        os.marshal(def);
        os.marshal(attack);
        os.marshal(armor);
        os.marshal(luckDmgRate);
        os.marshal(critRate);
        os.marshal(impairCritRate);
        os.marshal(critDmgRatio);
        os.marshal(impairCritDmgRatio);
        // hpGen, and then master and resist below, use the same length-then-elements form, and
        // each needs a non-null array.
        os.marshal(hpGen.Length);
        for (int i = 0; i < hpGen.Length; i++)
            os.marshal(hpGen[i]);
        os.marshal(master.Length);
        for (int i = 0; i < master.Length; i++)
            os.marshal(master[i]);
        os.marshal(resist.Length);
        for (int i = 0; i < resist.Length; i++)
            os.marshal(resist[i]);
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
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        diffTip = os.unmarshal_int();
        maxHp = os.unmarshal_int();
        dmgHigh = os.unmarshal_int();
        dmgLow = os.unmarshal_int();
        // The array is sized from the length just read. A length of zero gives an empty array and
        // no elements are read. A negative length makes the allocation throw OverflowException.
        propDmg = new int[os.unmarshal_int()];
        for (int i = 0; i < propDmg.Length; i++)
            propDmg[i] = os.unmarshal_int();
        def = os.unmarshal_int();
        attack = os.unmarshal_int();
        armor = os.unmarshal_int();
        luckDmgRate = os.unmarshal_int();
        critRate = os.unmarshal_int();
        impairCritRate = os.unmarshal_int();
        critDmgRatio = os.unmarshal_int();
        impairCritDmgRatio = os.unmarshal_int();
        hpGen = new int[os.unmarshal_int()];
        for (int i = 0; i < hpGen.Length; i++)
            hpGen[i] = os.unmarshal_int();
        master = new int[os.unmarshal_int()];
        for (int i = 0; i < master.Length; i++)
            master[i] = os.unmarshal_int();
        resist = new int[os.unmarshal_int()];
        for (int i = 0; i < resist.Length; i++)
            resist[i] = os.unmarshal_int();
        // These trailing stats are plain ints read after resist, so their positions depend on
        // every earlier array length having been read correctly.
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
    }
}
