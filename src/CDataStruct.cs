/*
 * Each class here fills its public fields from one fixed-layout binary record, read from a
 * BinaryReader in the order the load_data override lists them. Every array is created at a fixed
 * length when the object is built, and that length sets how many values its loop reads. Moving,
 * adding or dropping a read, or resizing an array, shifts every later field in the record. Struct
 * arrays are filled in place, one field at a time. SYSTEM_MAIL_CONFIG is the one class that
 * creates objects for its array slots. All reads use BinaryReader's little-endian format:
 * ReadInt32, ReadUInt32 and ReadSingle take 4 bytes each, and ReadInt64 takes 8.
 */
using System.IO;

/// <summary>
/// Holds a long flat list of settings. Scalars and fixed-size arrays are mixed in a single record,
/// so load_data must follow the field order exactly, including the reserved slots in the middle and
/// at the end.
/// </summary>
public class SPECIAL_ID_CONFIG : DATA_CONFIG 
{
	public int world_chat_cost_money;
	public int expand_pack_cost_item;
	public int max_pack_size;
	public uint npc_monster_id_default;
	public uint repu_conf_id;
	public uint player_levelexp_conf_id;
	public uint enemy_faction_conf_id;
	/// <summary>
	/// Seven entries, so load_data reads 7 UInt32 values (28 bytes) right after
	/// enemy_faction_conf_id.
	/// </summary>
	public uint[] character_class_conf_id = new uint[7];
	public int default_task_fix_conf_id;
	public int pk_point_decrease;
	public int cost_per_pk_point;
	public uint drop_money_model;
	public int drop_process_time;
	public int money_drop_show_time;
	public int green_drop_show_time;
	public int blue_drop_show_time;
	public int purple_drop_show_time;
	public uint money_pick_fly_effect;
	public uint money_fly_reach_effect;
	public uint servant_stone_born_effect;
	public uint servant_stone_show_effect;
	public uint servant_stone_pick_fly_effect;
	public uint servant_stone_pick_hit_effect;
	/// <summary>
	/// This and the next three arrays each hold 8 entries, and load_data reads them back to back.
	/// That is 32 UInt32 values (128 bytes) in this array order: born, show, pick fly, pick hit.
	/// </summary>
	public uint[] quality_matter_born_effect = new uint[8];
	public uint[] quality_matter_show_effect = new uint[8];
	public uint[] quality_pick_fly_effect = new uint[8];
	public uint[] quality_pick_hit_effect = new uint[8];
	public uint[] login_award_item = new uint[7];
	public int[] auction_deposit_fee = new int[8];
	public uint free_lottery_interval;
	public uint free_lottery_perday;
	public uint free_mount_interval;
	public uint free_mount_perDay;
	public uint vital_buy_conf_id;
	public uint instant_revive_id;
	public int instant_revive_cash;
	public uint quick_goto_cash;
	public uint quick_goto_item_id;
	/// <summary>
	/// The speed fields are read with ReadSingle, so their four bytes are taken as an IEEE float
	/// and not as an integer.
	/// </summary>
	public float playerRunSpeed;
	public float playerBattleRunSpeed;
	public int rename_role_cash;
	public int rename_league_cash;
	public uint wipeout_cost_item;
	public int wipeout_cost_item_num;
	public int reset_normal_instanc_cash_tid;
	public int reset_hero_instance_cash_tid;
	public int reset_hell_instance_cash_tid;
	public int reset_inferno_instance_cash_tid;
	public int buy_pvpladder_cash_tid;
	public int leave_newbie_world_tid;
	public float leave_newbie_x;
	public float leave_newbie_y;
	public float leave_newbie_z;
	/// <summary>
	/// This and effect_require_enhance_lvl hold 20 Int32 each. Changing either length to 21 would
	/// move every field read after it by 4 bytes.
	/// </summary>
	public int[] effect_require_gem_lvl = new int[20];
	public int[] effect_require_enhance_lvl = new int[20];
	public uint refresh_bounty_task_tid;
	public int refresh_bounty_task_cash;
	public int quick_action_lvl_unlock_skin;
	public int quick_action_lvl_active_flash;
	public int quick_action_lvl_active_servant;
	public int quick_action_lvl_unlock_mount;
	public int quick_action_lvl_free_lottery;
	public int quick_action_lvl_upgrade_adventure;
	public int skill_tip_level;
	public int passive_skill_tip_level;
	public int active_servant_tip_level;
	public int daily_tip_level;
	public int achievement_tip_level;
	public int activity_tip_level;
	public int skin_tip_level;
	public int flash_tip_level;
	public int lottery_tip_level;
	public int sacrifice_level;
	public int send_mail_cost_money;
	public int gem_inlay_money;
	public int gem_unlay_money;
	public int flower_item_id;
	public int flower_item_price;
	public int[] send_flowers = new int[4];
	/// <summary>
	/// The name stands as declared. Its 4 floats are read right after send_flowers, so send_flowers
	/// and this array pair up by index 0 to 3.
	/// </summary>
	public float[] senf_flower_discount = new float[4];
	public int send_flower_recv_money;
	public int recv_flower_recv_cash;
	public int[] unlock_effect_required_player_lvl = new int[20];
	
