/*
 * Handles the 3v3 match-found prompt using the arena manager's registration entry for the 3v3
 * instance. UpdataReadyInfo fills one name slot per matched member, marks those whose role ID is
 * in the accept list, and shows the accepted/matched count; the accept button shows only while the
 * state is MatchOk. Answer sends the player's choice with the entry's instance, team and pool IDs,
 * hides the accept button, and closes the panel on refusal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 3v3 match found: the matched players with a ready mark each, the accepted count, and the
/// accept and refuse buttons (the answer goes to the team platform).
/// </summary>
public class DlgArena3V3Match : DlgPanel
{
    public UILabel[] _memberNames;
    public GameObject[] _readyMarks;
    public UILabel _readyLabel;
    public DlgButton _acceptBtn;
    public DlgButton _refuseBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_acceptBtn != null)
        {
            _acceptBtn.SetOnClickCallback(() => Answer(true));
        }
        if (_refuseBtn != null)
        {
            _refuseBtn.SetOnClickCallback(() => Answer(false));
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdataReadyInfo();
    }

    static UETeamPlatformBaseMan.RegisterInfo GetMatch()
    {
        UEArenaMan arena = UEGlobal.GetArenaMan();
        // Finds the first registration entry for the 3v3 instance. Returns null when there is none
        // or when there is no arena manager.
        return arena != null ? arena.RegisterInfoList.Find(x => x != null && x.instanceId == (uint)UEArenaMan.ARENA3V3_INSTANCEID) : null;
    }

    private void Answer(bool agree)
    {
        UEArenaMan arena = UEGlobal.GetArenaMan();
        UETeamPlatformBaseMan.RegisterInfo info = GetMatch();
        if (arena != null && info != null)
        {
            arena.DoMatchEnter(agree, info.instanceId, info.TeamId, info.PoolId);
        }
        // Accept is hidden even when no request could be sent, so it cannot be pressed twice.
        if (_acceptBtn != null)
        {
            _acceptBtn.Show(false);
        }
        if (!agree)
        {
            Close();
        }
    }

    /// <summary>
    /// The matched players, who of them accepted, and "accepted/matched".
    /// </summary>
    public void UpdataReadyInfo()
    {
        UETeamPlatformBaseMan.RegisterInfo info = GetMatch();
        int matched = info != null && info.Memberlist != null ? info.Memberlist.Count : 0;
        int accepted = info != null && info.Acceptlist != null ? info.Acceptlist.Count : 0;
        // Slots beyond the matched count get empty names and hidden marks, and members beyond the
        // slot count are not shown.
        for (int i = 0; _memberNames != null && i < _memberNames.Length; i++)
        {
            GNET.Rpcdata.PlatformMemberInfo member = i < matched ? info.Memberlist[i] as GNET.Rpcdata.PlatformMemberInfo : null;
            if (_memberNames[i] != null)
            {
                _memberNames[i].text = member != null ? UEDataUtil.UnmarshalString(member.name) : string.Empty;
            }
            if (_readyMarks != null && i < _readyMarks.Length && _readyMarks[i] != null)
            {
                bool ready = false;
                // Matches by role ID against every accepted entry. For example, accepted roles {5,
                // 9} mark the member whose roleid is 9.
                for (int j = 0; member != null && j < accepted; j++)
                {
                    GNET.Rpcdata.PlatformMemberInfo a = info.Acceptlist[j] as GNET.Rpcdata.PlatformMemberInfo;
                    ready |= a != null && a.roleid == member.roleid;
                }
                _readyMarks[i].SetActive(ready);
            }
        }
        if (_readyLabel != null)
        {
            _readyLabel.text = string.Format("{0}/{1}", accepted, matched);
        }
        if (_acceptBtn != null && info != null)
        {
            _acceptBtn.Show(info.state == UETeamPlatformBaseMan.TeamPlatform_STATE.MatchOk);
        }
    }
}
