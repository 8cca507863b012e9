/// <summary>
/// Progress of a file fetched before login (server list, version file).
/// </summary>
public enum SERVER_LINK_LOAD_TYPE
{
    INIT = 0,
    LOADING,
    LOADED,
    FINISHED,
    ERROR,
}