	/// <summary>
	/// A value type, so the array below holds its entries inline. load_data can assign each field
	/// through compensate_exp_info[i] without building a new struct.
	/// </summary>
	public struct ExpCompensate
	{
		public float compensate_exp_ratio;
		public int effort_value;
		public int compensate_exp_item;
		public int compensate_exp_item_num;
	}
	
	/// <summary>
	/// Three entries of 16 bytes each (float, then three Int32), 48 bytes in all. The loop reads
	/// the four fields of each entry before moving to the next entry.
	/// </summary>
	public ExpCompensate[] compensate_exp_info = new ExpCompensate[3];
	
	public struct Activity_Internal
	{
		public int min;
		public float bind_adjust_ratio;
	}
	
	/// <summary>
	/// Four entries of 8 bytes each (Int32 min, then float ratio), 32 bytes in all, read entry by
	/// entry.
	/// </summary>
	public Activity_Internal[] activity_info = new Activity_Internal[4];
	
	public int spread_living_days;
	public int spread_follower_count_max;
	public int spread_follower_level_max;
	public int spread_gift_id;
	public int spread_award_level;
	public int spread_award_tid;
	public int spread_award_count;
	public int extra_altar_award_task_id;
	public int sacrifice_max_help_num;
	public int sacrifice_refresh_interval;
	public int random_store_refresh_interval;
	public int rename_role_item_tid;
	public int wipeout_bounty_task_min_vip_level;
	public int wipeout_bounty_task_cash;
	public int auction_cell_max_num;
	public int refresh_bounty_task_max_times;
	public int enhance_equio_max_times;
	public int mount_equip_unlock_level;
	public int player_duel_level_req;
	public int player_duel_max_time;
	public int instance_open_wait_max_member;
	public int instance_open_wait_min_member;
	public int instance_open_wait_max_time;
	public int use_LeagueWar_ForbidAutoreborn;
	public int use_CampBattle_ForbidAutoreborn;
	public int use_SpecialArean_ForbidAutoreborn;
	public int cross_chat_cost_cash;
	public int home_world_number;
	public int house_number;
	public int cross_base_time;
	public int cross_base_density;
	public int cross_density_decreate;
	public int home_guest_gather_limit;
	public int home_owner_store_limit;
	public int wipeout_bounty_task_item_id;
	public int wipeout_bounty_swap_item_vip;
	public int wipeout_bounty_swap_item_novip;
	public int[] element_wing_tid = new int[5];
	public float cash_effortvalue_ratio;
	public int battle_open_wait_min_member;
	public int battle_dec_time;
	public int battle_player_num;
	public int switch_prof_min_level;
	public int switch_prof_need_item_id;
	public int switch_prof_need_item_count;
	public int[] gem_switch_cost_money = new int[11];
	public int[] lucky_awake_level_name = new int[10];
	public int tower_challenge_min_level;
	public int return_server_valid_begin;
	public int return_role_level_min;
	public int return_server_stage;
	public int init_max_rage;
	public int dec_rage;
	public int player_playing_time;
	public int player_playing_min_level;
	public int servant_equip_enforce_level_max;
	/// <summary>
	/// This slot is still read, between servant_equip_enforce_level_max and player_player_item, to
	/// keep the fields after it aligned.
	/// </summary>
	public int reserved;
	public int player_player_item;
	public int equip_soul_open_max_star;
	public int auction_filter_open_max_quality;
	public int lucky_wheel_temple_id;
	public int servant_equip_enforce_level_min;
	public int servant_equip_enforce_fail_max;
	public int military_title_open_need_level;
	/// <summary>
	/// Thirteen Int32 values, read last. They take up the tail of the record, so fields added to
	/// the class must be read before this loop.
	/// </summary>
	public int[] reserved_int = new int[13];
	
