using System;
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Creating a league: its name, checked for blanks and bad words before CreateLeague goes out
/// (CreateLeague_Re closes this and opens the league).
/// </summary>
public class DlgLeagueCreate : DlgPanel
{
    public UIInput _nameInput;
    public DlgButton _createBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_createBtn != null)
        {
            _createBtn.SetOnClickCallback(OnCreateClick);
        }
    }

    private void OnCreateClick()
    {
        string name = _nameInput != null ? _nameInput.value : null;
        if (string.IsNullOrEmpty(name) || !UEGlobal.CheckNameBadWords(name))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("INVALID_NAME"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }
        GNET.CreateLeague cm = new GNET.CreateLeague();
        cm.roleid = session.CharacterID;
        cm.uclient_sid = 0;
        cm.cost_type = 0;
        cm.league_name = new Octets(name);
        session.SendNetData(cm);
    }
}
