/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_USERITEM_CLASS
{
    WING = 0,
    RIDING = 1,
    PET = 2,
}
