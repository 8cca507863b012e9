/*
 * Lists medal property strings in a scroll view, one label cell per string, filled by ShowProp.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 勋章属性预览框
/// </summary>
public class DlgHostMedalPropPreview : DlgPanel
{
    public DlgScrollView ScrollView;

    private List<string> props;

    public override void OnInit()
    {
        base.OnInit();

        if (props != null && ScrollView != null)
        {
            ScrollView.Init(0, null);
            ScrollView.UpdateView();
        }
    }

    /// <summary>
    /// Keeps the list reference and rebuilds the view with one cell per entry; a null list leaves
    /// the view as it was.
    /// </summary>
    public void ShowProp(List<string> strList)
    {
        props = strList;
        
        if (props != null && ScrollView != null)
        {
            ScrollView.Init(props.Count, OnCreateScrollCell);
            ScrollView.UpdateView();
        }
    }

    /// <summary>
    /// Each cell's label shows the string at the same index in props.
    /// </summary>
    void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        UILabel label = cell.GetCellComponent<UILabel>((int)DlgScrollViewCell.ComponentIndex.Label);
        if (label != null)
        {
            label.text = props[index];
        }
    }
}
