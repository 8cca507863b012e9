/*
 * Collects the client's shared network constants: object-id type tags and the predicates that read
 * them, movement flags that pack a special-move code into their top bits, and state and damage
 * bitmasks. It also holds ordinal enums for sessions, channels, worlds, cooldown slots and
 * reasons. It ends with the server command code list and GS_CMD, whose members are defined from it
 * so the two stay equal. The only logic is the five id predicates and the special-move packing;
 * everything else is a compile-time or read-only value.
 */
using BelraVex;

public class UENetDef
{
	// No role: the role id of system chat lines.
	public const long INVALIDE_ROLE_ID = -1L;

	// Link protocols handled outside the protocol handler table.
	public enum ProtocolTypes
	{
		/// <summary>
		/// The enum takes its number from LineData's constant at compile time, so it follows that
		/// value without keeping a copy here; that member must therefore be an integer constant.
		/// </summary>
		GAME_DATA_SEND = GNET.LineData.PROTOCOL_TYPE
	}

	/// <summary>
	/// Values are declaration positions 0–3 (TLRI_MemberLeave = 0 through TLRI_TeamGone = 3), so
	/// reordering members changes every number after the moved one.
	/// </summary>
	public enum TeamLeaveReasonIndex
	{
		TLRI_MemberLeave,
		TLRI_TeamLeaderKickOff,
		TLRI_TeamDiss,
		TLRI_TeamGone
	}

