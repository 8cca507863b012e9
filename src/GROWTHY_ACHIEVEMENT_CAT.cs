/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_ACHIEVEMENT_CAT
{
    DEFAULT = 0,
    DAILY = 1,
    EXPERIENCE = 2,
}
