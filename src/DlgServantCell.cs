using UnityEngine;

/// <summary>
/// A companion (servant) slot: icon, level, stars, locked/empty state and red point.
/// </summary>
public class DlgServantCell : DlgGridCell
{
    /// <summary>
    /// Indexes of the cell components that stand for controls.
    /// </summary>
    public enum ControlIndex
    {
        SUMMON_SIGN = 1,
    }

    /// <summary>
    /// Indexes of the cell components that show the companion.
    /// </summary>
    public enum ServantCellComp
    {
        CELL_STAR0 = 0,
    }

    public UISprite IconSprite;
    public UILabel LvLabel;
    public UILabel StarLabel;
    public GameObject LockNode;
    public GameObject EmptyNode;

    public UEHostServant.ServantItem Item { get; protected set; }
    public bool IsLocked { get; protected set; }

    /// <summary>
    /// Shows the companion (null: an empty slot); isLocked shows the slot as not yet opened.
    /// </summary>
    public virtual void Init(UEHostServant.ServantItem item, bool isLocked)
    {
        Item = item;
        IsLocked = isLocked;
        if (LockNode != null)
        {
            LockNode.SetActive(isLocked);
        }
        if (EmptyNode != null)
        {
            EmptyNode.SetActive(item == null && !isLocked);
        }
        if (IconSprite != null)
        {
            IconSprite.gameObject.SetActive(item != null);
            if (item != null)
            {
                UEUITools.SetSpriteName(IconSprite, item.GetIcon());
            }
        }
        if (item != null)
        {
            SetLevel(item.GetShowLevel());
            SetStarNum(item.GetShowStarNum());
        }
        CheckRedPoint();
    }

    public void SetLevel(int level)
    {
        if (LvLabel != null)
        {
            LvLabel.text = UIUtility.GetLevelText(level);
        }
    }

    public void SetStarNum(int starNum)
    {
        if (StarLabel != null)
        {
            StarLabel.text = starNum.ToString();
        }
    }

    public void SetShowGray(bool isGray)
    {
        SetGray(isGray);
    }

    public bool IsEmptySlot()
    {
        return Item == null && !IsLocked;
    }

    public bool IsSummoned()
    {
        return Item != null && Item.IsSummoned();
    }

    /// <summary>
    /// World position of the cell's centre.
    /// </summary>
    public new Vector3 GetCenterPos()
    {
        return transform.position;
    }

    /// <summary>
    /// Slots with red points (summon, equipment) override it.
    /// </summary>
    protected virtual void CheckRedPoint()
    {
    }
}
