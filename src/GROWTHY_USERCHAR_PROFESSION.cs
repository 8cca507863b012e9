/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_USERCHAR_PROFESSION
{
    WARRIOR = 0,
    WIZARD = 1,
    ARCHER = 2,
    ROGUE = 3,
    DANCER = 4,
}