	/// <summary>
	/// TNT_already_in_team is 0, the type's default, so a field of this type that was never set
	/// reads as that notice rather than as no notice.
	/// </summary>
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
		/// <summary>
		/// ONESECOND is the only member and is pinned to 1; 0 has no name, so
		/// default(PlayerFatigueLevel) matches no member.
		/// </summary>
		ONESECOND = 1
	}

	/// <summary>
	/// Object ids carry a type tag in bits 56–62 of the long: player 0, NPC 1 &lt;&lt; 56, matter 2
	/// &lt;&lt; 56, sub-object 3 &lt;&lt; 56, dynamic building 4 &lt;&lt; 56.
	/// </summary>
	public const long OBJPREFLAG_PLAYER = 0L;
	public const long OBJPREFLAG_NPC = 72057594037927936L;
	public const long OBJPREFLAG_MATTER = 144115188075855872L;
	public const long OBJPREFLAG_SUBOBJ = 216172782113783808L;
	public const long OBJPREFLAG_DYNBLD = 288230376151711744L;
	/// <summary>
	/// 127 &lt;&lt; 56, i.e. 0x7F00000000000000: it keeps the seven tag bits and drops both the low
	/// 56 serial bits and the sign bit.
	/// </summary>
	public const long OBJECTFLAG_ALL = 9151314442816847872L;
	/// <summary>
	/// Each predicate below needs an id strictly greater than 4096, so 4096 itself and every
	/// smaller or negative id, such as the -1 no-role id, match no type at all.
	/// </summary>
	public const long ID_SPACE_START = 4096L;
	/// <summary>
	/// Any id above 4096 whose bits 56–62 are all clear is a player; e.g. 5000 passes, while (1L
	/// &lt;&lt; 56) + 5000 masks to OBJPREFLAG_NPC and fails here.
	/// </summary>
	public static bool IsPlayerID(long id)
	{
		// The & keeps only the tag bits, so the serial part never affects the type; the > test
		// runs first and short-circuits for small ids.
		return id > ID_SPACE_START && (id & OBJECTFLAG_ALL) == 0L;
	}
	/// <summary>
	/// Worked: (1L &lt;&lt; 56) | 10 is 72057594037927946; masking leaves 72057594037927936, equal
	/// to OBJPREFLAG_NPC, so this returns true. The five predicates compare against five different
	/// tags, so at most one is true for any id.
	/// </summary>
	public static bool IsNPCID(long id)
	{
		return id > ID_SPACE_START && (id & OBJECTFLAG_ALL) == OBJPREFLAG_NPC;
	}
	public static bool IsMatterID(long id)
	{
		return id > ID_SPACE_START && (id & OBJECTFLAG_ALL) == OBJPREFLAG_MATTER;
	}
	/// <summary>
	/// The sub-object tag 3 &lt;&lt; 56 contains both the NPC bit and the matter bit, so the
	/// predicates must compare the whole masked tag; a plain bit test for OBJPREFLAG_NPC would also
	/// accept sub-object ids.
	/// </summary>
	public static bool IsSubObjID(long id)
	{
		return id > ID_SPACE_START && (id & OBJECTFLAG_ALL) == OBJPREFLAG_SUBOBJ;
	}
	/// <summary>
	/// Tags 5 through 127 also fit in the mask, but none of the five predicates accepts them, so
	/// such an id returns false from all of them.
	/// </summary>
	public static bool IsDynBldID(long id)
	{
		return id > ID_SPACE_START && (id & OBJECTFLAG_ALL) == OBJPREFLAG_DYNBLD;
	}
	/// <summary>
	/// The low 12 bits of a move flag are independent flags (1 through 2048); the top 4 bits hold a
	/// SPECIAL_MOVE code, written and read by the two methods below.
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
		/// <summary>
		/// This is bit 11, the last flag bit; 4096 and above belong to the special-move field, so a
		/// new flag with a higher value would collide with that code.
		/// </summary>
		public const ushort MOVE_RESERVED_3 = 2048;
		/// <summary>
		/// Moves the code into bits 12–15, clears the old code and ORs the new one in, leaving the
		/// 12 flag bits intact. E.g. flag 48 (MOVE_START | MOVE_STOP) with code 3: 3 &lt;&lt; 12 =
		/// 12288, and the result is 12336.
		/// </summary>
		public static void SetSpecialMove(ref ushort flag, BelraVex.SPECIAL_MOVE spmove)
		{
			ushort num = (ushort)spmove;
			// Codes must fit in 4 bits: the cast back to ushort keeps only bits 0–15 of the
			// shifted value, so code 17 (69632) becomes 4096 and reads back as 1.
			num = (ushort)((int)num << 12);
			// flag & 4095 (0x0FFF) clears the previous code first, so a later call replaces it
			// instead of merging with it; without this step, codes 1 then 2 would read back as 3.
			flag = ((ushort)((int)flag & 4095));
			flag = (ushort)((int)flag | (int)num);
		}
		public static BelraVex.SPECIAL_MOVE GetSpecialMove(ushort flag)
		{
			// Drops the 12 flag bits, so 12336 >> 12 gives 3. The result is always 0–15, and the
			// enum cast does not check that SPECIAL_MOVE has a member with that value.
			ushort num = (ushort)(flag >> 12);
			return (BelraVex.SPECIAL_MOVE)num;
		}
	}
	/// <summary>
	/// Bit flags that combine with OR, e.g. GP_DAMAGE_CRIT | GP_DAMAGE_PIERCE = 20. GP_DAMAGE_SKILL
	/// is 0, so it sets no bit and an AND test can't detect it; only a whole value of 0 matches it.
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
		/// <summary>
		/// CONTROLLED_NONE is pinned to -1, so CONTROLLED_BEATBACK gets 0, the type's default; a
		/// value that was never set reads as beat-back, not none.
		/// </summary>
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
		/// <summary>
		/// GP_SESSION_COUNT is 14, one past GP_SESSION_EQUIP (13); it equals the number of members
		/// before it as long as none of them gets an explicit value.
		/// </summary>
		GP_SESSION_COUNT
	}
	/// <summary>
	/// Each constant is one bit of a 64-bit state mask, tested as (state &amp; STATE_X) != 0. The
	/// type is ulong because TATE_EXTRA is bit 63, which a long could hold only as its sign bit.
	/// </summary>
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
		/// <summary>
		/// STATE_FORBIDSELECTED (bit 9) and STATE_FORBID_SELECTED (bit 34) are different bits, so a
		/// test against one never sees the other.
		/// </summary>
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
		/// <summary>
		/// Bits 35, 44–47 and 52–59 have no name: STATE_AGGRESSIVE is bit 36, STATE_NPC_FORCE_MOVE
		/// bit 48 and STATE_LEAGUE_WAR_SCORE bit 60.
		/// </summary>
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
		public const ulong TATE_EXTRA = 9223372036854775808uL;
	}
	/// <summary>
	/// Unlike OBJ_STATE, these are ordinals 0–5, not bits, so they can't be ORed together; DYING
	/// here is 0, not the value of OBJ_STATE.STATE_DYING (bit 32).
	/// </summary>
	public enum SPEC_STATE
	{
		DYING,
		FLOATING,
		LEAGUE_WAR,
		DART,
		COMBAT,
		LEAGUE_WAR_SCORE
	}
	/// <summary>
	/// Values are implicit and run from UNKNOWN = 0 to VIP_GIFT = 32, so inserting a reason
	/// mid-list renumbers every later one, while appending at the end keeps the existing numbers.
	/// </summary>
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
	/// <summary>
	/// All are powers of two except MINE = 0, which has no bit, so a mask AND can't detect it;
	/// compare the whole value instead.
	/// </summary>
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
	/// <summary>
	/// Plain codes 0–2, compared for equality; they are not flags.
	/// </summary>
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
	/// <summary>
	/// Byte world-type codes. INSTANCE_END and LEAGUE_WAR_SCENE both have the value 11, so
	/// comparing with either also matches the other, and one switch can't have case labels for
	/// both.
	/// </summary>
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
		public const byte INSTANCE_END = 11;
		public const byte LEAGUE_WAR_SCENE = 11;
		public const byte LEAGUE_BASE = 12;
		public const byte LEAGUE_GAME = 13;
		public const byte SINGLE_CHALLENGE = 14;
		public const byte PESONAL_CONTEST = 15;
		public const byte CHAOS_MAZE = 16;
		public const byte MAX = 10;
	}
	/// <summary>
	/// Bit flags: TARGET_FIRST | NEED_ADJUSTDIST = 3 sets both, and NONE (0) sets neither.
	/// </summary>
	public class EC_CASTSKILL_EXTRAMASK
	{
		public const byte EC_CASTSKILL_EXTRAMASK_NONE = 0;
		public const byte EC_CASTSKILL_EXTRAMASK_TARGET_FIRST = 1;
		public const byte EC_CASTSKILL_EXTRAMASK_NEED_ADJUSTDIST = 2;
	}
	/// <summary>
	/// These are static readonly, not const, so they can't be used as switch case labels.
	/// PVPMASK_NONE has no initializer and takes sbyte's default 0; PVPMASK_ALL is 15, the OR of
	/// the four single bits.
	/// </summary>
	public class PVP_MASK
	{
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
		/// Reading PVP_MASK's fields here runs PVP_MASK's static initializers first, so these copy
		/// the assigned values, not zeros.
		/// </summary>
		public static readonly sbyte PVPMODEL_JUSTICE = UENetDef.PVP_MASK.PVPMASK_RED;
		/// <summary>
		/// sbyte operands of &amp; and ~ are promoted to int, hence the cast back. Worked: 15 &amp;
		/// ~4 &amp; ~8 = 3, which is PVPMASK_WHITE | PVPMASK_RED, while PVPMODEL_JUSTICE is RED
		/// alone (2).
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
		/// <summary>
		/// COUNT is 17, the number of members before it, INVALID (0) included; the named channels
		/// after INVALID run 1–16.
		/// </summary>
		COUNT
	}
	/// <summary>
	/// Ordinals 0–4 in declaration order; nothing here gives them bit values.
	/// </summary>
	public enum FRIEND_STATUS
	{
		FRIEND_ST_ADDEDBYRESPONDER,
		FRIEND_ST_ADDEDTOBLACK,
		FRIEND_ST_ONLINENOTICE,
		FRIEND_ST_ISADDREQUESTOR,
		FRIEND_ST_OBSERVED
	}
	/// <summary>
	/// Plain int slot ids rather than an enum, so they mix with other ints without casts. Named
	/// slots run 0–27; CT_MAX is 100, which leaves 28–99 unnamed, and CT_SKILL_START opens a
	/// separate range at 1024.
	/// </summary>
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
		public const int CT_MAX = 100;
		public const int CT_SKILL_START = 1024;
	}
	/// <summary>
	/// LOGOUT_CLIENT_FORCE is pinned to -1, so LOGOUT_FULL is 0, the type's default, and
	/// LOGOUT_HALF is 1.
	/// </summary>
	public enum LOGOUT_TYPE
	{
		LOGOUT_CLIENT_FORCE = -1,
		LOGOUT_FULL,
		LOGOUT_HALF
	}
	/// <summary>
	/// Numbering starts at 1, so 0, which is also default(Plantform_MSG_NOTIFY_TYPE), matches no
	/// member.
	/// </summary>
	public enum Plantform_MSG_NOTIFY_TYPE
	{
		TEAM_MSG_APPLY = 1,
		TEAM_MSG_INVITE,
		TEAM_MSG_INVITENOTIFY,
		TEAM_MSG_TIMEOUT
	}
	/// <summary>
	/// Values 0–3 in declaration order; NORMAL is 0 and therefore the default.
	/// </summary>
	public enum CURE_STOP_REASON
	{
		NORMAL,
		DOCTOR_STOP,
		DYING_PLAYER_DEAD,
		ENOUGH_TIMEUP
	}
	/// <summary>
	/// RETURN_REVPOINT is 0 and the default; USE_SCROLL is 2.
	/// </summary>
	public enum REVIVE_TYPE
	{
		RETURN_REVPOINT,
		ACCEPT_EP_REVIVE,
		USE_SCROLL
	}

	/// <summary>
	/// Server-to-client game command codes: the numbers CreateS2CCmd builds its commands from. Every other
	/// name the handlers register under (GNET_CMD, GS_CMD, CMD_ID, GS_PROTOCAL, PROTOCOL_TYPE, GAMECMD,
	/// UEPROTOCOL, UENetCmdType, UENetDef.GS_CMD) points at this one list.
	/// </summary>
	public enum S2CProtocol : ushort
	{
		/// <summary>
		/// Values are explicit, sparse and stored as ushort: codes such as 1, 4–6, 8, 10 and 11
		/// have no member, so casting a received number can produce a value with no name, for which
		/// Enum.IsDefined returns false.
		/// </summary>
		S2C_CMD_PLAYER_INFO = 0, // UEGSS2CPlayerInfo
		S2C_CMD_PLAYER_INFO_LIST = 2, // UEGSS2CPlayerInfoList
		S2C_CMD_SELF_INFO = 3, // UEGSS2CSelfInfo
		S2C_CMD_PLAYER_ENTER_SLICE = 7, // UEGSS2CPlayerEnterSlice
		S2C_CMD_NOTIFY_HOST_POS = 9, // UEGSS2CNotifyHostPos
		S2C_CMD_PLAYER_ENTER_WORLD = 12, // UEGSS2CPlayerEnterWorld
		S2C_CMD_NOTIFY_HOST_STOP_ATTACK = 18, // UEGSS2CHostStopAttack
		S2C_CMD_PLAYER_EQUIPMENT_HIDE = 21, // UEGSS2CPlayerEquipmentHide
		S2C_CMD_PLAYER_DIED = 22, // UEGSS2CPlayerDied
		S2C_CMD_NOTIFY_HOST_DIED = 23, // UEGSS2CHostDied
		S2C_CMD_PLAYER_REVIVE = 24, // UEGSS2CPlayerRevive
		S2C_CMD_PLAYER_INFO_00 = 27, // UEGSS2CPlayerInfo0
		S2C_CMD_NPC_INFO_00 = 28, // UEGSS2CNPCInfo0
		S2C_CMD_RECEIVE_EXP = 31, // UEGSS2CReceiveExp
		S2C_CMD_HOST_EXP = 32, // UEGSS2CHostExp
		S2C_CMD_LEVEL_UP = 33, // UEGSS2CLevelUp
		S2C_CMD_SELF_INFO_00 = 34, // UEGSS2CSelfInfo0
		S2C_CMD_UNSELECT = 35, // UEGSS2CUnselect
		S2C_CMD_SELECT_TARGET = 36, // UEGSS2CSelectTarget
		S2C_CMD_OWN_EXT_PROP = 37, // UEGSS2COwnExtProp
		S2C_CMD_HOST_SKILL_DATA = 40, // UEGSS2CHostSkillData
		S2C_CMD_HOST_LEARN_SKILL = 41, // UEGSS2CHostLearnSkill
		S2C_CMD_STOP_SKILL = 44, // UEGSS2CStopSkill
		S2C_CMD_SUBOBJ_TAKE_EFFECT = 49, // UEGSS2CSubObjTakeEffect
		S2C_CMD_COOLDOWN_DATA = 53, // UEGSS2CCoolDownData
		S2C_CMD_SET_COOLDOWN = 54, // UEGSS2CSetCoolDown
		S2C_CMD_SUBOBJ_INFO_LIST = 55, // UEGSS2CSubObjInfoList
		S2C_CMD_SUBOBJ_ENTER_SLICE = 56, // UEGSS2CSubObjEnterSlice
		S2C_CMD_SUBOBJ_ENTER_WORLD = 57, // UEGSS2CSubObjEnterWorld
		S2C_CMD_NOTIFY_SEAL = 58, // UEGSS2CHostNotifySeal
		S2C_CMD_DISPEL_SEAL = 59, // UEGSS2CHostDispelSeal
		S2C_CMD_UPDATE_SELF_SPEED = 67, // UEGSS2CUpdateSelfSpeed
		S2C_CMD_MOVE_ITEM = 70, // UEGSS2CMoveItem
		S2C_CMD_SWAP_ITEM = 71, // UEGSS2CSwapItem
		S2C_CMD_MOVE_MULTI_ITEM = 72, // UEGSS2CMoveMultiItem
		S2C_CMD_ITEM_INFO = 73, // UEGSS2CSelfItemInfo
		S2C_CMD_SORT_INVENTORY = 74, // UEGSS2CSortInventory
		S2C_CMD_INVENTORY_DATA = 75, // UEGSS2CSelfInventoryData
		S2C_CMD_INVENTORY_DETAIL_DATA = 76, // UEGSS2CSelfInventoryDetailData
		S2C_CMD_OBTAIN_ITEM = 77, // UEGSS2CObtainItem
		S2C_CMD_PICKUP_MONEY = 78, // UEGSS2CPickupMoney
		S2C_CMD_PICKUP_ITEM = 79, // UEGSS2CPickupItem
		S2C_CMD_SPEND_MONEY = 84, // UEGSS2CSpendMoney
		S2C_CMD_PLAYER_DROP_ITEM = 85, // UEGSS2CPlayerDropItem
		S2C_CMD_UNLOCK_INVENTORY_SLOT = 86, // UEGSS2CUnlockInventorySlot
		S2C_CMD_EQUIPMENT_DETAIL = 87, // UEGSS2CPlayerEquipDetail
		S2C_CMD_PLAYER_EQUIPMENT_DATA = 88, // UEGSS2CEquipData
		S2C_CMD_EQUIP_INFO_CHANGED = 89, // UEGSS2CEquipInfoChanged
		S2C_CMD_PLAYER_ENLARGE_INVENTORY = 90, // UEGSS2CPlayerChangeInventorySize
		S2C_CMD_PLAYER_GATHER_OP_START = 91, // UEGSS2CPlayerGatherOpStart
		S2C_CMD_PLAYER_GATHER_OP_STOP = 92, // UEGSS2CPlayerGatherOpStop
		S2C_CMD_PLAYER_GATHER_END = 93, // UEGSS2CPlayerGatherEnd
		S2C_CMD_PLAYER_PATHMOVE_START = 97, // UEGSS2CPlayerPathmoveStart
		S2C_CMD_PLAYER_PATHMOVE_SEGMENT_END = 98, // UEGSS2CPlayerPathmoveSegmentEnd
		S2C_CMD_PLAYER_PATHMOVE_CORRECT = 99, // UEGSS2CPlayerPathmoveCorrect
		S2C_CMD_PLAYER_IN_TEAM = 112, // UEGSS2CPlayerInTeam
		S2C_CMD_ACTIVE_TASK_LIST = 115, // UEGSS2CTaskList
		S2C_CMD_TASK_VAR_DATA = 116, // UEGSS2CTaskVARData
		S2C_CMD_TASK_DELIVER_EXP = 117, // UEGSS2CTaskDeliverExp
		S2C_CMD_DELIVER_MONEY = 118, // UEGSS2CDeliverMoney
		S2C_CMD_TASK_DELIVER_REPUTATION = 119, // UEGSS2CTaskDeliverReputation
		S2C_CMD_BATCH_LEARN_SKILL_RE = 120, // UEGSS2CBatchLearnSkillRe
		S2C_CMD_ACTIVATE_RUNE_SKILL_RE = 121, // UEGSS2CActivateRuneSkillRe
		S2C_CMD_SWITCH_BRANCH_RE = 122, // UEGSS2CSwitchBranchRe
		S2C_CMD_BRANCH_DATA = 123, // UEGSS2CBranchData
		S2C_CMD_HOST_BIND_CASH = 124, // UEGSS2CHostBindCash
		S2C_CMD_HOST_CASH = 125, // UEGSS2CHostCash
		S2C_CMD_GET_HOST_MONEY = 126, // UEGSS2CGetHostMoney
		S2C_CMD_PLAYER_REINFORCE_RESULT = 127, // UEGSS2CPlayerReinforceResult
		S2C_CMD_PLAYER_RENAME = 128, // UEGSS2CPlayerRename
		S2C_CMD_SELF_POWER = 129, // UEGSS2CPlayerFightValue
		S2C_CMD_BROAD_FIGHT_VALUE = 130, // UEGSS2CPlayerBroadFightValue
		S2C_CMD_PK_LEVEL_NOTIFY = 131, // UEGSS2CPK_LEVEL_NOTIFY
		S2C_CMD_PK_VALUE_NOTIFY = 132, // UEGSS2CPK_VALUE_NOTIFY
		S2C_CMD_PLAYER_TITLE_LIST = 133, // UEGSS2CTitleList
		S2C_CMD_PLAYER_ADD_TITLE = 134, // UEGSS2CPlayerAddTitle
		S2C_CMD_PLAYER_DEL_TITLE = 135, // UEGSS2CPlayerDelTitle
		S2C_CMD_PLAYER_CHANGE_TITLE = 136, // UEGSS2CPlayerChangeTitle
		S2C_CMD_PLAYER_ACHIEVEMENTPOINT = 137, // UEGSS2CPlayerAchievementPoint
		S2C_CMD_PLAYER_REPUTATION = 138, // UEGSS2CPlayerReputation
		S2C_CMD_PLAYER_CHANGE_REPUTATION = 139, // UEGSS2CPlayerReputationChange
		S2C_CMD_PLAYER_ACCOUNT_REPUTATION = 141, // UEGSS2CAccountReputation
		S2C_CMD_PLAYER_CHANGE_ACCOUNT_REPUTATION = 142, // UEGSS2CAccountReputationChange
		S2C_CMD_HOST_ENTER_SANCTUARY = 143, // UEGSS2CHostEnterSanctuary
		S2C_CMD_HOST_LEAVE_SANCTUARY = 144, // UEGSS2CHostLeaveSanctuary
		S2C_CMD_EQUIP_COMPOSE_RESULT = 147, // UEGSS2CEquipCompose
		S2C_CMD_EQUIP_DECOMPOSE_RESULT = 148, // UEGSS2CEquipDecompose
		S2C_CMD_HOST_RESURRECT_INFO = 149, // UEGSS2CHostResurrectInfo
		S2C_CMD_PLAYER_UNLOCK_EFFECT_LV = 150, // UEGSS2CPlayerUnlockEffectLVLRe
		S2C_CMD_PLAYER_SWITCH_EFFECT_LV = 151, // UEGSS2CPlayerSwitchEffectLVLRe
		S2C_CMD_ENABLE_FREE_PVP_MODE = 152, // UEGSS2CENABLE_FREE_PVP_MODE
		S2C_CMD_INSTANCE_EVA_TIMEOUT = 153, // UEGSS2CInstanceEVATimeOut
		S2C_CMD_FAST_SHOPPING_RE = 154, // UEGSS2CFastShoppingRE
		S2C_CMD_ITEM_TO_MONEY = 157, // UEGSS2CItemToMoney
		S2C_CMD_ACTIVITY_AWARD_INFO = 160, // UEGSS2CActivityAwardInfo
		S2C_CMD_FATIGUE_INFO = 161, // UEGSS2CFatigueInfo
		S2C_CMD_PLAYER_BE_HEALED = 169, // UEGSS2CPlayerBeHealed
		S2C_CMD_NOTIFY_HEALER = 170, // UEGSS2CNotifyHealer
		S2C_CMD_OBJECT_IS_INVALID = 171, // UEGSS2CObjectIsInvalid
		S2C_CMD_ACCEPT_CHARGE_AWARD_RESULT = 172, // UEGSS2CAcceptChargeAwardResult
		S2C_CMD_CHAOS_WAR_INFO = 184, // UEGSS2CChaosWarInfo
		S2C_CMD_PLAYER_CRUISE_START = 185, // UEGSS2CPlayerCruiseStart
		S2C_CMD_PLAYER_CRUISE_POS = 186, // UEGSS2CPlayerCruisePos
		S2C_CMD_PLAYER_CRUISE_END = 187, // UEGSS2CPlayerCruiseEnd
		S2C_CMD_RANDOM_STORE_DATA = 188, // UEGSS2CRandomStoreData
		S2C_CMD_ARENA_KILL_INFO = 189, // UEGSS2CArenaKillInfo
		S2C_CMD_BATTLE_KILL_INFO = 190, // UEGSS2CBattleKillInfo
		S2C_CMD_DUEL_RECV_REQUEST = 191, // UEGSS2CDuelRecvRequest
		S2C_CMD_DUEL_REJECT_REQUEST = 192, // UEGSS2CDuelRejectRequest
		S2C_CMD_DUEL_PREPARE = 193, // UEGSS2CDuelPrepare
		S2C_CMD_DUEL_CANCEL = 194, // UEGSS2CDuelCancel
		S2C_CMD_DUEL_START = 195, // UEGSS2CDuelStart
		S2C_CMD_DUEL_START_ELSE = 196, // UEGSS2CElseDuelStart
		S2C_CMD_DUEL_RESULT = 197, // UEGSS2CDuelResult
		S2C_CMD_DUEL_BROADCAST_INFO = 198, // UEGSS2CDuelBroadcastInfo
		S2C_CMD_PLAYER_CURE_START = 200, // UEGSS2CPlayerCureStart
		S2C_CMD_PLAYER_CURE_STOP = 201, // UEGSS2CPlayerCureStop
		S2C_CMD_PLAYER_QTE_NOTIFY = 204, // UEGSS2CPlayerQTENotify
		S2C_CMD_PLAYER_ENTER_SPEC_STATE = 205, // UEGSS2CPlayerEnterSpecState
		S2C_CMD_PLAYER_LEAVE_SPEC_STATE = 206, // UEGSS2CPlayerLeaveSpecState
		S2C_CMD_PLAYER_SKIN_DATA = 207, // UEGSS2CPlayerSkinData
		S2C_CMD_PLAYER_UNLOCK_SKIN = 208, // UEGSS2CPlayerUnlockSkin
		S2C_CMD_PLAYER_SWITCH_SKIN_RE = 209, // UEGSS2CPlayerSwitchSkinRe
		S2C_CMD_GET_OWNBIND_CASH = 220, // UEGSS2CGetOwnbindCash
		S2C_CMD_SCENE_VAR_UPDATE = 221, // UEGSS2CSceneVarUpdate
		S2C_CMD_VITAL_INFO = 222, // UEGSS2CVitalInfo
		S2C_CMD_VIP_INFO = 223, // UEGSS2CVIPInfo
		S2C_CMD_MOUNT_INFO = 225, // UEGSS2CMountInfo
		S2C_CMD_MOUNT_UPGRADE = 226, // UEGSS2CMountUpgrade
		S2C_CMD_MOUNT_BREAK = 227, // UEGSS2CMountBreak
		S2C_CMD_MOUNT_RIDE = 228, // UEGSS2CMountRide
		S2C_CMD_MIDAS_INFO = 230, // UEGSS2CMidasInfo
		S2C_CMD_MIDAS_GET_MONEY = 231, // UEGSS2CMidasGetMoney
		S2C_CMD_PLAYER_SET_FORCE_ATTACK_RE = 236, // UEGSS2CPlayerSetForceAttackRe
		S2C_CMD_PLAYER_INVADER_STATE = 237, // UEGSS2CPlayerInvaderState
		S2C_CMD_HOST_OFFLINE_ARENA_INFO = 238, // UEGSS2CPvpLadderChallengeData
		S2C_CMD_HOST_OFFLINE_ARENA_OPEN = 240, // UEGSS2CPvpladderCombatOpen
		S2C_CMD_LEAGUE_INFO_NOTIFY = 242, // UEGSS2CLeagueInfoNotify
		S2C_CMD_MOUNT_TIME_LIMIT_INFO = 244, // UEGSS2CMount_Time_Limit_Active
		S2C_CMD_WING_INFO = 245, // UEGSS2CWingInfo
		S2C_CMD_WING_TRAIN_RE = 246, // UEGSS2CWingTrain_Re
		S2C_CMD_WING_UPGRADE_RE = 247, // UEGSS2CWingUpgrade_Re
		S2C_CMD_PLAYER_WING = 248, // UEGSS2CPlayerWing
		S2C_CMD_WING_TIME_LIMIT_INFO = 249, // UEGSS2CWing_Time_Limit_Active
		S2C_CMD_LONG_COOLDOWN = 250, // UEGSS2CLongCoolDown
		S2C_CMD_PLAYER_PROP = 251, // UEGSS2CPlayerExtProp
		S2C_CMD_PLAYER_OB_INFO = 252, // UEGSS2CPlayerInfoForObserve
		S2C_CMD_SET_LONG_COOLDOWN = 253, // UEGSS2CSetLongCoolDown
		S2C_CMD_GEM_INLAY_RESULT = 255, // UEGSS2CGemInlayResult
		S2C_CMD_GEM_REMOVE_RESULT = 256, // UEGSS2CGemRemoveResult
		S2C_CMD_GEM_COMPOSE_RESULT = 257, // UEGSS2CGemComposeResult
		S2C_CMD_MOUNT_UNLOCK = 258, // UEGSS2CMountUnlock
		S2C_CMD_REFINE_RESULT = 259, // UEGSS2CRefineResult
		S2C_CMD_RECEIVE_FLOWERS = 260, // UEGSS2CReceiveFlowers
		S2C_CMD_COMPENSATE_EXP_INFO = 261, // UEGSS2CCompensateExpInfo
		S2C_CMD_SPARE_BLOOD_SKILLS = 262, // UEGSS2CSpareBloodSkills
		S2C_CMD_MOUNT_EQUIP = 263, // UEGSS2CMountEquipResult
		S2C_CMD_MOUNT_UNEQUIP = 264, // UEGSS2CMountUnloadEquipResult
		S2C_CMD_MOUNT_EQUIP_INFO = 265, // UEGSS2CMountEquipAllInfo
		S2C_CMD_GAIN_LEAGUE_SKILL_ITEM_RE = 266, // UEGSS2CGainLeagueSkillItemRe
		S2C_CMD_GET_LEAGUE_SKILL_ITEM_INFO_RE = 267, // UEGSS2CGetLeagueSkillItemInfoRe
		S2C_CMD_MOUNT_EQUIP_EMPOWER = 268, // UEGSS2CMountEquipEmpowerResult
		S2C_CMD_MOUNT_EQUIP_UPGRADE = 269, // UEGSS2CMountEquipUpgradeResult
		S2C_CMD_BROAD_BECOME_COUPLE = 270, // UEGSS2CBROADBECOMECOUPLE
		S2C_CMD_CAMP_WAR_PREPARE_RE = 271, // UEGSS2CCampWarPrepare
		S2C_CMD_CAMP_WAR_PROGRESS_RE = 272, // UEGSS2CCampWarProgress
		S2C_CMD_CAMP_WAR_PVP_POINT_RE = 273, // UEGSS2CCampWarPVPPoint
		S2C_CMD_SERVER_STAGE_CHATNGE = 274, // UEGSS2CServerStageChange
		S2C_CMD_MOUNT_RIDE_INVITE = 275, // UEGSS2CPlyaerBindRideInvite
		S2C_CMD_MOUNT_RIDE_INVITE_REPLY = 276, // UEGSS2CPlyaerBindRideInviteReply
		S2C_CMD_MOUNT_RIDE_JOIN = 277, // UEGSS2CPlyaerBindRideJoin
		S2C_CMD_MOUNT_RIDE_APPLY = 278, // UEGSS2CPlyaerBindRideApply
		S2C_CMD_MOUNT_RIDE_APPLY_REPLY = 279, // UEGSS2CPlyaerBindRideApplyReply
		S2C_CMD_PLAYER_INFO_CHANGE = 280, // UEGSS2CPlayerInfoChange
		S2C_CMD_MOUNT_RIDE_LEAVE = 281, // UEGSS2CPlyaerBindRideLeave
		S2C_CMD_OFFLINE_ROBOT_RE = 282, // UEGSS2COfflineRobot
		S2C_CMD_CAMP_WAR_SELF_INFO = 283, // UEGSS2CCampWarSelfInfo
		S2C_CMD_EXCHANGE_LIMIT_INFO = 284, // UEGSS2CExchangeLimitItemInfo
		S2C_CMD_GAIN_CAMP_REWARD_ITEM_RE = 285, // UEGSS2CGainCampRewardItemRe
		S2C_CMD_BLOODARENA_KILL_INFO = 286, // UEGSS2CBloodArenaKillInfo
		/// <summary>
		/// The numbers jump from 286 to 294 and from 300 to 323. Check a new code against the whole
		/// list, because duplicate values in an enum compile without any error.
		/// </summary>
		S2C_CMD_UPGRADE_EQUIP_RE = 294, // UEGSS2CUpgradeEquipRe
		S2C_CMD_BUY_BACK_ACTIVITY_INFO = 295, // UEGSS2CBuyBackActivityInfo
		S2C_CMD_CASTING_EQUIP_RE = 296, // UEGSS2CCastingEquipRe
		S2C_CMD_MERGE_EQUIPMENT_RESULT = 300, // UEGSS2CMegreEquipmentResutl
		S2C_CMD_WIPEOUT_WEEK_TASK = 323, // UEGSS2CWIPEOUTTASKINFO
		S2C_CMD_MOUNT_EQUIP_SLOT_CULIVATE_RE = 324, // UEGSS2CMountEquipSlotCultivateRe
		S2C_CMD_WINGQUENCH_RE = 329, // UEGSS2CWingQuenchRe
		S2C_CMD_WINGQUENCH_RESULT_CONFIRM_RE = 330, // UEGSS2CWingQuenchResultConfirmRe
		S2C_CMD_CAMP_WAR_CAMP_INFO_RE = 331, // UEGSS2CCampWarCampInfoRe
		S2C_CMD_TOWER_RE = 333, // UEGSS2CTowerRe
		S2C_CMD_TOWER_LAYER_RE = 334, // UEGSS2CTowerLayerRe
		S2C_CMD_SWITCH_PROF_RE = 335, // UEGSS2CSwitchProf_Re
		S2C_CMD_CHATSKIN_RE = 336, // UEGSS2CChatSkin_RE
		S2C_CMD_GEM_CONVERT_RE = 339, // UEGSS2CGemConvert_Re
		S2C_CMD_USE_CHATSKIN_RE = 340, // UEGSS2CUseChatSkin_RE
		S2C_CMD_AWAKE_INFO_RE = 341, // UEGSS2CAwakeInfo_Re
		S2C_CMD_AWAKE_LUCKY_RE = 342, // UEGSS2CAwakeLucky_Re
		S2C_CMD_AWAKE_STAR_RE = 343, // UEGSS2CAwakeStar_Re
		S2C_CMD_AWAKE_ADVANCE_RE = 344, // UEGSS2CAwakeAdvance_Re
		S2C_CMD_EQUIPSOUL_INLAY_RESULT = 345, // UEGSS2CEquipSoulInlay_Re
		S2C_CMD_EQUIPSOUL_REMOVE_RESULT = 346, // UEGSS2CEquipSoulRemove_Re
		S2C_CMD_EQUIPSOUL_REINFORCE_RESULT = 347, // UEGSS2CEquipSoulReinforce_Re
		S2C_CMD_EQUIPSOUL_DECOMPOSE_RESULT = 348, // UEGSS2CEquipSoulDecompose_Re
		S2C_CMD_BUY_TOWER_CHALLENGE_TIME_RE = 349, // UEGSS2CBuyTowerChallengeTimeRe
		S2C_CMD_INSTANCE_ITEM_DROP = 350, // UEGSS2CInstanceItemDrop
		S2C_CMD_PLAYER_TRANSFORM_INST_START = 352, // UEGSS2CPlayerTransformInstStart
		S2C_CMD_PLAYER_TRANSFORM_INST_RESULT = 353, // UEGSS2CPlayerTransformInstResult
		S2C_CMD_PLAYER_TRANSFORM_INST_INFO = 354, // UEGSS2CPlayerTransformInstInfo
		S2C_CMD_PLAYER_TRANSFORM_INST_KILL_INFO = 355, // UEGSS2CPlayerTransformKillInfo
		S2C_CMD_RETURN_HONOR_INFO = 356, // UEGSS2CReturnHonorInfo
		S2C_CMD_RETURN_INTEGRAL = 357, // UEGSS2CReturnIntegral
		S2C_CMD_HORCRUX_LATTICE_RE = 358, // UEGSS2CHorcruxLattice_Re
		S2C_CMD_HORCRUX_LATTICE_INFO_RE = 359, // UEGSS2CHorcruxLatticeInfo
		S2C_CMD_UPDATE_RETURN_STATUS = 360, // UEGSS2CReturnStatus
		S2C_CMD_EQUIP_TRAIN_RE = 361, // UEGSS2CEquipTrainRe
		S2C_CMD_EQUIP_ADVANCE_RE = 362, // UEGSS2CEquipAdvanceRe
		S2C_CMD_HOST_MEDAL_INFO = 363, // UEGSS2CGetHostMedalInfo
		S2C_CMD_MILITARY_TITLE_UPGRADE_RE = 364, // UEGSS2CMilitaryTitleUpgradeRe
		S2C_CMD_MILITARY_TITLE_ADVANCE_RE = 365, // UEGSS2CMilitaryTitleAdvanceRe
		S2C_CMD_MILITARY_TITLE_UNLOCK_MEDAL_RE = 366, // UEGSS2CMilitaryTitleUnlockMedalRe
		S2C_CMD_MILITARY_TITLE_CHANGE = 367, // UEGSS2CMilitaryTitleChange
		S2C_CMD_MILITARY_TITLE_INLAY_MEDAL_RE = 368, // UEGSS2CMilitaryTitleInlayMedalRe
		S2C_CMD_MILITARY_TITLE_UNLAY_MEDAL_RE = 369, // UEGSS2CMilitaryTitleUnlayMedalRe
		S2C_CMD_MILITARY_MEDAL_UPGRADE_RE = 370, // UEGSS2CMilitaryMedalUpgradeRe
		S2C_CMD_MILITARY_MEDAL_DECOMPOSE_RE = 371, // UEGSS2CMilitaryMedalDecomposeRe
		S2C_CMD_USE_ITEM_RESULT = 372, // UEGSS2CUseItemRe
		S2C_CMD_SERVANT_EQUIP_OP_RE = 373, // UEGSS2CServantEquipOpRe
		S2C_CMD_SERVANT_EQUIP_DECOMPOSE_RE = 374, // UEGSS2CServantEquipDecomposeRe
		S2C_CMD_GENERAL_GROWTH_OP_RE = 375, // UEGSS2CGeneralGrowthOpRe
		S2C_CMD_GENERAL_GROWTH_INFO = 376, // UEGSS2CGeneralGrowthInfo
		S2C_CMD_APOCALYPSE_INFO = 377, // UEGSS2CApocalypseMazeInfo
		S2C_CMD_APOCALYPSE_RE = 378, // UEGSS2CApocalypseMazeRe
		S2C_CMD_APOCALYPSE_DROP = 379, // UEGSS2CApocalypseMazeDrop
		S2C_CMD_SEND_DETAIL_FIGHTVALUE = 380, // UEGSS2CSendDetailFightValue
		S2C_CMD_SELF_BASE_PROP = 381, // UEGSS2CSelfBaseProp
		/// <summary>
		/// This is the highest code below the team range; 383 through 999 have no member.
		/// </summary>
		S2C_CMD_ACTIVE_GENERAL_GROWTH_RE = 382, // UEGSS2CActiveGeneralGrowthRe
		// CreateS2CCmd never builds the team position and pickup commands: codes from 1000 up, which the
		// receive path drops unlogged.
		S2C_CMD_TEAM_POS = 1000, // UEGSS2CTeammatePos
		S2C_CMD_TEAMATE_PICKUP = 1001, // UEGSS2CTeamMemberPickup
	}

	/// <summary>Names the task, team, trade and VIP modules register under.</summary>
	public enum GS_CMD
	{
		/// <summary>
		/// Each member takes its number from S2CProtocol at compile time, so changing a code there
		/// changes it here too. Converting between the two needs an explicit cast, because this
		/// enum is int-based and S2CProtocol is ushort-based; e.g. GS_CMD.TEAM_POS is 1000.
		/// </summary>
		ACTIVE_TASK_LIST = (int)S2CProtocol.S2C_CMD_ACTIVE_TASK_LIST,
		TASK_DELIVER_EXP = (int)S2CProtocol.S2C_CMD_TASK_DELIVER_EXP,
		DELIVER_MONEY = (int)S2CProtocol.S2C_CMD_DELIVER_MONEY,
		TASK_DELIVER_REPUTATION = (int)S2CProtocol.S2C_CMD_TASK_DELIVER_REPUTATION,
		TASK_VAR_DATA = (int)S2CProtocol.S2C_CMD_TASK_VAR_DATA,
		WIPEOUT_WEEK_TASK = (int)S2CProtocol.S2C_CMD_WIPEOUT_WEEK_TASK,
		PICKUP_MONEY = (int)S2CProtocol.S2C_CMD_PICKUP_MONEY,
		SPEND_MONEY = (int)S2CProtocol.S2C_CMD_SPEND_MONEY,
		BATCH_LEARN_SKILL_RE = (int)S2CProtocol.S2C_CMD_BATCH_LEARN_SKILL_RE,
		ACTIVATE_RUNE_SKILL_RE = (int)S2CProtocol.S2C_CMD_ACTIVATE_RUNE_SKILL_RE,
		SWITCH_BRANCH_RE = (int)S2CProtocol.S2C_CMD_SWITCH_BRANCH_RE,
		BRANCH_DATA = (int)S2CProtocol.S2C_CMD_BRANCH_DATA,
		PLAYER_IN_TEAM = (int)S2CProtocol.S2C_CMD_PLAYER_IN_TEAM,
		SUBOBJ_INFO_LIST = (int)S2CProtocol.S2C_CMD_SUBOBJ_INFO_LIST,
		SUBOBJ_ENTER_WORLD = (int)S2CProtocol.S2C_CMD_SUBOBJ_ENTER_WORLD,
		SUBOBJ_ENTER_SLICE = (int)S2CProtocol.S2C_CMD_SUBOBJ_ENTER_SLICE,
		SUBOBJ_TAKE_EFFECT = (int)S2CProtocol.S2C_CMD_SUBOBJ_TAKE_EFFECT,
		VIP_INFO = (int)S2CProtocol.S2C_CMD_VIP_INFO,
		MIDAS_INFO = (int)S2CProtocol.S2C_CMD_MIDAS_INFO,
		MIDAS_GET_MONEY = (int)S2CProtocol.S2C_CMD_MIDAS_GET_MONEY,
		/// <summary>
		/// These two are the only GS_CMD members at 1000 or above; every other member is below 383.
		/// </summary>
		TEAM_POS = (int)S2CProtocol.S2C_CMD_TEAM_POS,
		TEAMATE_PICKUP = (int)S2CProtocol.S2C_CMD_TEAMATE_PICKUP,
	}
}