	/// <summary>
	/// Reads every field in declaration order. If the stream ends early, ReadInt32 throws
	/// EndOfStreamException, and the fields read before that point keep their new values.
	/// </summary>
	public override void load_data( BinaryReader br ) 
	{
		world_chat_cost_money = br.ReadInt32();
		expand_pack_cost_item = br.ReadInt32();
		max_pack_size = br.ReadInt32();
		npc_monster_id_default = br.ReadUInt32();
		repu_conf_id = br.ReadUInt32();
		player_levelexp_conf_id = br.ReadUInt32();
		enemy_faction_conf_id = br.ReadUInt32();
		// The loop bound is the array's Length, so the number of values read follows the array
		// size set at declaration.
		for( int i = 0; i < character_class_conf_id.Length; ++ i ) {
			character_class_conf_id[i] = br.ReadUInt32();
		}
		default_task_fix_conf_id = br.ReadInt32();
		pk_point_decrease = br.ReadInt32();
		cost_per_pk_point = br.ReadInt32();
		drop_money_model = br.ReadUInt32();
		drop_process_time = br.ReadInt32();
		money_drop_show_time = br.ReadInt32();
		green_drop_show_time = br.ReadInt32();
		blue_drop_show_time = br.ReadInt32();
		purple_drop_show_time = br.ReadInt32();
		money_pick_fly_effect = br.ReadUInt32();
		money_fly_reach_effect = br.ReadUInt32();
		servant_stone_born_effect = br.ReadUInt32();
		servant_stone_show_effect = br.ReadUInt32();
		servant_stone_pick_fly_effect = br.ReadUInt32();
		servant_stone_pick_hit_effect = br.ReadUInt32();
		for( int i = 0; i < quality_matter_born_effect.Length; ++ i ) {
			quality_matter_born_effect[i] = br.ReadUInt32();
		}
		for( int i = 0; i < quality_matter_show_effect.Length; ++ i ) {
			quality_matter_show_effect[i] = br.ReadUInt32();
		}
		for( int i = 0; i < quality_pick_fly_effect.Length; ++ i ) {
			quality_pick_fly_effect[i] = br.ReadUInt32();
		}
		for( int i = 0; i < quality_pick_hit_effect.Length; ++ i ) {
			quality_pick_hit_effect[i] = br.ReadUInt32();
		}
		for( int i = 0; i < login_award_item.Length; ++ i ) {
			login_award_item[i] = br.ReadUInt32();
		}
		// Signed reads. ReadInt32 and ReadUInt32 both take 4 bytes, so switching one for the other
		// never moves later fields. It only changes how large values come out: bytes FF FF FF FF
		// give -1 as int and 4294967295 as uint.
		for( int i = 0; i < auction_deposit_fee.Length; ++ i ) {
			auction_deposit_fee[i] = br.ReadInt32();
		}
		free_lottery_interval = br.ReadUInt32();
		free_lottery_perday = br.ReadUInt32();
		free_mount_interval = br.ReadUInt32();
		free_mount_perDay = br.ReadUInt32();
		vital_buy_conf_id = br.ReadUInt32();
		instant_revive_id = br.ReadUInt32();
		instant_revive_cash = br.ReadInt32();
		quick_goto_cash = br.ReadUInt32();
		quick_goto_item_id = br.ReadUInt32();
		playerRunSpeed = br.ReadSingle();
		playerBattleRunSpeed = br.ReadSingle();
		rename_role_cash = br.ReadInt32();
		rename_league_cash = br.ReadInt32();
		wipeout_cost_item = br.ReadUInt32();
		wipeout_cost_item_num = br.ReadInt32();
		reset_normal_instanc_cash_tid = br.ReadInt32();
		reset_hero_instance_cash_tid = br.ReadInt32();
		reset_hell_instance_cash_tid = br.ReadInt32();
		reset_inferno_instance_cash_tid = br.ReadInt32();
		buy_pvpladder_cash_tid = br.ReadInt32();
		leave_newbie_world_tid = br.ReadInt32();
		// Three floats read in x, y, z order, 12 bytes in all.
		leave_newbie_x = br.ReadSingle();
		leave_newbie_y = br.ReadSingle();
		leave_newbie_z = br.ReadSingle();
		for( int i = 0; i < effect_require_gem_lvl.Length; ++ i ) {
			effect_require_gem_lvl[i] = br.ReadInt32();
		}
		for( int i = 0; i < effect_require_enhance_lvl.Length; ++ i ) {
			effect_require_enhance_lvl[i] = br.ReadInt32();
		}
		refresh_bounty_task_tid = br.ReadUInt32();
		refresh_bounty_task_cash = br.ReadInt32();
		quick_action_lvl_unlock_skin = br.ReadInt32();
		quick_action_lvl_active_flash = br.ReadInt32();
		quick_action_lvl_active_servant = br.ReadInt32();
		quick_action_lvl_unlock_mount = br.ReadInt32();
		quick_action_lvl_free_lottery = br.ReadInt32();
		quick_action_lvl_upgrade_adventure = br.ReadInt32();
		skill_tip_level = br.ReadInt32();
		passive_skill_tip_level = br.ReadInt32();
		active_servant_tip_level = br.ReadInt32();
		daily_tip_level = br.ReadInt32();
		achievement_tip_level = br.ReadInt32();
		activity_tip_level = br.ReadInt32();
		skin_tip_level = br.ReadInt32();
		flash_tip_level = br.ReadInt32();
		lottery_tip_level = br.ReadInt32();
		sacrifice_level = br.ReadInt32();
		send_mail_cost_money = br.ReadInt32();
		gem_inlay_money = br.ReadInt32();
		gem_unlay_money = br.ReadInt32();
		flower_item_id = br.ReadInt32();
		flower_item_price = br.ReadInt32();
		for( int i = 0; i < send_flowers.Length; ++ i ) {
			send_flowers[i] = br.ReadInt32();
		}
		for( int i = 0; i < senf_flower_discount.Length; ++ i ) {
			senf_flower_discount[i] = br.ReadSingle();
		}
		send_flower_recv_money = br.ReadInt32();
		recv_flower_recv_cash = br.ReadInt32();
		for( int i = 0; i < unlock_effect_required_player_lvl.Length; ++ i ) {
			unlock_effect_required_player_lvl[i] = br.ReadInt32();
		}
		// Struct array elements are variables, so these assignments change the stored entry. The
		// same code over a List of this struct would not compile.
		for( int i = 0; i < compensate_exp_info.Length; ++ i ) {
			compensate_exp_info[i].compensate_exp_ratio = br.ReadSingle();
			compensate_exp_info[i].effort_value = br.ReadInt32();
			compensate_exp_info[i].compensate_exp_item = br.ReadInt32();
			compensate_exp_info[i].compensate_exp_item_num = br.ReadInt32();
		}
		// Each entry takes its Int32 before its float, matching the field order in
		// Activity_Internal.
		for( int i = 0; i < activity_info.Length; ++ i ) {
			activity_info[i].min = br.ReadInt32();
			activity_info[i].bind_adjust_ratio = br.ReadSingle();
		}
	
		spread_living_days = br.ReadInt32();
		spread_follower_count_max = br.ReadInt32();
		spread_follower_level_max = br.ReadInt32();
		spread_gift_id = br.ReadInt32();
		spread_award_level = br.ReadInt32();
		spread_award_tid = br.ReadInt32();
		spread_award_count = br.ReadInt32();
		extra_altar_award_task_id = br.ReadInt32();
		sacrifice_max_help_num = br.ReadInt32();
		sacrifice_refresh_interval = br.ReadInt32();
		random_store_refresh_interval = br.ReadInt32();
		rename_role_item_tid = br.ReadInt32();
		wipeout_bounty_task_min_vip_level = br.ReadInt32();
		wipeout_bounty_task_cash = br.ReadInt32();
		auction_cell_max_num = br.ReadInt32();
		refresh_bounty_task_max_times = br.ReadInt32();
		enhance_equio_max_times = br.ReadInt32();
		mount_equip_unlock_level = br.ReadInt32();
		player_duel_level_req = br.ReadInt32();
		player_duel_max_time = br.ReadInt32();
		instance_open_wait_max_member = br.ReadInt32();
		instance_open_wait_min_member = br.ReadInt32();
		instance_open_wait_max_time = br.ReadInt32();
		use_LeagueWar_ForbidAutoreborn = br.ReadInt32();
		use_CampBattle_ForbidAutoreborn = br.ReadInt32();
		use_SpecialArean_ForbidAutoreborn = br.ReadInt32();
		cross_chat_cost_cash = br.ReadInt32();
		home_world_number = br.ReadInt32();
		house_number = br.ReadInt32();
		cross_base_time = br.ReadInt32();
		cross_base_density = br.ReadInt32();
		cross_density_decreate = br.ReadInt32();
		home_guest_gather_limit = br.ReadInt32();
		home_owner_store_limit = br.ReadInt32();
		wipeout_bounty_task_item_id = br.ReadInt32();
		wipeout_bounty_swap_item_vip = br.ReadInt32();
		wipeout_bounty_swap_item_novip = br.ReadInt32();
		for( int i = 0; i < element_wing_tid.Length; ++ i ) {
			element_wing_tid[i] = br.ReadInt32();
		}
		cash_effortvalue_ratio = br.ReadSingle();
		battle_open_wait_min_member = br.ReadInt32();
		battle_dec_time = br.ReadInt32();
		battle_player_num = br.ReadInt32();
		switch_prof_min_level = br.ReadInt32();
		switch_prof_need_item_id = br.ReadInt32();
		switch_prof_need_item_count = br.ReadInt32();
		for( int i = 0; i < gem_switch_cost_money.Length; ++ i ) {
			gem_switch_cost_money[i] = br.ReadInt32();
		}
		for( int i = 0; i < lucky_awake_level_name.Length; ++ i ) {
			lucky_awake_level_name[i] = br.ReadInt32();
		}
		tower_challenge_min_level = br.ReadInt32();
		return_server_valid_begin = br.ReadInt32();
		return_role_level_min = br.ReadInt32();
		return_server_stage = br.ReadInt32();
		init_max_rage = br.ReadInt32();
		dec_rage = br.ReadInt32();
		player_playing_time = br.ReadInt32();
		player_playing_min_level = br.ReadInt32();
		servant_equip_enforce_level_max = br.ReadInt32();
		reserved = br.ReadInt32();
		player_player_item = br.ReadInt32();
		equip_soul_open_max_star = br.ReadInt32();
		auction_filter_open_max_quality = br.ReadInt32();
        // Read between auction_filter_open_max_quality and servant_equip_enforce_level_min, in
        // that order.
        lucky_wheel_temple_id = br.ReadInt32();
		servant_equip_enforce_level_min = br.ReadInt32();
		servant_equip_enforce_fail_max = br.ReadInt32();
		military_title_open_need_level = br.ReadInt32();
		// The last reads of the record. With all 13 slots read, the reader sits just past this
		// record.
		for( int i = 0; i < reserved_int.Length; ++ i ) {
			reserved_int[i] = br.ReadInt32();
		}
 	}
}

