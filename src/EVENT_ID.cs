/// <summary>
/// The events that move an object's state machine from state to state.
/// </summary>
public enum EVENT_ID
{
    EVENT_STAND = 0,
    EVENT_HP_AUTOMOVE,
    EVENT_HP_TRACE,
    EVENT_CONTROLLED,
    EVENT_WEDDINGPARADE,
    EVENT_DEAD,
    EVENT_SERVMOVE,
}
