/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_PLAYEND_PWIN_DTL
{
    MOPUP1 = 0,
}
