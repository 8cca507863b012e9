/*
 * Lists every pending sign-up across all team platforms and cancels one when its row is chosen.
 * UpdateTeamInfo gathers the sign-ups each platform manager holds, skipping unregistered ones, and
 * rebuilds the list; if none remain while the panel is shown, it closes instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sign-ups waiting for a match on every team platform (dungeons, arena, battles ...): each
/// with its dungeon and state; choosing one cancels it. Closes when nothing is signed up.
/// </summary>
public class DlgTeamWaiting : DlgPanel
{
    public DlgScrollView _registerList;

    /// <summary>
    /// Parallel to mMans: the entry at each index is served by the manager at the same index.
    /// </summary>
    private List<UETeamPlatformBaseMan.RegisterInfo> mInfos = new List<UETeamPlatformBaseMan.RegisterInfo>();
    private List<UETeamPlatformBaseMan> mMans = new List<UETeamPlatformBaseMan>();

    public override void OnShow()
    {
        base.OnShow();
        UpdateTeamInfo();
    }

    public void UpdateTeamInfo()
    {
        mInfos = new List<UETeamPlatformBaseMan.RegisterInfo>();
        mMans = new List<UETeamPlatformBaseMan>();
        // Walks each platform type from 0 up to COUNT; types with no manager are skipped.
        for (int t = 0; t < (int)UETeamPlatformBaseMan.PlatformType.COUNT; t++)
        {
            UETeamPlatformBaseMan man = UETeamPlatformBaseMan.GetTeamPlatformManByType((UETeamPlatformBaseMan.PlatformType)t);
            if (man == null)
            {
                continue;
            }
            for (int i = 0; i < man.RegisterInfoList.Count; i++)
            {
                UETeamPlatformBaseMan.RegisterInfo info = man.RegisterInfoList[i];
                if (info != null && info.state != UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister)
                {
                    mInfos.Add(info);
                    mMans.Add(man);
                }
            }
        }
        // Hidden and empty, the panel is not closed, but the list is rebuilt with zero cells.
        if (mInfos.Count == 0 && IsShow())
        {
            Close();
            return;
        }
        if (_registerList != null)
        {
            _registerList.Init(mInfos.Count, OnCreateCell, OnSelectCell);
            _registerList.UpdateView();
        }
    }

    /// <summary>Cancels the sign-up shown at index.</summary>
    public void CancelRegister(int index)
    {
        if (index >= 0 && index < mInfos.Count)
        {
            // The cancel goes to the manager that holds this sign-up, with its dungeon id.
            mMans[index].DoRegisterCancel(mInfos[index].instanceId);
        }
    }

    private void OnSelectCell(DlgGridCell cell, int index)
    {
        // Choosing a row cancels at once, without asking.
        CancelRegister(index);
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mInfos.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            DYNAMIC_INSTANCE_CONFIG conf = UEDataUtil.GetDungeonConfig(mInfos[index].instanceId);
            // Falls back to the dungeon id when no config is found, followed by the state's enum
            // name.
            label.text = (conf != null ? conf.name : mInfos[index].instanceId.ToString()) + " " + mInfos[index].state;
        }
    }
}
