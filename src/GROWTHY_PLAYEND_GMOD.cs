/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_PLAYEND_GMOD
{
    DUNGEUN = 0,
    FIELD_PLAY = 1,
    EVENT = 2,
}
