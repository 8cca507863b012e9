/*
 * Singleton store for another player's observed data, filled piecemeal by server messages.
 * setDemoPlayerInfo, setExtPropInfo and setFightValue each copy one message and raise their own
 * flag, and is_getAllInfo reports readiness only once a player id is set and every flag, including
 * the public isGetIvtr, is raised. Fight values arrive for both the host and the observed player,
 * and GetCompareInfoByCompareType pairs them entry by entry. Release resets flags and containers
 * before the next observation.
 */
using UnityEngine;

public class UEObserveMan
{
	public long ObservePlayerId;
	/// <summary>
	/// Allocated with 10 slots, both here and in Release.
	/// </summary>
	public UEIvtrItem[] _ivtrItems;
	public bool isGetIvtr=false;
	
	public bool isGetElsePlayerFightValue = false;
	public bool isGetHostPlayerFightValue = false;
	
	public UEHostDef.HostProp ExtProp;
	public DemoPlayerInfo Demoinfo;
	
	public int MaxHP;
	public int MaxMP;
	public string Name;
	public int Power;
	public float fatigue;
	public int level;
	public long leagueId = 0;
	public int leagueCast = 0;
	public int militaryBigLevel;
	public int militarySmallLevel;
	
	public int[] HostPlayerFightValue;
	public int[] ElsePlayerFightValue;
	
	/// <summary>
	/// Raised only by setDemoPlayerInfo and cleared by Release.
	/// </summary>
	private bool isGetInfo = false;
	
	/// <summary>
	/// Protected, so callers go through the static instance returned by Get.
	/// </summary>
	protected UEObserveMan()
	{
		Demoinfo = new DemoPlayerInfo();
		_ivtrItems = new UEIvtrItem[10];
		ExtProp = new UEHostDef.HostProp();
	}
	
	/// <summary>
	/// Each member's ordinal is the index into the fight_values arrays, e.g. ALL is 0 and EQUIP is
	/// 1; COUNT closes the list.
	/// </summary>
	public enum FightPowerCompareType
	{
		ALL,

		EQUIP,
		EQUIP_ESS,
		EQUIP_ENHANCE,
		EQUIP_ADDON,
		EQUIP_SUIT,
		EQUIP_SKILL,
		EQUIP_GENERAL_GROWTH1,
		EQUIP_GENERAL_GROWTH2,
		EQUIP_GENERAL_GROWTH3,
		EQUIP_GENERAL_GROWTH4,
		EQUIP_GENERAL_GROWTH5,

		GEM_ADDON,
		GEM_SKILL,

		SKILL,
		SKILL_SKILL,
		SKILL_BLOOD_PERFUSION,
		SKILL_GENERAL_GROWTH1,
		SKILL_GENERAL_GROWTH2,
		SKILL_GENERAL_GROWTH3,
		SKILL_GENERAL_GROWTH4,
		SKILL_GENERAL_GROWTH5,

		SELF_PROF,

		SELF_SKILL,

		SELF_LEAGUE_SKILL,
		
		SELF_GENERAL_GROWTH1,
		SELF_GENERAL_GROWTH2,
		SELF_GENERAL_GROWTH3,
		SELF_GENERAL_GROWTH4,
		SELF_GENERAL_GROWTH5,

		MOUNT,
		MOUNT_MOUNT,
		MOUNT_EQUIP,
		MOUNT_GENERAL_GROWTH1,
		MOUNT_GENERAL_GROWTH2,
		MOUNT_GENERAL_GROWTH3,
		MOUNT_GENERAL_GROWTH4,
		MOUNT_GENERAL_GROWTH5,

		WING,
		WING_WING,
		WING_GENERAL_GROWTH1,
		WING_GENERAL_GROWTH2,
		WING_GENERAL_GROWTH3,
		WING_GENERAL_GROWTH4,
		WING_GENERAL_GROWTH5,

		SERVANT,
		SERVANT_SERVANT,
		AWAKE_LUCKY,
		SERVANT_GENERAL_GROWTH1,
		SERVANT_GENERAL_GROWTH2,
		SERVANT_GENERAL_GROWTH3,
		SERVANT_GENERAL_GROWTH4,
		SERVANT_GENERAL_GROWTH5,

