/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_GUILD_TAG
{
    CREATE = 0,
    JOIN = 1,
    WITHDRAWAL = 2,
    BANISHMENT = 3,
    BREAK_UP = 4,
    CANCEL_BREAK_UP = 5,
    CHANGE_NAME = 6,
    LEVEL_UP = 7,
    GET_GUILD_BONUS = 8,
}
