namespace ProtoTable
{
    /// <summary>
    /// Monster template of the config space; its callers read only the name.
    /// </summary>
    public class MONSTER_CONFIG : DATA_CONFIG
    {
    }
}
