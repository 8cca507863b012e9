/// <summary>Condition that opens a help event.</summary>
public enum IA_OPEN_CONDITION
{
    LEVEL = HelpEventType.REACH_LEVEL,
}
