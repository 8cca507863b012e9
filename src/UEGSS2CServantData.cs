/*
 * Serializes command 211 as a nested snapshot: a summon slot count, then the servants, the summon
 * entries and the shape ids, each array preceded by its length. ServantInfo and EquipInfo write
 * and read their own fields, and the outer Marshal and UnMarshal call them in turn on the same
 * stream. Each nested type's field order must therefore stay mirrored between its two methods.
 * SUMMON_INFO entries are handled by the type declared on UEGSC2SSummonServant. UnMarshal replaces
 * every array with a new one sized by the count it reads.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 211: the host's servants, the open summon slots, the servants in
/// them and the unlocked shapes. Arrays carry their length first.
/// </summary>
public class UEGSS2CServantData : UEGSCmd
{
    /// <summary>
    /// One servant slot's equipment: the item template, expiry and item data.
    /// </summary>
    public class EquipInfo
    {
        public int slot;
        public uint tid;
        public uint expire;
        /// <summary>
        /// Defaults to an empty array, so a new EquipInfo can be marshalled without setting info.
        /// </summary>
        public byte[] info = new byte[0];

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(slot);
            os.marshal(tid);
            os.marshal(expire);
            // info is wrapped in Octets for writing and read back with unmarshal_bytes; these two
            // calls form a pair, so changing one side needs the other to match.
            os.marshal(new Octets(info));
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            slot = os.unmarshal_int();
            tid = os.unmarshal_uint();
            expire = os.unmarshal_uint();
            info = os.unmarshal_bytes();
        }
    }

    /// <summary>
    /// One activated servant: stars, level, experience, figures, refine factors, skill points and
    /// equipment.
    /// </summary>
    public class ServantInfo
    {
        public uint tid;
        public int star;
        public int level;
        public long exp;
        public int fight_power;
        public int attack;
        public int defence;
        public int hp;
        /// <summary>
        /// The factors start at 1.0f, so a locally built ServantInfo that never sets them sends 1.0
        /// rather than 0.
        /// </summary>
        public float attack_factor = 1.0f;
        public float defence_factor = 1.0f;
        public float hp_factor = 1.0f;
        public uint[] skills = new uint[0];
        public int[] skill_points = new int[0];
        public EquipInfo[] equips = new EquipInfo[0];

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(tid);
            os.marshal(star);
            os.marshal(level);
            os.marshal(exp);
            os.marshal(fight_power);
            os.marshal(attack);
            os.marshal(defence);
            os.marshal(hp);
            os.marshal(attack_factor);
            os.marshal(defence_factor);
            os.marshal(hp_factor);
            // One count covers both skills and skill_points, which are written interleaved as
            // pairs. skill_points must be at least as long as skills, because the same i indexes
            // both. For skills {7, 9} and points {1, 2}, the stream holds 2, 7, 1, 9, 2.
            os.marshal(skills.Length);
            for (int i = 0; i < skills.Length; i++)
            {
                os.marshal(skills[i]);
                os.marshal(skill_points[i]);
            }
            os.marshal(equips.Length);
            for (int i = 0; i < equips.Length; i++)
                equips[i].Marshal(os);
        }

        public void UnMarshal(OctetsStreamLE os)
        {
            tid = os.unmarshal_uint();
            star = os.unmarshal_int();
            level = os.unmarshal_int();
            exp = os.unmarshal_long();
            fight_power = os.unmarshal_int();
            attack = os.unmarshal_int();
            defence = os.unmarshal_int();
            hp = os.unmarshal_int();
            attack_factor = os.unmarshal_float();
            defence_factor = os.unmarshal_float();
            hp_factor = os.unmarshal_float();
            int count = os.unmarshal_int();
            skills = new uint[count];
            skill_points = new int[count];
            for (int i = 0; i < count; i++)
            {
                skills[i] = os.unmarshal_uint();
                skill_points[i] = os.unmarshal_int();
            }
            // The equipment count read from the stream sets the array size directly; a count of 0
            // gives an empty array and no EquipInfo reads.
            equips = new EquipInfo[os.unmarshal_int()];
            for (int i = 0; i < equips.Length; i++)
            {
                equips[i] = new EquipInfo();
                equips[i].UnMarshal(os);
            }
        }
    }

    public int summon_location_num;
    public ServantInfo[] servants = new ServantInfo[0];
    public UEGSC2SSummonServant.SUMMON_INFO[] summons = new UEGSC2SSummonServant.SUMMON_INFO[0];
    public uint[] shapes = new uint[0];

    public UEGSS2CServantData() : base(211) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(summon_location_num);
        // Each servant writes its variable-length block inline, so entries have no fixed size and
        // can only be read one after another.
        os.marshal(servants.Length);
        for (int i = 0; i < servants.Length; i++)
            servants[i].Marshal(os);
        os.marshal(summons.Length);
        for (int i = 0; i < summons.Length; i++)
            summons[i].Marshal(os);
        os.marshal(shapes.Length);
        for (int i = 0; i < shapes.Length; i++)
            os.marshal(shapes[i]);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        summon_location_num = os.unmarshal_int();
        servants = new ServantInfo[os.unmarshal_int()];
        for (int i = 0; i < servants.Length; i++)
        {
            servants[i] = new ServantInfo();
            servants[i].UnMarshal(os);
        }
        summons = new UEGSC2SSummonServant.SUMMON_INFO[os.unmarshal_int()];
        for (int i = 0; i < summons.Length; i++)
        {
            summons[i] = new UEGSC2SSummonServant.SUMMON_INFO();
            summons[i].UnMarshal(os);
        }
        shapes = new uint[os.unmarshal_int()];
        for (int i = 0; i < shapes.Length; i++)
            shapes[i] = os.unmarshal_uint();
    }
}
