/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_SOCIAL_RSN
{
    SEND_INVITE = 0,
    ACCEPT_INVITE = 1,
    SEND_PRESENT = 2,
    RECEIVE_PRESENT = 3,
}
