/// <summary>Bind-state flags of an item.</summary>
public enum ITEM_BIND_STATE
{
    ITEM_BIND_USE_TIMES = 1,
}