/// <summary>
/// A record of 172 bytes: three 4-byte scalars (12 bytes), then two arrays of 20 Int32 each (80
/// bytes each).
/// </summary>
public class VITAL_BUY_CONFIG : DATA_CONFIG 
{
	public uint vital_buy_item_tid;
	public int vital_add_each_time;
	public int vital_add_max;
	public int[] vital_cash_price = new int[20];
	public int[] vital_item_num = new int[20];
	
	public override void load_data( BinaryReader br )
	{
		vital_buy_item_tid = br.ReadUInt32();
		vital_add_each_time = br.ReadInt32();
		vital_add_max = br.ReadInt32();
		for( int i = 0; i < vital_cash_price.Length; ++ i ) {
			vital_cash_price[i] = br.ReadInt32();
		}
		// Both arrays hold 20 entries, so this loop reads 20 Int32 values into vital_item_num
		// after the 20 prices.
		for( int i = 0; i < vital_cash_price.Length; ++ i ) {
			vital_item_num[i] = br.ReadInt32();
		}
	}
}

/// <summary>
/// Holds a table of 200 Int64 values, 1600 bytes in all.
/// </summary>
public class PLAYER_LEVELEXP_CONFIG : DATA_CONFIG 
{
	public struct LEVEL_EXP
	{
		public long need_exp;
	}
	
