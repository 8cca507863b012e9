using UnityEngine;

/// <summary>
/// Base of the dialogs that pick how many of an item to use or buy: the item, a count between 1
/// and the maximum changed by the add / reduce / max buttons, and a confirm button.
/// </summary>
public class DlgItemCountSetBase : DlgPanel
{
    public const int DEFAULT_MAX_COUNT = 999;

    public UILabel _itemName;
    public UILabel _countLabel;
    public DlgButton _addBtn;
    public DlgButton _reduceBtn;
    public DlgButton _maxBtn;
    public DlgButton _sureBtn;
    public DlgButton _cancelBtn;

    protected uint mItemTid;
    protected int mMaxCount = DEFAULT_MAX_COUNT;

    public int ItemCount { get; protected set; }

    public override void OnInit()
    {
        base.OnInit();
        if (_addBtn != null)
        {
            _addBtn.SetOnClickCallback(OnAdd);
            _addBtn.SetKeepPressTickCallback(OnAdd);
        }
        if (_reduceBtn != null)
        {
            _reduceBtn.SetOnClickCallback(OnReduce);
            _reduceBtn.SetKeepPressTickCallback(OnReduce);
        }
        if (_maxBtn != null)
        {
            _maxBtn.SetOnClickCallback(OnMax);
        }
        if (_sureBtn != null)
        {
            _sureBtn.SetOnClickCallback(ClickSureBtn);
        }
        if (_cancelBtn != null)
        {
            _cancelBtn.SetOnClickCallback(Close);
        }
    }

    /// <summary>
    /// Starts on one of the item; maxValue caps the count (DEFAULT_MAX_COUNT when not positive).
    /// </summary>
    public virtual void InitData(uint id, int maxValue = -1)
    {
        mItemTid = id;
        mMaxCount = maxValue > 0 ? maxValue : DEFAULT_MAX_COUNT;
        ItemCount = 1;
        if (_itemName != null)
        {
            UEIvtrItem item = UEIvtrItem.CreateItem(id, 0u, 1, null);
            _itemName.text = item != null ? item.Name : string.Empty;
        }
        UpdateUI();
    }

    public void SetCount(int count)
    {
        ItemCount = Mathf.Clamp(count, 1, Mathf.Max(1, mMaxCount));
        UpdateUI();
    }

    private void OnAdd()
    {
        SetCount(ItemCount + 1);
    }

    private void OnReduce()
    {
        SetCount(ItemCount - 1);
    }

    private void OnMax()
    {
        SetCount(mMaxCount);
    }

    /// <summary>
    /// Confirm; the dialogs act on the chosen count.
    /// </summary>
    protected virtual void ClickSureBtn()
    {
    }

    protected virtual void UpdateUI()
    {
        if (_countLabel != null)
        {
            _countLabel.text = ItemCount.ToString();
        }
    }
}
