/*
 * Declares plain data holders for the host character: a base and a special property set, the full
 * property set, a profession attribute enum and the reputation indexes. The types hold only public
 * fields and no methods, so any logic that fills or reads them lives elsewhere; the arrays in
 * HostProp are created at fixed sizes with each instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostDef
{
    public enum ATTRIB_PROF
    {
        /// <summary>
        /// MAX is the only member, so its value is 0.
        /// </summary>
        MAX,
    }

    public class HostBaseProp
    {
        public int def;
        public int dmg_high;
        public int dmg_low_high;
        public int evade;
        public int hit;
        public int max_hp;
    }

    public class HostProp
    {
        /// <summary>
        /// Starts false, and nothing in this type sets it.
        /// </summary>
        public bool IsInited;
        public long exp;
        public int curXP;
        public int agility;
        public int armor;
        public int attack;
        public int attack_master;
        public int attack_resist;
        public int belief;
        public int block;
        public int constitution;
        public float critDmgRatio;
        public int critRate;
        public int def;
        public int directDmgRate;
        public int dmgHigh;
        public int dmgLow;
        public int dmgRatio;
        public int expAddon;
        public int flySpeed;
        public int fortitude;
        public int healAddon;
        // Until PlayerExtProp fills them, the arrays hold zeros for the entries the property pages
        // read: regeneration in and out of fight, and the five elements.
        public int[] hpGen = new int[2];
        public float impairCritDmgRatio;
        public int impairCritRate;
        public int impale;
        public int intelligence;
        public int luckDmgRate;
        public int luckHealRate;
        /// <summary>
        /// Like propDef, propDmg and resist, this has five entries indexed 0 to 4; index 5 or more
        /// throws IndexOutOfRangeException.
        /// </summary>
        public int[] master = new int[5];
        public int maxXP;
        public int mountSpeed;
        public int mpGen;
        public int[] propDef = new int[5];
        public int[] propDmg = new int[5];
        public int[] resist = new int[5];
        public int rout;
        public int runSpeed;
        public int specDamage;
        public int specDefense;
        public int strength;
        public int xpGen;
    }

    public enum ReputationIndex
    {
        /// <summary>
        /// Values run 0 to 4 in declared order, so reordering or inserting members changes every
        /// stored index.
        /// </summary>
        PLAYER_FEATS,
        PLAYER_MILITARY_EXPLOIT,
        PLAYER_REPU_ADVENTURE_LEVEL,
        PLAYER_REPU_CONTRIBUTION,
        PLAYER_REPU_EFFORT_ALL,
    }

    public class SpecialBaseProp
    {
        public int def;
        public int dmg;
        public int max_hp;
    }
}