		HORCRUX,
		HORCRUX_HORCRUX,
		HORCRUX_GENERAL_GROWTH1,
		HORCRUX_GENERAL_GROWTH2,
		HORCRUX_GENERAL_GROWTH3,
		HORCRUX_GENERAL_GROWTH4,
		HORCRUX_GENERAL_GROWTH5,

		MEDAL,
		MEDAL_MEDAL,
		MEDAL_GENERAL_GROWTH1,
		MEDAL_GENERAL_GROWTH2,
		MEDAL_GENERAL_GROWTH3,
		MEDAL_GENERAL_GROWTH4,
		MEDAL_GENERAL_GROWTH5,

		SELF_TITLE,

		ELSE,
		ELSE_GENERAL_GROWTH1,
		ELSE_GENERAL_GROWTH2,
		ELSE_GENERAL_GROWTH3,
		ELSE_GENERAL_GROWTH4,
		ELSE_GENERAL_GROWTH5,
		
		COUNT,
	}
	
	/// <summary>
	/// Holds the host's and the observed player's values for one compare type; both stay 0 when the
	/// type is out of range.
	/// </summary>
	public class CompareInfo
	{
		public int MyFightPower;
		public int OtherFightPower;
	};
	
	//观察到的玩家信息get方法
	static private UEObserveMan mInstance = new UEObserveMan();
	
	public static UEObserveMan Get()
	{
		if (mInstance == null)
			return new UEObserveMan();
		else
			return mInstance;
	}

	//观察到的玩家信息release
	public void Release()
	{
		// Flags and containers are reset, but ObservePlayerId and scalar stats such as Power,
		// level and MaxHP keep their old values until overwritten.
		isGetInfo = false;
		isGetIvtr = false;
		Name = string.Empty;
		Demoinfo = new DemoPlayerInfo();
		_ivtrItems = new UEIvtrItem[10];
		ExtProp = new UEHostDef.HostProp();
		isGetHostPlayerFightValue = false;
		isGetElsePlayerFightValue = false;
		HostPlayerFightValue = null;
		ElsePlayerFightValue = null;
	}

	/// <summary>
	/// Checks run in a fixed order and the first missing part returns false; an ObservePlayerId of
	/// 0 counts as no target.
	/// </summary>
	public bool is_getAllInfo()
	{
		if(ObservePlayerId == 0)
			return false;

		if(!isGetIvtr)
			return false;

		if(!isGetInfo)
			return false;

		if(!ExtProp.IsInited)
			return false;

		if(!isGetHostPlayerFightValue)
			return false;

		if(!isGetElsePlayerFightValue)
			return false;

		return true;
	}

	//观察到的玩家信息
	public void setDemoPlayerInfo(UEGSS2CPlayerInfoForObserve cmd = null)
	{
		// Fills the appearance record and the basic stats from cmd, then marks the info part as
		// received.
		if(Demoinfo == null)
			Demoinfo = new DemoPlayerInfo();
		Demoinfo.pid = 29;
		Demoinfo.gender = cmd.gender;
		Demoinfo.profession = cmd.info.profession;
		Demoinfo.skinId = cmd.info.skinId;
		Demoinfo.effectLvl = cmd.effectlevel;
		Demoinfo.horcruxId = cmd.info.infoState.horcruxId;
		Power = cmd.info.power;
		level = cmd.info.level;
		leagueId = cmd.leagueId;
		leagueCast = cmd.leagueCast;
		militaryBigLevel = cmd.info.title_big_level;
		militarySmallLevel = cmd.info.title_small_level;
		isGetInfo = true;
	}
	
