/// <summary>How a talk (dialog template) is shown.</summary>
public enum UETalkType
{
    NONE = 0,
}
