using BelraVex;

public partial class UENetDef
{
	// No role: the role id of system chat lines.
	public const long INVALIDE_ROLE_ID = -1L;

	// Link protocols handled outside the protocol handler table.
	public enum ProtocolTypes
	{
		GAME_DATA_SEND = GNET.LineData.PROTOCOL_TYPE
	}

	public enum TeamLeaveReasonIndex
	{
		TLRI_MemberLeave,
		TLRI_TeamLeaderKickOff,
		TLRI_TeamDiss,
		TLRI_TeamGone
	}

	public enum TeamNotifyType
	{
		TNT_already_in_team,
		TNT_team_is_full,
		TNT_host_reply
	}

	// The player's binding by the name DlgChaosMaze uses: None is no binding (E_BIND_MODE_NORMAL).
	public static class PlayerBindMode
	{
		public const E_BIND_MODE None = E_BIND_MODE.E_BIND_MODE_NORMAL;
	}

	// Fatigue levels from which fatigue is cleared automatically.
	public enum PlayerFatigueLevel
	{
		ONESECOND = 1
	}

	/// <summary>
	/// Object ids carry their kind in bits 56–62 (see OBJECTFLAG_ALL); a player id has all of those
	/// bits clear.
	/// </summary>
	public const long OBJPREFLAG_PLAYER = 0L;
	/// <summary>
	/// 1 &lt;&lt; 56, so kind code 1 in the id's top byte.
	/// </summary>
	public const long OBJPREFLAG_NPC = 72057594037927936L;
	public const long OBJPREFLAG_MATTER = 144115188075855872L;
	public const long OBJPREFLAG_SUBOBJ = 216172782113783808L;
	public const long OBJPREFLAG_DYNBLD = 288230376151711744L;
	/// <summary>
	/// 0x7F00000000000000, which covers bits 56–62. Bit 63 is outside the mask, so it never changes
	/// which kind an id tests as.
	/// </summary>
	public const long OBJECTFLAG_ALL = 9151314442816847872L;
	/// <summary>
	/// Ids at or below this value test false in every Is*ID check, even though their kind bits are
	/// zero.
	/// </summary>
	public const long ID_SPACE_START = 4096L;
	public static bool IsPlayerID(long id)
	{
		// Because the player kind code is zero, any id above 4096 with no kind bits set counts as
		// a player.
		return id > ID_SPACE_START && (id & OBJECTFLAG_ALL) == 0L;
	}
	public static bool IsNPCID(long id)
	{
		return id > ID_SPACE_START && (id & OBJECTFLAG_ALL) == OBJPREFLAG_NPC;
	}
	public static bool IsMatterID(long id)
	{
		return id > ID_SPACE_START && (id & OBJECTFLAG_ALL) == OBJPREFLAG_MATTER;
	}
	public static bool IsSubObjID(long id)
	{
		return id > ID_SPACE_START && (id & OBJECTFLAG_ALL) == OBJPREFLAG_SUBOBJ;
	}
	public static bool IsDynBldID(long id)
	{
		return id > ID_SPACE_START && (id & OBJECTFLAG_ALL) == OBJPREFLAG_DYNBLD;
	}
	/// <summary>
	/// The low 12 bits are independent flags. Bits 12–15 hold a SPECIAL_MOVE value packed by
	/// SetSpecialMove.
	/// </summary>
	public class MOVE_FLAG
	{
		public const ushort MOVE_NONE = 0;
		public const ushort MOVE_STARTJUMP = 1;
		public const ushort MOVE_JUMPING = 2;
		public const ushort MOVE_JUMPLAND = 4;
		public const ushort MOVE_NO_OPERATE = 8;
		public const ushort MOVE_START = 16;
		public const ushort MOVE_STOP = 32;
		public const ushort MOVE_NOTIFYPOS = 64;
		public const ushort MOVE_PATHMOVE = 128;
		public const ushort MOVE_NPCRETURN = 256;
		public const ushort MOVE_NO_TRACE_GROUND = 512;
		public const ushort MOVE_MANUAL = 1024;
		public const ushort MOVE_RESERVED_3 = 2048;
		/// <summary>
		/// Only SPECIAL_MOVE values 0–15 survive the round trip, because higher bits are shifted
		/// out of the ushort. For example, flag 0x0030 (START|STOP) with spmove 3 becomes 0x3030.
		/// </summary>
		public static void SetSpecialMove(ref ushort flag, BelraVex.SPECIAL_MOVE spmove)
		{
			ushort num = (ushort)spmove;
			num = (ushort)((int)num << 12);
			// Clearing the old special-move nibble first stops the new value from being ORed over
			// the previous one.
			flag = ((ushort)((int)flag & 4095));
			flag = (ushort)((int)flag | (int)num);
		}
		public static BelraVex.SPECIAL_MOVE GetSpecialMove(ushort flag)
		{
			// Shifting right by 12 leaves only the nibble, so no extra mask is needed.
			ushort num = (ushort)(flag >> 12);
			return (BelraVex.SPECIAL_MOVE)num;
		}
	}
	/// <summary>
	/// GP_DAMAGE_SKILL is zero, so it can't be tested as a bit. The other values are single bits
	/// that can be combined.
	/// </summary>
	public enum GP_DAMAGE_FLAG
	{
		GP_DAMAGE_SKILL,
		GP_DAMAGE_IMMUNE,
		GP_DAMAGE_MISS,
		GP_DAMAGE_CRIT = 4,
		GP_DAMAGE_INVINCIBLE = 8,
		GP_DAMAGE_PIERCE = 16,
		GP_DAMAGE_SHIELD = 32,
		GP_DAMAGE_MOVE = 64,
		GP_DAMAGE_BLOCK = 128
	}
	public enum CONTROLLED_TYPE
	{
		CONTROLLED_NONE = -1,
		CONTROLLED_BEATBACK,
		CONTROLLED_MOVE
	}
	public enum BATTLE_CAMP
	{
		NONE,
		INVADER,
		DEFENDER
	}
	public enum GP_SESSION_TYPE
	{
		GP_SESSION_NULL,
		GP_SESSION_LOOT,
		GP_SESSION_USE_ITEM,
		GP_SESSION_EMOTE,
		GP_SESSION_GATHER,
		GP_SESSION_ENCHANT,
		GP_SESSION_SERVICE,
		GP_SESSION_ATTACK,
		GP_SESSION_PET,
		GP_SESSION_KNOCKBACK,
		GP_SESSION_PRODUCE,
		GP_SESSION_ONLINE_XIULIAN,
		GP_SESSION_ROB_ESCORT,
		GP_SESSION_EQUIP,
		GP_SESSION_COUNT
	}
	public class OBJ_STATE
	{
		public const ulong STATE_ZOMBIE = 1uL;
		public const ulong STATE_CHANGED = 2uL;
		public const ulong STATE_EMOTE = 4uL;
		public const ulong STATE_SNEAK = 8uL;
		public const ulong STATE_IN_PVP_COMBAT = 16uL;
		public const ulong STATE_HORCRUX = 32uL;
		public const ulong STATE_INVADER = 64uL;
		public const ulong STATE_RED_NAME = 128uL;
		public const ulong STATE_IN_DUEL_MODE = 256uL;
		public const ulong STATE_FORBIDSELECTED = 512uL;
		public const ulong STATE_BATTLE_OFFENSE = 1024uL;
		public const ulong STATE_BATTLE_DEFENCE = 2048uL;
		public const ulong STATE_FLY = 4096uL;
		public const ulong STATE_MOUNT = 8192uL;
		public const ulong STATE_DART = 16384uL;
		public const ulong STATE_IN_BIND = 32768uL;
		public const ulong STATE_TEAM = 65536uL;
		public const ulong STATE_TEAMLEADER = 131072uL;
		public const ulong STATE_RAID = 262144uL;
		public const ulong STATE_RAIDLEADER = 524288uL;
		public const ulong STATE_LEAGUE = 1048576uL;
		public const ulong STATE_TITLE = 2097152uL;
		public const ulong STATE_SPOUSE = 4194304uL;
		public const ulong STATE_LEAGUE_WAR = 8388608uL;
		public const ulong STATE_WING = 16777216uL;
		public const ulong STATE_EFFECT = 33554432uL;
		public const ulong STATE_GAMEMASTER = 67108864uL;
		public const ulong STATE_CROSS = 134217728uL;
		public const ulong STATE_ROOT = 268435456uL;
		public const ulong STATE_SLIENT = 536870912uL;
		public const ulong STATE_MELEE = 1073741824uL;
		public const ulong STATE_IDLE = 2147483648uL;
		public const ulong STATE_DYING = 4294967296uL;
		public const ulong STATE_FLOATING = 8589934592uL;
		public const ulong STATE_FORBID_SELECTED = 17179869184uL;
		public const ulong STATE_AGGRESSIVE = 68719476736uL;
		public const ulong STATE_HOOK = 137438953472uL;
		public const ulong STATE_SERVANT = 274877906944uL;
		public const ulong STATE_PATHMOVE = 549755813888uL;
		public const ulong STATE_NPC_MERCENARY = 1099511627776uL;
		public const ulong STATE_NPC_EXCLUSIVE = 2199023255552uL;
		public const ulong STATE_NPC_PET = 4398046511104uL;
		public const ulong STATE_NPC_NAME = 8796093022208uL;
		public const ulong STATE_NPC_FORCE_MOVE = 281474976710656uL;
		public const ulong STATE_NPC_AFFIX = 562949953421312uL;
		public const ulong STATE_CORPSE = 1125899906842624uL;
		public const ulong STATE_NPC_BORN_PROTECT = 2251799813685248uL;
		public const ulong STATE_LEAGUE_WAR_SCORE = 1152921504606846976uL;
		public const ulong STATE_VIP = 2305843009213693952uL;
		public const ulong STATE_SHIELD = 4611686018427387904uL;
		/// <summary>
		/// Bit 63 needs the ulong type; it would not fit in a signed long constant.
		/// </summary>
		public const ulong TATE_EXTRA = 9223372036854775808uL;
	}
	public enum SPEC_STATE
	{
		DYING,
		FLOATING,
		LEAGUE_WAR,
		DART,
		COMBAT,
		LEAGUE_WAR_SCORE
	}
	public enum MoneyChangeReason
	{
		MONEY_CHANGE_REASON_UNKNOWN,
		MONEY_CHANGE_REASON_KILLMONSTER,
		MONEY_CHANGE_REASON_PICKUP,
		MONEY_CHANGE_REASON_RESETPK,
		MONEY_CHANGE_REASON_TASK,
		MONEY_CHANGE_REASON_LEARN_SKILL,
		MONEY_CHANGE_REASON_REINFORCE,
		MONEY_CHANGE_REASON_EQUIP_COMPOSE,
		MONEY_CHANGE_REASON_EQUIP_DECOMPOSE,
		MONEY_CHANGE_REASON_REFINE,
		MONEY_CHANGE_REASON_INSTANCE,
		MONEY_CHANGE_REASON_MAIL,
		MONEY_CHANGE_REASON_AUCTION_SHELF_FEE,
		MONEY_CHANGE_REASON_CREATE_LEAGUE,
		MONEY_CHANGE_REASON_LUCKY_DRAW,
		MONEY_CHANGE_REASON_LUCKY_DRAW_PRIZE,
		MONEY_CHANGE_REASON_INSTANCE_WIPEOUT,
		MONEY_CHANGE_REASON_MOUNT_TRAIN,
		MONEY_CHANGE_REASON_MOUNT_UPGRADE,
		MONEY_CHANGE_REASON_MOUNT_UNLOCK,
		MONEY_CHANGE_REASON_SERVANT_UNLOCK,
		MONEY_CHANGE_REASON_MIDAS,
		MONEY_CHANGE_REASON_ITEM_TO_MONEY,
		MONEY_CHANGE_REASON_TXN,
		MONEY_CHANGE_REASON_WING_TRAIN,
		MONEY_CHANGE_REASON_WING_UPGRADE,
		MONEY_CHANGE_REASON_ACTIVITY,
		MONEY_CHANGE_REASON_PLAYER_EXCHANGE,
		MONEY_CHANGE_REASON_PAY_ARENA_TICKET,
		MONEY_CHANGE_REASON_GIFT_CARD,
		MONEY_CHANGE_REASON_MAIL_FAX,
		MONEY_CHANGE_REASON_SEND_FLOWERS,
		MONEY_CHANGE_REASON_VIP_GIFT
	}
	public class MATTER_TYPE
	{
		public const ushort MINE = 0;
		public const ushort DYNOBJ = 1;
		public const ushort ITEM = 2;
		public const ushort TRANSMIT = 4;
		public const ushort LOOT = 8;
		public const ushort MONEY = 16;
		public const ushort BATTLE_FLAG = 32;
		public const ushort LEAGUE_WAR_FLAG = 64;
	}
	public class MATTER_OWNER
	{
		public const byte SINGLE = 0;
		public const byte TEAM = 1;
		public const byte TEAM_MEM = 2;
	}
	public class NPCSevType
	{
		public const ushort TRANSMIT = 1;
	}
	public class WorldType
	{
		public const byte INVALID_WORLD = 0;
		public const byte GLOBAL_WORLD = 1;
		public const byte INSTANCE = 2;
		public const byte PVPLADDER_SCENE = 3;
		public const byte ARENA3V3 = 4;
		public const byte BATTLE = 5;
		public const byte CHAORSWAR = 6;
		public const byte HOME = 7;
		public const byte BLOOD_ARENA = 8;
		public const byte CAMP_BATTLE = 9;
		public const byte PLAYER_TRANSFORM = 10;
		/// <summary>
		/// INSTANCE_END and LEAGUE_WAR_SCENE share the value 11, so a switch on this byte cannot
		/// have a case for both.
		/// </summary>
		public const byte INSTANCE_END = 11;
		public const byte LEAGUE_WAR_SCENE = 11;
		public const byte LEAGUE_BASE = 12;
		public const byte LEAGUE_GAME = 13;
		public const byte SINGLE_CHALLENGE = 14;
		public const byte PESONAL_CONTEST = 15;
		public const byte CHAOS_MAZE = 16;
		public const byte MAX = 10;
	}
	public class EC_CASTSKILL_EXTRAMASK
	{
		public const byte EC_CASTSKILL_EXTRAMASK_NONE = 0;
		public const byte EC_CASTSKILL_EXTRAMASK_TARGET_FIRST = 1;
		public const byte EC_CASTSKILL_EXTRAMASK_NEED_ADJUSTDIST = 2;
	}
	public class PVP_MASK
	{
		/// <summary>
		/// These are bit masks. PVPMASK_ALL (15) is the OR of the four masks above it.
		/// </summary>
		public static readonly sbyte PVPMASK_NONE;
		public static readonly sbyte PVPMASK_WHITE = 1;
		public static readonly sbyte PVPMASK_RED = 2;
		public static readonly sbyte PVPMASK_TEAM = 4;
		public static readonly sbyte PVPMASK_LEAGUE = 8;
		public static readonly sbyte PVPMASK_ALL = 15;
	}
	public class PVP_ATTACK_MODEL
	{
		/// <summary>
		/// The fields are static readonly, not const, so their values come from PVP_MASK at type
		/// initialization.
		/// </summary>
		public static readonly sbyte PVPMODEL_JUSTICE = UENetDef.PVP_MASK.PVPMASK_RED;
		/// <summary>
		/// 15 &amp; ~4 &amp; ~8 = 3, which is WHITE|RED and excludes the team and league masks.
		/// </summary>
		public static readonly sbyte PVPMODEL_CONSORTIA = (sbyte)(UENetDef.PVP_MASK.PVPMASK_ALL & ~UENetDef.PVP_MASK.PVPMASK_TEAM & ~UENetDef.PVP_MASK.PVPMASK_LEAGUE);
	}
	public enum ChatChannel
	{
		INVALID,
		WORLD,
		TEAM,
		BATTLE,
		LEAGUE,
		FIGHT,
		BROADCAST,
		SYSTEM,
		LOCAL,
		CHAOS_WAR,
		CROSS,
		WHISPER,
		TRADE,
		VIP_WORLD,
		VIP,
		FRIEND,
		TEMP_FRIEND,
		COUNT
	}
	public enum FRIEND_STATUS
	{
		FRIEND_ST_ADDEDBYRESPONDER,
		FRIEND_ST_ADDEDTOBLACK,
		FRIEND_ST_ONLINENOTICE,
		FRIEND_ST_ISADDREQUESTOR,
		FRIEND_ST_OBSERVED
	}
	public class COOL_TIME
	{
		public const int CT_NULL = 0;
		public const int CT_QUERY_OTHER_EQUIP = 1;
		public const int CT_CHAT_WORLD = 2;
		public const int CT_VIP_CHAT_WOLRD = 3;
		public const int CT_VIPCHAT = 4;
		public const int CT_TEAM_RELATION = 5;
		public const int CT_FLY = 6;
		public const int CT_TRANSFORM = 7;
		public const int CT_SUMMON_SERVANT = 8;
		public const int CT_SWITCH_BACK_KILLING_MODE = 9;
		public const int CT_SORT_BACKPACK = 10;
		public const int CT_SORT_BACKPACK2 = 11;
		public const int CT_EXCHANGE_ITEM_SERVICE = 12;
		public const int CT_MOUNT_TRAIN = 13;
		public const int CT_MOUNT_UPGRADE = 14;
		public const int CT_BACK_TOWN = 15;
		public const int CT_TIMESTAMP = 16;
		public const int CT_PVPLADDER_DATA = 17;
		public const int CT_WING_TRAIN = 18;
		public const int CT_WING_UPGRADE = 19;
		public const int CT_RELEASE_SACRIFICE_HELP = 20;
		public const int CT_RELEASE_GOTO_COUPLE = 21;
		public const int CT_CHAT_CROSS = 22;
		public const int CT_RAGE_ATTACKDER = 23;
		public const int CT_RAGE_DEFENDER = 24;
		public const int CT_REPORT_CLIENT = 25;
		public const int CT_REPORT_CLIENT2 = 26;
		public const int CT_USE_ITEM = 27;
		/// <summary>
		/// Fixed cool-down ids stay below CT_MAX. Ids from CT_SKILL_START upward form a separate
		/// range.
		/// </summary>
		public const int CT_MAX = 100;
		public const int CT_SKILL_START = 1024;
	}
	public enum LOGOUT_TYPE
	{
		LOGOUT_CLIENT_FORCE = -1,
		LOGOUT_FULL,
		LOGOUT_HALF
	}
	public enum Plantform_MSG_NOTIFY_TYPE
	{
		TEAM_MSG_APPLY = 1,
		TEAM_MSG_INVITE,
		TEAM_MSG_INVITENOTIFY,
		TEAM_MSG_TIMEOUT
	}
	public enum CURE_STOP_REASON
	{
		NORMAL,
		DOCTOR_STOP,
		DYING_PLAYER_DEAD,
		ENOUGH_TIMEUP
	}
	public enum REVIVE_TYPE
	{
		RETURN_REVPOINT,
		ACCEPT_EP_REVIVE,
		USE_SCROLL
	}
}
