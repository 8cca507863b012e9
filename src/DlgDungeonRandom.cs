using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The random team dungeon: the daily tasks done so far, and whether the host waits in a random
/// match (registered through the team dungeon platform with a random type): the host signs up
/// alone for a random dungeon (random type 1, the server picks the dungeon) or cancels it.
/// </summary>
public class DlgDungeonRandom : DlgPanel
{
    public UILabel _taskLabel;
    // shown while a random match is registered
    public GameObject _registerObj;
    public DlgButton _registerBtn;
    public DlgButton _cancelBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_registerBtn != null) _registerBtn.SetOnClickCallback(OnRegisterClick);
        if (_cancelBtn != null) _cancelBtn.SetOnClickCallback(OnCancelClick);
    }

    private void OnRegisterClick()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (man != null)
        {
            man.DoRegister(0, 1);
        }
    }

    private void OnCancelClick()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (man == null)
        {
            return;
        }
        foreach (UETeamPlatformBaseMan.RegisterInfo info in man.RegisterInfoList)
        {
            if (info != null && info.RandomType != 0)
            {
                man.DoRegisterCancel(info.instanceId);
                return;
            }
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshTask();
        RefreshRegisterState();
    }

    public void RefreshTask()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null || _taskLabel == null)
        {
            return;
        }
        string result = string.Empty;
        hostTask.GetDailyTaskCompleteResult(ref result);
        _taskLabel.text = result;
    }

    public void RefreshRegisterState()
    {
        bool registered = false;
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (man != null)
        {
            foreach (UETeamPlatformBaseMan.RegisterInfo info in man.RegisterInfoList)
            {
                if (info != null && info.RandomType != 0)
                {
                    registered = true;
                    break;
                }
            }
        }
        if (_registerObj != null)
        {
            _registerObj.SetActive(registered);
        }
        if (_registerBtn != null) _registerBtn.Show(!registered);
        if (_cancelBtn != null) _cancelBtn.Show(registered);
    }
}
