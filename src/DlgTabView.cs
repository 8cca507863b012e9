using UnityEngine;

/// <summary>
/// A row of tabs made from a list of names; selecting a tab calls the select callback.
/// </summary>
public class DlgTabView : DlgDynGridViewBase
{
    protected string[] mNames;

    public void Init(string[] names, DlgGridViewBase.DelegateCellEvent selectCellCallback = null)
    {
        mNames = names ?? new string[0];
        base.Init(mNames.Length, OnCreateTab, selectCellCallback);
    }

    private void OnCreateTab(DlgGridCell cell, int index)
    {
        DlgTabCell tab = cell as DlgTabCell;
        if (tab != null && mNames != null && index >= 0 && index < mNames.Length)
        {
            tab.Init(mNames[index]);
        }
    }

    protected override System.Type GetCellType()
    {
        return typeof(DlgTabCell);
    }
}
