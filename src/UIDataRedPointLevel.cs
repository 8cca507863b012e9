using UnityEngine;

public class UIDataRedPointLevel : UIDataBase
{ 
	// 名字
	public string name;
	// skill_limit skill_limit
	public int skill_limit;
	// passive_skill_limit passive_skill_limit
	public int passive_skill_limit;
	// active_servant_limit active_servant_limit
	public int active_servant_limit;
	// daily_limit daily_limit
	public int daily_limit;
	// achievement_limit achievement_limit
	public int achievement_limit;
	// activity_limit activity_limit
	public int activity_limit;
	// skin_limit skin_limit
	public int skin_limit;
	// flash_limit flash_limit
	public int flash_limit;
	// lottery_tip_limit lottery_tip_limit
	public int lottery_tip_limit;
	// equip_reinforce_limit equip_reinforce_limit
	public int equip_reinforce_limit;
	// arena3v3_limit arena3v3_limit
	public int arena3v3_limit;
	// arena_offLine_limit arena_offLine_limit
	public int arena_offLine_limit;
	// task_limit task_limit
	public int task_limit;
	// servant_limit servant_limit
	public int servant_limit;
	// mount_limit mount_limit
	public int mount_limit;
	// wing_limit wing_limit
	public int wing_limit;
	// welfare_sign_in welfare_sign_in
	public int welfare_sign_in;
	// welfare_other welfare_other
	public int welfare_other;
	// welfare_recharge welfare_recharge
	public int welfare_recharge;
	// title_limit title_limit
	public int title_limit;
	// gem_inlay gem_inlay
	public int gem_inlay;
	// battle_limit battle_limit
	public int battle_limit;
	// ChaosWar_limit ChaosWar_limit
	public int ChaosWar_limit;
	// league_skill_limit league_skill_limit
	public int league_skill_limit;
	// camp_limit camp_limit
	public int camp_limit;
	// horcrux_limit horcrux_limit
	public int horcrux_limit;
	/// <summary>
	/// Reads one string then 26 ints in declaration order; this order must match the row's stored
	/// layout, since a swapped or missing read shifts every later field.
	/// </summary>
	override protected bool ReadData()
	{
		// Base fields are read before name, so this call must stay first.
		base.ReadData();
		// name is read with ReadString here, while UIDataBatchAward reads its name with
		// ReadStringByID.
		name = ReadString();
		skill_limit = ReadInt();
		passive_skill_limit = ReadInt();
		active_servant_limit = ReadInt();
		daily_limit = ReadInt();
		achievement_limit = ReadInt();
		activity_limit = ReadInt();
		skin_limit = ReadInt();
		flash_limit = ReadInt();
		lottery_tip_limit = ReadInt();
		equip_reinforce_limit = ReadInt();
		arena3v3_limit = ReadInt();
		arena_offLine_limit = ReadInt();
		task_limit = ReadInt();
		servant_limit = ReadInt();
		mount_limit = ReadInt();
		wing_limit = ReadInt();
		welfare_sign_in = ReadInt();
		welfare_other = ReadInt();
		welfare_recharge = ReadInt();
		title_limit = ReadInt();
		gem_inlay = ReadInt();
		battle_limit = ReadInt();
		ChaosWar_limit = ReadInt();
		league_skill_limit = ReadInt();
		camp_limit = ReadInt();
		// horcrux_limit is read last, so a new column needs its read appended after this one.
		horcrux_limit = ReadInt();
		return true;
	}
}
