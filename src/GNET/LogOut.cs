/*
 * Shared constants for logout type, mail attributes, notify flags and PVP masks. Except for
 * LogoutType, whose values are plain 0 and 1, each value is a single bit meant to be OR-ed into a
 * mask, and PVPMASK_ALL = 15 combines the four PVP bits.
 */
namespace GNET
{
    public class LogoutType
    {
        public const int FULL = 0;
        public const int HALF = 1;
    }

    public class MAIL_ATTRIBUTE
    {
        public static readonly byte UNREAD = 1;
        public static readonly byte ATTACH_OBJ = 2;
        public static readonly byte ATTACH_MONEY = 4;
        public static readonly byte ATTACH_BIND_CASH = 8;
        public static readonly byte ATTACH_EXP = 16;
        public static readonly byte ATTACH_CASH = 32;
        public static readonly byte ATTACH_REPUTATION = 64;
    }

    public class NEW_NOTIFY_FLAG
    {
        public static readonly byte FRIEND_CHAT_MSG = 1;
        public static readonly byte MAIL = 2;
    }

    public class PVP_MASK
    {
        public static readonly sbyte PVPMASK_NONE = 0;
        public static readonly sbyte PVPMASK_WHITE = 1;
        public static readonly sbyte PVPMASK_RED = 2;
        public static readonly sbyte PVPMASK_TEAM = 4;
        public static readonly sbyte PVPMASK_LEAGUE = 8;
        public static readonly sbyte PVPMASK_ALL = 15;
    }

    public class PVP_ATTACK_MODEL
    {
        /// <summary>
        /// ~(1 | 4 | 8) = ~13 = -14 as sbyte; of the four mask bits, only RED (2) stays set.
        /// </summary>
        public static readonly sbyte PVPMODEL_JUSTICE = (sbyte)~(PVP_MASK.PVPMASK_WHITE | PVP_MASK.PVPMASK_TEAM | PVP_MASK.PVPMASK_LEAGUE);
        /// <summary>
        /// ~(4 | 8) = ~12 = -13 as sbyte, which leaves the WHITE and RED bits set and clears TEAM
        /// and LEAGUE.
        /// </summary>
        public static readonly sbyte PVPMODEL_CONSORTIA = (sbyte)~(PVP_MASK.PVPMASK_TEAM | PVP_MASK.PVPMASK_LEAGUE);
    }
}
