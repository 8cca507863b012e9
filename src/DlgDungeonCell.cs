using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgDungeonCell: the members the code calls on it.
/// </summary>
public class DlgDungeonCell : DlgGridCell
{
    public void RefreshTeamRegisterInfo()
    {
        throw new NotImplementedException();
    }

    public void ShowOperateFlag()
    {
        throw new NotImplementedException();
    }

    public bool NormalEnterBtn;

    public bool HellEnterBtn;

    public bool NormalTeamEnterBtn;

    public bool HellTeamEnterBtn;

    public bool NormalWipeoutBtn;

    public bool IsFolding;

    public bool isFoldFinish;

    public void UpdateUI()
    {
        throw new NotImplementedException();
    }

    public void ResultOfWipeout(UEGSS2CInstanceWipeoutRe wipeoutRe)
    {
        throw new NotImplementedException();
    }

    public void Init(int index, UIDataDungeon data)
    {
        throw new NotImplementedException();
    }
}
