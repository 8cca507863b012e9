/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_ITEM_RSLT
{
    SUCCESS = 0,
}