	/// <summary>
	/// Index i holds the entry read i-th. Since need_exp is a long, each entry takes 8 bytes.
	/// </summary>
	public LEVEL_EXP[] player_levels = new LEVEL_EXP[200];
	
	public override void load_data( BinaryReader br )
	{
		for( int i = 0; i < player_levels.Length; ++ i ) {
			// ReadInt64 is used to match the long field. ReadInt32 here would read half as many
			// bytes and misalign every later entry.
			player_levels[i].need_exp = br.ReadInt64();
		}
	}
}

/// <summary>
/// A record of 136 bytes: radius (Int32), active_rate (float), then 16 pairs of text_id and rate at
/// 8 bytes each.
/// </summary>
public class TEXT_PACK_CONFIG : DATA_CONFIG 
{
	public struct TEXT
	{
		public uint text_id;
		public float rate;
	}
	
	public int radius;
	public float active_rate;
	/// <summary>
	/// Each slot is filled as a UInt32 id followed by a float, in that order within the pair.
	/// </summary>
	public TEXT[] text_conf = new TEXT[16];
	
	public override void load_data( BinaryReader br )
	{
		radius = br.ReadInt32();
		active_rate = br.ReadSingle();
		for( int i = 0; i < text_conf.Length; ++ i ) {
			text_conf[i].text_id = br.ReadUInt32();
			text_conf[i].rate = br.ReadSingle();
		}
	}
}

/// <summary>
/// A record of 160 bytes: sixteen 4-byte fields, six cost pairs of 8 bytes each, then twelve more
/// 4-byte fields.
/// </summary>
public class ITEM_EXCHANGE_CONFIG : DATA_CONFIG 
{
	public struct COST_ITEM
	{
		public uint id;
		public int count;
	}
	
