/*
 * Shows one row comparing the host's fight power with another fight power for a single comparison
 * type. Each side gets a bar scaled to the larger of the two values. Init stores the row data and
 * an optional list of child rows, marks whether the row can fold open, and fills both sides. It
 * then fills SubScrollView with one nested cell per child row. Nested cells receive a null child
 * list, so they report no child content and set up their own grid with zero cells. SetSelect
 * switches the folded and unfolded markers on both sides together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgFightPowerCompareCell : DlgFoldingScrollCell
{
    public DlgGridView SubScrollView;

    public FightPowerInfo MyFightPower;

    public FightPowerInfo OtherFightPower;

    public UnityEngine.GameObject FoldingFlag, NotFoldingFlag, OtherFoldingFlag, OtherNotFoldingFlag;

    private UIDataFightPowerCompare mData = null;

    private List<UIDataFightPowerCompare> mDataList = new List<UIDataFightPowerCompare>();

    public void Init(int index, UIDataFightPowerCompare data, List<UIDataFightPowerCompare> subDataList)
    {
        this.mDataList = subDataList;
        this.mData = data;

        // A null child list, not an empty one, marks the row as not foldable; an empty list still
        // counts as having child content.
        base.IsHaveChildContent = this.mDataList != null;

        this.RefreshUI();

        if (SubScrollView != null)
        {
            var subCount = this.mDataList == null ? 0 : this.mDataList.Count;
            SubScrollView.Init(subCount, this.OnCreatCell, null);
            SubScrollView.UpdateView(0);
        }
    }

    public void RefreshUI()
    {
        if (this.mData == null)
        {
            return;
        }

        // The stored type is cast to the compare-type enum for the lookup; with no data or no
        // matching info, the labels and bars keep their previous values.
        var info = UEObserveMan.Get().GetCompareInfoByCompareType((UEObserveMan.FightPowerCompareType)this.mData.fightPowerType);
        if (info == null)
        {
            return;
        }

        // Each side is passed its own value first and the other side's second, so the larger side
        // fills its bar and the smaller one shows its share.
        SetInfo(this.MyFightPower, info.MyFightPower, info.OtherFightPower);
        SetInfo(this.OtherFightPower, info.OtherFightPower, info.MyFightPower);
    }

    public void SetInfo(FightPowerInfo info, int power1, int power2)
    {
        if (info == null)
        {
            return;
        }

        // Example: power1 300 and power2 600 give max 600 and ratio 0.5. When max is zero or
        // below, ratio stays 0, so nothing is divided by zero.
        var max = power1 > power2 ? power1 : power2;
        float ratio = 0;
        if(max > 0)
        {
            ratio = (float)power1 / max;
        }
        if (info.TypeLabel != null)
        {
            // Both sides show the same row name, taken from the stored row data.
            info.TypeLabel.text = this.mData.name;
        }
        if (info.PowerLabel != null)
        {
            info.PowerLabel.text = power1.ToString();
        }
        if (info.Slider != null)
        {
            info.Slider.value = ratio;
        }
    }

    public void OnCreatCell(DlgGridCell cell, int index)
    {
        if (cell != null)
        {
            DlgFightPowerCompareCell item = cell as DlgFightPowerCompareCell;
            if (item != null)
            {
                // The index points into the list given to Init, and passing null makes the nested
                // cell a leaf.
                item.Init(index, this.mDataList[index], null);
            }
        }
    }

    public void SetSelect(bool isSelect)
    {
        if (this.FoldingFlag != null)
        {
            this.FoldingFlag.SetActive(!isSelect);
        }
        if (this.NotFoldingFlag != null)
        {
            this.NotFoldingFlag.SetActive(isSelect);
        }
        if (this.OtherFoldingFlag != null)
        {
            this.OtherFoldingFlag.SetActive(!isSelect);
        }
        if (this.OtherNotFoldingFlag != null)
        {
            this.OtherNotFoldingFlag.SetActive(isSelect);
        }
    }

    [System.Serializable]
    public class FightPowerInfo
    {
        public UILabel TypeLabel;
        public UILabel PowerLabel;
        public UISlider Slider;
    }

}
