/// <summary>System message sources: a chat whose source role id is one of these is a system message.</summary>
public enum CHAT_SRC_TYPE
{
    MSG_RENAME = 1,
    MSG_GM_BROADCAST = 2,
    MSG_LUCKY_DRAW = 3,
    MSG_TASK = 4,
    MSG_LEAGUE_MEMBER_DEATH = 5,
    MSG_RECEIVE_FLOWER = 6,
    MSG_INSTANCE_OPEN_REQ = 7,
    MSG_TEAM_LOOT = 8,
    MSG_SERVANT_EQUIP_UPGRADE = 9,
    MSG_LEAGUE_HELP_SACRIFICE = 10,
    MSG_LEAGUE_HELP_SACRIFICE_RE = 11,
    MSG_LEAGUE_BOSS_ACTIVITY_START = 12,
    MSG_HOME_BUY_HOUSE = 13,
    MSG_HOME_INDOOR_UPDATE = 14,
    MSG_HOME_NEW_WORLD_OPEN = 15,
}