	public uint item_id;
	public int item_count;
	public uint is_bind;
	public uint is_limited;
	public int reset_type;
	public uint description;
	/// <summary>
	/// Stored as a 4-byte integer in the record but kept as a bool. load_data turns it into true
	/// only when the stored value is exactly 1.
	/// </summary>
	public bool confirm_again;
	public int require_player_level_min;
	public int require_player_level_max;
	public uint prof_mask;
	public int require_fight_power;
	public uint require_exchanged;
	public uint require_task;
	public uint mutex_task;
	public uint require_repu;
	public int require_repu_value;
	/// <summary>
	/// Six pairs, each read as a UInt32 id and then an Int32 count.
	/// </summary>
	public COST_ITEM[] cost_items = new COST_ITEM[6];
	public int cost_money;
	public int cost_bindcash;
	public int cost_cash;
	public uint cost_repu;
	public int cost_repu_value;
	public int cost_store_exp;
	public int unlock_need_league_lvl;
	public uint unlock_need_league_repu_id;
	public int unlock_need_league_repu_val;
	public int unlock_need_league_limit;
	public uint pack_exchange;
	public int tower_layer;
        
	public override void load_data( BinaryReader br )
	{
		item_id = br.ReadUInt32();
		item_count = br.ReadInt32();
		is_bind = br.ReadUInt32();
		is_limited = br.ReadUInt32();
		reset_type = br.ReadInt32();
		description = br.ReadUInt32();
		// The comparison is with 1 only: a stored 1 gives true, while 0 or 2 both give false.
		confirm_again = br.ReadUInt32() == 1;
		require_player_level_min = br.ReadInt32();
		require_player_level_max = br.ReadInt32();
		prof_mask = br.ReadUInt32();
		require_fight_power = br.ReadInt32();
		require_exchanged = br.ReadUInt32();
		require_task = br.ReadUInt32();
		mutex_task = br.ReadUInt32();
		require_repu = br.ReadUInt32();
		require_repu_value = br.ReadInt32();
		for( int i = 0; i < cost_items.Length; ++ i ) {
			cost_items[i].id = br.ReadUInt32();
			cost_items[i].count = br.ReadInt32();
		}
		cost_money = br.ReadInt32();
		cost_bindcash = br.ReadInt32();
		cost_cash = br.ReadInt32();
		cost_repu = br.ReadUInt32();
		cost_repu_value = br.ReadInt32();
		cost_store_exp = br.ReadInt32();
		unlock_need_league_lvl = br.ReadInt32();
		unlock_need_league_repu_id = br.ReadUInt32();
		unlock_need_league_repu_val = br.ReadInt32();
		unlock_need_league_limit = br.ReadInt32();
        pack_exchange = br.ReadUInt32();
		tower_layer = br.ReadInt32();
	}
	
}

// refine addon 
public class REFINE_ADDON_CONFIG : DATA_CONFIG
{
	/// <summary>
	/// A record of ten 4-byte fields, 40 bytes. low, high and param are floats, and the rest are
	/// integers.
	/// </summary>
	public uint desc_text;
	public uint icon_path;
	public uint prop_type;
	public uint prop_set;
	public float low;
	public float high;
	public int diff;
	public int combat;
	public float param;
	public int reserve;

	public override void load_data( BinaryReader br )
	{
		desc_text = br.ReadUInt32();
		icon_path = br.ReadUInt32();
		prop_type = br.ReadUInt32();
		prop_set = br.ReadUInt32();
		low = br.ReadSingle();
		high = br.ReadSingle();
		diff = br.ReadInt32();
		combat = br.ReadInt32();
		param = br.ReadSingle();
		reserve = br.ReadInt32();
	}
}

/// <summary>
/// A record of 196 bytes: the num field, then 24 pairs of an Int32 and a float.
/// </summary>
public class REFINE_STORAGE_CONFIG : DATA_CONFIG
{
	public struct PROP
	{
		public int id_tmpl;
		public float rate_tmpl;
	};
	
	/// <summary>
	/// Read before the table. The loop below still reads all 24 entries, whatever num holds.
	/// </summary>
	public int num;
	public PROP[] packages = new PROP[24];
	
	public override void load_data( BinaryReader br )
	{
		num = br.ReadInt32();
		// The loop bound is packages.Length (24), not num, so the bytes read stay the same for any
		// num.
		for( int i = 0; i < packages.Length; ++ i ) {
			packages[i].id_tmpl = br.ReadInt32();
			packages[i].rate_tmpl = br.ReadSingle();
		}
	}
}

/// <summary>
/// A record of 76 bytes: three UInt32 text fields, five item pairs of 8 bytes each, then six 4-byte
/// fields.
/// </summary>
public class SYSTEM_MAIL_CONFIG : DATA_CONFIG
{
    /// <summary>
    /// A reference type, unlike the structs in the other classes. Its array slots start out null
    /// and need an object before their fields can be set.
    /// </summary>
    public class Item
    {
        public uint item_id;
        public int item_count;
    }

