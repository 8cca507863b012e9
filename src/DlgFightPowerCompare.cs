/*
 * Fight-power comparison panel between the host player and an observed player. OnInit fills both
 * header blocks through SetInfo. It then sorts the comparison config into root rows (type 1) and
 * child lists keyed by fromIndex. The folding list, with one row per root, is shown only when the
 * observed player has fight-power data; otherwise the empty-state node is shown. Selecting a row
 * highlights it, unless the row reports folding, in which case no row stays highlighted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DlgFightPowerCompare : DlgPanel
{
    [Serializable]
    public class FightPowerInfo
    {
        public UISprite ProfSp;
        public UILabel NameLabel;
        public UILabel FightPowerCountLabel;
    }

    public DlgFoldingScrollView FightPowerView;
    public FightPowerInfo MyFightPowerInfo;
    public FightPowerInfo OtherFightPowerInfo;
    public GameObject NoFightPowerNode;

    UEObserveMan mObserveMan;
    UEHostPlayer mHostPlayer;

    List<UIDataFightPowerCompare> mLstFightPowerCompare;

    List<UIDataFightPowerCompare> mXmlRoot = new List<UIDataFightPowerCompare>();
    Dictionary<int, List<UIDataFightPowerCompare>> mXmlSub = new Dictionary<int, List<UIDataFightPowerCompare>>();
    int mCurSelectCellIndex;

    public override void OnInit()
    {
        base.OnInit();

        // mObserveMan and mHostPlayer must be set before SetInfo, which reads both.
        mObserveMan = UEObserveMan.Get();
        mHostPlayer = UEGlobal.GetHostPlayer();
        mLstFightPowerCompare = UIDataUtil.GetLstFightPowerCompare();
        SetInfo();

        int rootCount = 0;
        if (mLstFightPowerCompare != null)
        {
            for (int i = 0; i < mLstFightPowerCompare.Count; ++i)
            {
                // Entries with type 1 become root rows in list order, so the n-th such entry is
                // shown by cell n.
                if (mLstFightPowerCompare[i].type == 1)
                {
                    mXmlRoot.Add(mLstFightPowerCompare[i]);
                    rootCount++;
                }
                // fromIndex groups entries under a root row, and the cell at that index receives
                // them as its child list. Negative values belong to no row. A root entry whose
                // fromIndex is 0 or more is also added to that group.
                int index = mLstFightPowerCompare[i].fromIndex;
                if (index >= 0)
                {
                    List<UIDataFightPowerCompare> list;
                    if (mXmlSub.TryGetValue(index, out list))
                    {
                        list.Add(mLstFightPowerCompare[i]);
                    }
                    else
                    {
                        mXmlSub[index] = new List<UIDataFightPowerCompare>();
                        mXmlSub[index]. Add(mLstFightPowerCompare[i]);
                    }
                }
            }
        }

        if (NoFightPowerNode != null)
        {
            // The empty-state node and the list are shown in opposite cases of the same check.
            NoFightPowerNode.SetActive(!mObserveMan.HasElsePlayerFightPower());
        }

        if (FightPowerView != null)
        {
            if (mObserveMan.HasElsePlayerFightPower())
            {
                FightPowerView.Show();
                // rootCount always equals mXmlRoot.Count, so every cell index has a root entry.
                FightPowerView.Init(rootCount, OnCreateScrollCell, OnSelectScrollCell);
                FightPowerView.UpdateView(0);
            }
            else
            {
                FightPowerView.Show(false);
            }
        }
    }

    public void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        DlgFightPowerCompareCell mFightPowerCompareCell = cell as DlgFightPowerCompareCell;
        if (mFightPowerCompareCell != null)
        {
            // Rows with no child entries get null instead of an empty list.
            if (mXmlSub.ContainsKey(index))
            {
                mFightPowerCompareCell.Init(index, mXmlRoot[index], mXmlSub[index]);
            }
            else
            {
                mFightPowerCompareCell.Init(index, mXmlRoot[index],null);
            }
        }
    }

    public void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        DlgFightPowerCompareCell mFightPowerCompareCell = cell as DlgFightPowerCompareCell;
        if (mFightPowerCompareCell != null)
        {
            // A cell reporting IsFolding sets the selection to -1, which matches no cell below.
            if (mFightPowerCompareCell.IsFolding)
            {
                mCurSelectCellIndex = -1;
            }
            else
            {
                mCurSelectCellIndex = index;
            }
        }
        RefreshScrollCell();
    }

    void RefreshScrollCell()
    {
        if (FightPowerView != null)
        {
            // Every cell is updated so the previously highlighted row is switched off; e.g.
            // selecting index 2 lights only cell 2.
            for (int i = 0; i < FightPowerView.GetCellCount(); ++i)
            {
                DlgFightPowerCompareCell mFightPowerCompareCell = FightPowerView.GetCell(i) as DlgFightPowerCompareCell;
                if (mFightPowerCompareCell != null)
                {
                    mFightPowerCompareCell.SetSelect(mCurSelectCellIndex == i);
                }
            }
        }
    }

    public void SetInfo()
    {
        // Uses the ALL comparison type; when that info is missing, neither header is filled.
        UEObserveMan.CompareInfo compareInfo = UEObserveMan.Get().GetCompareInfoByCompareType(UEObserveMan.FightPowerCompareType.ALL);
        if (compareInfo == null)
        {
            return;
        }

        if (mHostPlayer != null && MyFightPowerInfo != null)
        {
            SetFightPowerInfo(MyFightPowerInfo, mHostPlayer.Profession, mHostPlayer.Name, compareInfo.MyFightPower);
        }

        if (mObserveMan != null && mObserveMan.Demoinfo != null && OtherFightPowerInfo != null)
        {
            SetFightPowerInfo(OtherFightPowerInfo, mObserveMan.Demoinfo.profession, mObserveMan.Name, compareInfo.OtherFightPower);
        }
    }

    public void SetFightPowerInfo(FightPowerInfo info, int prof, string name, int fightPower)
    {
        if (info == null)
        {
            return;
        }

        if (info.ProfSp != null)
        {
            UEUITools.SetSpriteName(info.ProfSp, UEPlayerUtil.GetProfIcon(prof));
        }

        if (info.NameLabel != null)
        {
            info.NameLabel.text = name;
        }

        if (info.FightPowerCountLabel != null)
        {
            // The localized OBSERVE_FIGHT_POWER_COUNT text serves as a format string, with
            // fightPower as its argument.
            info.FightPowerCountLabel.text = string.Format(UEGlobal.GetString("OBSERVE_FIGHT_POWER_COUNT"), fightPower);
        }
    }
}
