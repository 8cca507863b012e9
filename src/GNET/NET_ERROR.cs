namespace GNET
{
    /// <summary>
    /// Result and error codes of the link protocols (retcode/errcode fields and handler results). The success names are one value; the error texts are looked up by name.
    /// </summary>
    public enum NET_ERROR
    {
        ERR_SUCCESS = 0,
        ERROR_SUCCESS = 0,
        NETERR_OK = 0,
        NE_OK = 0,
        RET_SUCCESS = 0,
        NETERR_FAIL = 1,
        ERR_ACCOUNT_LOCKED = 10,
        ERR_MULTI_LOGIN = 11,
        ERR_NO_LINE_AVALIABLE = 12,
        ERR_ROLE_FORBID = 13,
        ERR_ROLE_NOT_LINED = 14,
        ERR_TWEEN_AREA_SERVER = 15,
        ERR_TEAM_INVITE_FAILED = 16,
        ERR_TEAM_ACCEPT_FAILED = 17,
        ERR_NO_VITALITY = 18,
        ERR_COUNTER_LIMIT = 19,
        ERR_NOT_ENOUGH_PREMISE = 20,
        ERR_DungeonSolo_FIGHT_POWER = 21,
        ERR_PLATFORM_CANCEL_TEAM_DISBAND = 22,
        ERR_PLATFORM_CANCEL_TIMEOUT = 23,
        ERR_PLATFORM_CANCEL_PLAYER = 24,
        ERR_LEAGUE_ROLE_NOT_IN_APPLICANTS = 25,
        ERR_LEAGUE_HELP_INFO_OK = 26,
        ERROR_MAIL_EXCEED_INV_CAP = 27,
        ERROR_MAIL_EXCEED_SUB_INV_CAP = 28,
        ERROR_ARENA_MAX_FAILED = 29,
        ERROR_ARENA_TICKET_NO_ENOUGH = 30,
        ERROR_ARENA_MEMBER_FAILED = 31,
        ERROR_NOT_IN_LINE = 32,
        ERROR_BATTLE_NOT_START = 33
    }
}
