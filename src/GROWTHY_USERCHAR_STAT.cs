/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_USERCHAR_STAT
{
    OWN = 0,
    DELETE = 1,
}