	public uint sender_text_id;
	public uint title_text_id;
	public uint content;
	/// <summary>
	/// Holds null references until load_data runs. Each call then puts five new Item objects in it.
	/// </summary>
	public Item[] items = new Item[5];
	public int money;
	public int bind_cash;
	public int exp;
	public int base_exp;
    public int exp_ratio_cfg_id;
    public uint hint_text_id;
	
	public override void load_data( BinaryReader br )
	{
        sender_text_id = br.ReadUInt32();
        title_text_id = br.ReadUInt32();
        content = br.ReadUInt32();
		for( int i = 0; i < items.Length; ++ i ) {
            // Without this new Item, setting item_id would throw NullReferenceException, because
            // the slot starts as null.
            items[i] = new Item();
			items[i].item_id = br.ReadUInt32();
			items[i].item_count = br.ReadInt32();
		}
		money = br.ReadInt32();
		bind_cash = br.ReadInt32();
		exp = br.ReadInt32();
		base_exp = br.ReadInt32();
		exp_ratio_cfg_id = br.ReadInt32();
        hint_text_id = br.ReadUInt32();
	}
}

/// <summary>
/// A record of 240 bytes: six Int32 scores, 4 monster entries of 16 bytes each, 4 mine entries of
/// 12 bytes each, then the experience block of 32 bytes, 5 award pairs and 4 batch pairs.
/// </summary>
public class BATTLE_FIELD_CONFIG : DATA_CONFIG
{
	public int instance_id;
	public int win_score;
	public int killer_score;
	public int killer_faction_score;
	public int assist_score;
	public int assist_faction_score;

	/// <summary>
	/// Filled in this order: Int32 tid, float coefficient, then two Int32 scores. Each entry takes
	/// 16 bytes.
	/// </summary>
	public struct monster_info
	{
		public int monster_tid;
		public float damage_monster_coef;
		public int kill_monster_score;
		public int kill_monster_faction_score;
	}

	/// <summary>
	/// Four entries read back to back, 64 bytes, before any mine data.
	/// </summary>
	public monster_info[] monster_infos = new monster_info[4];

	public struct mine_info
	{
		public int mine_tid;
		public int gather_mine_score;
		public int gather_mine_faction_score;
	}

	/// <summary>
	/// Four entries of three Int32 each, 48 bytes in all.
	/// </summary>
	public mine_info[] mine_infos = new mine_info[4];

	/// <summary>
	/// The only 8-byte scalar in this record. load_data reads it with ReadInt64 to keep the fields
	/// after it aligned.
	/// </summary>
	public long base_exp;
	public int exp_fix_config;
	public float win_exp_coef;
	public float lose_exp_coef;
	public float win_item_coef;
	public float lose_item_coef;
	public int award_item_tid;

	public struct award_info
	{
		public int threshold;
		public int award_item_num;
	}

	/// <summary>
	/// Five pairs of Int32, read threshold first and then award_item_num.
	/// </summary>
	public award_info[] award_infos = new award_info[5];

	public struct batch_info
	{
		public int level;
		public float coef;
	}

	/// <summary>
	/// Four pairs, each an Int32 level followed by a float coef, 32 bytes in all. These are the
	/// last reads of the record.
	/// </summary>
	public batch_info[] batch_infos = new batch_info[4];

	/// <summary>
	/// The blocks are read in declaration order. Each struct loop writes its fields in place
	/// through the array index.
	/// </summary>
	public override void load_data( BinaryReader br )
	{
		instance_id = br.ReadInt32();
		win_score = br.ReadInt32();
		killer_score = br.ReadInt32();
		killer_faction_score = br.ReadInt32();
		assist_score = br.ReadInt32();
		assist_faction_score = br.ReadInt32();
		
		for( int i = 0; i < monster_infos.Length; ++ i ) {
			monster_infos[i].monster_tid = br.ReadInt32();
			monster_infos[i].damage_monster_coef = br.ReadSingle();
			monster_infos[i].kill_monster_score = br.ReadInt32();
			monster_infos[i].kill_monster_faction_score = br.ReadInt32();
		}
		
		for( int i = 0; i < mine_infos.Length; ++ i ) {
			mine_infos[i].mine_tid = br.ReadInt32();
			mine_infos[i].gather_mine_score = br.ReadInt32();
			mine_infos[i].gather_mine_faction_score = br.ReadInt32();
		}
		
		// Taken right after the mine table. This one 8-byte read comes before the four 4-byte
		// coefficients.
		base_exp = br.ReadInt64();
		exp_fix_config = br.ReadInt32();
		win_exp_coef = br.ReadSingle();
		lose_exp_coef = br.ReadSingle();
		win_item_coef = br.ReadSingle();
		lose_item_coef = br.ReadSingle();
		award_item_tid = br.ReadInt32();
		
		for( int i = 0; i < award_infos.Length; ++ i ) {
			award_infos[i].threshold = br.ReadInt32();
			award_infos[i].award_item_num = br.ReadInt32();
		}
		
		for( int i = 0; i < batch_infos.Length; ++ i ) {
			batch_infos[i].level = br.ReadInt32();
			batch_infos[i].coef = br.ReadSingle();
		}
	}
}

