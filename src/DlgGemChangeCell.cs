/// <summary>
/// Grid cell for the gem conversion list; it forwards a pack item to its attached inventory display
/// and does nothing when no display is attached.
/// </summary>
public class DlgGemChangeCell : DlgGridCell 
{
    public DlgInventoryItem inventoryItem;


	public DlgGemChangeCell () 
	{
		
	}

    /// <summary>
    /// 设置宝石显示 （玩家背包中）
    /// </summary>
    /// <param name="item"></param>
    public void SetItem(UEIvtrItem item)
    { 
        if(inventoryItem != null)
        {
            inventoryItem.SetItem(item);
        }
    }
}
