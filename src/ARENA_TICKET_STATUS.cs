/// <summary>State of an arena ticket.</summary>
public enum ARENA_TICKET_STATUS
{
    OUT = 0,
}
