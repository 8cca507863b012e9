/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_PLAYEND_PWIN
{
    WIN = 0,
    FAIL = 1,
    DRAW = 2,
}
