/*
 * Summary panel that lists one attribute text per entry from the owned titles and shows their
 * total fight power. NoAttributeView is visible only when the list is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;

public class DlgAdventureNameAllAttribute : DlgPanel
{
    /// <summary>
    /// 获取的所有属性
    /// </summary>
    public DlgScrollView	  AttributeView;
    public UILabel            FightPowerLabel;
    public GameObject         NoAttributeView;


    private List<string>	  mAttributes;

    public override void OnInit()
    {
        base.OnInit();

        var titleMan = UEGlobal.GetTitleMan();

        mAttributes = titleMan.GetAllHaveTitleDesc();


        if (this.FightPowerLabel != null)
        {
            this.FightPowerLabel.text = titleMan.GetAllHaveTitleFightPower().ToString();
        }

        if (this.AttributeView != null)
        {
            this.AttributeView.Init(mAttributes.Count, OnCreateAttrCell);
            this.AttributeView.UpdateView();
        }

        if (this.NoAttributeView != null)
        {
            this.NoAttributeView.SetActive(mAttributes.Count == 0);
        }
    }

    private void OnCreateAttrCell( DlgGridCell cell , int index)
    {
        // Writes the text into the cell's first UILabel component.
        var t = cell.GetCellComponent<UILabel>(0);
        if (t != null)
        {
            t.text = mAttributes[index];
        }
    }
}
