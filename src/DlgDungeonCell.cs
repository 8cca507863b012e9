using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgDungeonCell: the members the code calls on it.
/// </summary>
public class DlgDungeonCell : DlgFoldingScrollCell
{
    public void RefreshTeamRegisterInfo()
    {
        throw new NotImplementedException();
    }

    public void ShowOperateFlag()
    {
        throw new NotImplementedException();
    }

    public DlgButton NormalEnterBtn;

    public DlgButton HellEnterBtn;

    public DlgButton NormalTeamEnterBtn;

    public DlgButton HellTeamEnterBtn;

    public DlgButton NormalWipeoutBtn;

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
