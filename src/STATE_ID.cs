/// <summary>
/// The states of an object's state machine.
/// </summary>
public enum STATE_ID
{
    STATE_STAND = 0,
    STATE_PATHMOVE,
    STATE_DEAD,
    STATE_CONTROLLED,
    STATE_ENCHANT,
    STATE_HUGGED,
    STATE_FURNITURE_INTERACTION,
    STATE_WEDDINGPARADE,
    STATE_AUTOMOVE,
    STATE_TRACE,
}
