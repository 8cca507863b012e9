/// <summary>
/// Link quality grades, best first: callers compare with &gt;= to ask "this bad or worse".
/// </summary>
public enum PING_STATE
{
    GOOD = 0,
    NORMAL,
    MIDDLE_LOWER,
    BAD,
}