	/// <summary>
	/// A fresh HostProp is built each time, so any property not copied from cmd keeps its default;
	/// MaxHP, MaxMP and fatigue go to this manager's own fields rather than ExtProp. IsInited is
	/// set last to mark the block complete.
	/// </summary>
	public void setExtPropInfo(UEGSS2CPlayerExtProp cmd)
	{
		ExtProp = new UEHostDef.HostProp();
		MaxHP = cmd.maxHp;
		MaxMP = cmd.maxMp;
		ExtProp.maxXP = cmd.maxXp;
		ExtProp.hpGen = cmd.hpGen;
		ExtProp.mpGen = cmd.mpGen;
		ExtProp.xpGen = cmd.xpGen;
		ExtProp.propDmg = cmd.propDmg;
		ExtProp.propDef = cmd.propDef;
		ExtProp.luckHealRate = cmd.luckHealRate;	
		ExtProp.master = cmd.master;		
		ExtProp.resist = cmd.resist;		
		ExtProp.runSpeed = cmd.runSpeed;		
		ExtProp.mountSpeed = cmd.mountSpeed;		
		ExtProp.flySpeed = cmd.flySpeed;	
		ExtProp.attack = cmd.attack;		
		ExtProp.armor = cmd.armor;			
		ExtProp.dmgLow = cmd.dmgLow;			
		ExtProp.dmgHigh = cmd.dmgHigh;		
		ExtProp.def = cmd.def;			
		ExtProp.specDamage = cmd.specDamage;	
		ExtProp.specDefense = cmd.specDefense;	
		ExtProp.dmgRatio = cmd.dmgRatio;		
		ExtProp.critRate = cmd.critRate;		
		ExtProp.critDmgRatio = cmd.critDmgRatio;	
		ExtProp.impairCritRate = cmd.impairCritRate;
		ExtProp.impairCritDmgRatio = cmd.impairCritDmgRatio;
		ExtProp.luckDmgRate = cmd.luckDmgRate;	
		ExtProp.directDmgRate = cmd.directDmgRate;
		ExtProp.expAddon = cmd.expAddon;		
		ExtProp.healAddon = cmd.healAddon;	
		fatigue = cmd.fatigue;
		ExtProp.rout = cmd.rout;            
		ExtProp.block = cmd.block;           
		ExtProp.impale = cmd.impale;	
		ExtProp.fortitude = cmd.fortitude;
		ExtProp.strength = cmd.strength;
		ExtProp.agility = cmd.agility;
		ExtProp.intelligence = cmd.intelligence;
		ExtProp.belief = cmd.belief;
		ExtProp.constitution = cmd.constitution;
		ExtProp.attack_master = cmd.attack_master;
		ExtProp.attack_resist = cmd.attack_resist;
		ExtProp.IsInited = true;
	}
	
	/// <summary>
	/// Routed by player id: a match with the host player fills the host array, anything else the
	/// observed one. The array reference from cmd is kept, not copied.
	/// </summary>
	public void setFightValue(UEGSS2CSendDetailFightValue cmd = null)
	{
		if(cmd.player_id == UEGlobal.GetHostPlayerID())
		{
			isGetHostPlayerFightValue = true;
			HostPlayerFightValue = cmd.fight_values;
		}
		else
		{
			isGetElsePlayerFightValue = true;
			ElsePlayerFightValue = cmd.fight_values;
		}
	}
	
	public CompareInfo GetCompareInfoByCompareType(FightPowerCompareType type)
	{
		CompareInfo info = new CompareInfo();
		
		// An ordinal outside either array returns zeros; e.g. with 5-entry arrays, SKILL (ordinal
		// 14) gives MyFightPower 0 and OtherFightPower 0.
		if((int)type < 0 || (int)type >= HostPlayerFightValue.Length)
		{
			return info;
		}
		
		if((int)type < 0 || (int)type >= ElsePlayerFightValue.Length)
		{
			return info;
		}
		
		info.MyFightPower = HostPlayerFightValue[(int)type];
		info.OtherFightPower = ElsePlayerFightValue[(int)type];
		
		return info;
	}
	
	/// <summary>
	/// True as soon as any entry is positive; an empty array or entries all at or below 0 give
	/// false.
	/// </summary>
	public bool HasElsePlayerFightPower()
	{
		if(ElsePlayerFightValue.Length == 0)
		{
			return false;
		}
		
		for(int i = 0; i < ElsePlayerFightValue.Length; i++)
		{
			if(ElsePlayerFightValue[i] > 0)
			{
				return true;
			}
		}
		
		return false;
	}
}
