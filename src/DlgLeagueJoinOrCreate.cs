using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A host in no league chooses: join one (the first page of the league list is asked for;
/// GetLeagueBasicInfoList_Re opens DlgLeagueJoin) or create one (DlgLeagueCreate).
/// </summary>
public class DlgLeagueJoinOrCreate : DlgPanel
{
    public DlgButton _joinBtn;
    public DlgButton _createBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_joinBtn != null)
        {
            _joinBtn.SetOnClickCallback(OnJoinClick);
        }
        if (_createBtn != null)
        {
            _createBtn.SetOnClickCallback(OnCreateClick);
        }
    }

    private void OnJoinClick()
    {
        UEC2SDlv.GetLeaguesList(0);
    }

    private void OnCreateClick()
    {
        Close();
        UEGlobal.GetUIMan().OpenDialog<DlgLeagueCreate>(false);
    }
}
