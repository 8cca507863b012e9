namespace GNET
{
    /// <summary>
    /// Why an item left the inventory (drop_type of the item drop command).
    /// </summary>
    public enum ITEM_DROP_TYPE
    {
        ITEM_DROP_TYPE_REQUIRE = 1
    }
}
