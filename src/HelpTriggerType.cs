/// <summary>Help events by trigger.</summary>
public enum HelpTriggerType
{
    HTT_GET_ITEM = HelpEventType.GAIN_SPEC_ITEM,
}
