/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_USERITEM_STATETYPE
{
    OWN = 0,
    EQUIP = 1,
    DELETE = 2,
}