/// <summary>
/// A record of 116 bytes: twenty-nine 4-byte fields. summon_range is the only float, and the rest
/// are signed or unsigned integers.
/// </summary>
public class SUMMON_MONSTER_NPC_PACK_CONFIG : DATA_CONFIG
{
	public uint monster_npc_pack_id;
	public int num;
	public int level_mode;
	public int exist_time;
	public float summon_range;
	public int summon_range_type;
	public int summon_range_angle;
	public int follow_on_summon;
	public int unsummon_on_logout;
	public int follow_attack;
	public int exclusive_mode;
	public uint is_exclusively_visible;
	public uint is_show_master_name;
	public uint link_aggro_to_master;
	public uint link_kill_to_master;
	public uint link_pk_mode_to_master;
	public uint link_combo_to_master;
	public uint summon_master_cast_skill;
	public int summon_master_cast_level;
	public uint is_summon_to_specific_pos;
	public int summon_category;
	public int summon_direction_type;
	public int summon_angle;
	public uint is_show_extra_ui;
	public int extra_ui_skill_id;
	public int extra_ui_icon;
	
	public uint is_icon_affects_policy;
	public uint summon_prop_inherit_mask;
	public uint summon_param_inherit_servant_id;

	/// <summary>
	/// Reads the fields in declaration order. The last three reads come after extra_ui_icon,
	/// matching the field layout.
	/// </summary>
	public override void load_data( BinaryReader br )
	{
		monster_npc_pack_id = br.ReadUInt32();
		num = br.ReadInt32();
		level_mode = br.ReadInt32();
		exist_time = br.ReadInt32();
		summon_range = br.ReadSingle();
		summon_range_type = br.ReadInt32();
		summon_range_angle = br.ReadInt32();
		follow_on_summon = br.ReadInt32();
		unsummon_on_logout = br.ReadInt32();
		follow_attack = br.ReadInt32();
		exclusive_mode = br.ReadInt32(); 
		is_exclusively_visible = br.ReadUInt32();
		is_show_master_name = br.ReadUInt32();
		link_aggro_to_master = br.ReadUInt32();
		link_kill_to_master = br.ReadUInt32();
		link_pk_mode_to_master = br.ReadUInt32();
		link_combo_to_master = br.ReadUInt32();
		summon_master_cast_skill= br.ReadUInt32();
		summon_master_cast_level = br.ReadInt32();
		is_summon_to_specific_pos = br.ReadUInt32(); 
		summon_category = br.ReadInt32();
		summon_direction_type = br.ReadInt32();
		summon_angle = br.ReadInt32();
		is_show_extra_ui = br.ReadUInt32();
		extra_ui_skill_id = br.ReadInt32();
		extra_ui_icon = br.ReadInt32();
		
		is_icon_affects_policy = br.ReadUInt32();
		summon_prop_inherit_mask = br.ReadUInt32();
		summon_param_inherit_servant_id = br.ReadUInt32();
	}
}

/// <summary>
/// A record of five 4-byte fields, 20 bytes. summon_range is read as a float.
/// </summary>
public class SUMMON_MINE_PACK_CONFIG : DATA_CONFIG
{
	public uint	mine_pack_id;
	public int num;
	public int exist_time;
	public float summon_range;
	public int unsummon_on_logout;
	
	public override void load_data( BinaryReader br )
	{
		mine_pack_id = br.ReadUInt32();
		num = br.ReadInt32();
		exist_time = br.ReadInt32();
		summon_range = br.ReadSingle();
		unsummon_on_logout = br.ReadInt32();
	}
}

/// <summary>
/// Holds a table of 32 Int32 values, 128 bytes.
/// </summary>
public class SUMMON_CATEGORY_CONFIG : DATA_CONFIG
{
	public int[]	max_count = new int[32];
	/// <summary>
	/// Fills all 32 slots in index order. An input shorter than 128 bytes ends in
	/// EndOfStreamException, with the slots read before that already filled.
	/// </summary>
	public override void load_data( BinaryReader br )
	{
		for( int i = 0; i < max_count.Length; ++ i )
		{
			max_count[i] = br.ReadInt32();
		}
	}
}
