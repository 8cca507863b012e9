using UnityEngine;

/// <summary>
/// A scroll cell that unfolds its child content when selected and folds when selected again or
/// unselected.
/// </summary>
public class DlgFoldingScrollCell : DlgScrollCell
{
    public bool _enableFolding = true;
    public GameObject _childContent;

    private bool mIsFolding = true;

    public bool IsHaveChildContent { get; set; }

    /// <summary>
    /// True while folded (child content hidden).
    /// </summary>
    public bool IsFolding
    {
        get { return mIsFolding; }
        set
        {
            mIsFolding = value;
            if (_childContent != null)
            {
                _childContent.SetActive(!value);
            }
        }
    }

    public DlgFoldingScrollCell()
    {
        IsHaveChildContent = true;
    }

    public override void OnSelected(bool isSelected)
    {
        base.OnSelected(isSelected);
        if (!_enableFolding || !IsHaveChildContent)
        {
            return;
        }
        bool folding = isSelected ? !mIsFolding : true;
        if (folding != mIsFolding)
        {
            IsFolding = folding;
            OnExtend(!folding);
        }
    }

    /// <summary>
    /// Called when the cell unfolds (true) or folds (false).
    /// </summary>
    public virtual void OnExtend(bool isExtend)
    {
    }
}
