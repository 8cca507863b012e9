/// <summary>Tag of a growth log event; its name is what the log sends.</summary>
public enum GROWTHY_ACHIEVEMENT_TAG
{
    ACHIEVEMENT = 0,
    QUEST = 1,
}
