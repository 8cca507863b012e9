/*
 * Keeps per-player state for the two sides of a watched PK match, fed by competition info packets,
 * and refreshes DlgPKWatch when it is shown. Packets are stored only while PKWatchOn is set. Each
 * packet is sorted into a side by its buff id, then either added as a new member, which triggers a
 * full team redraw, or merged into an existing member, which triggers a single-row refresh.
 * SetPKWatch(true) clears both lists before opening the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Snapshot of one watched player. SetInfo overwrites every field from the latest packet.
/// </summary>
public class UEPKMemberInfo
{
    public long PlayerID { get; set; }

    public int Level { get; set; }

    public int Profession { get; set; }

    public int CurHp { get; set; }

    public int MaxHp { get; set; }

    public long SelTarget { get; set; }

    public long TeamID { get; set; }

    public int BuffID { get; set; }

    public void SetInfo(UEGSS2CPlayerCompetitionInfo info)
    {
        PlayerID = info.player_id;
        Level = info.player_lvl;
        Profession = info.prof;
        CurHp = info.hp;
        MaxHp = info.max_hp;
        TeamID = info.team_id;
        SelTarget = info.target_id;
        BuffID = info.buff_id;
    }
}

public class UEPKWatchMan
{
    public enum PK_TEAM
    {
        LEFT,
        RIGHT,
    }

    /// <summary>
    /// A packet whose buff_id equals the first constant goes to the LEFT list, the second goes to
    /// RIGHT, and any other value is ignored.
    /// </summary>
    private const int TEAM_1_BUFF_ID = 806;
    private const int TEAM_2_BUFF_ID = 807;

    /// <summary>
    /// 飞升试炼相关
    /// </summary>
    private List<UEPKMemberInfo> mLstTeamMember1 = new List<UEPKMemberInfo>();
    private List<UEPKMemberInfo> mLstTeamMember2 = new List<UEPKMemberInfo>();

    /// <summary>
    /// 观战
    /// </summary>
    public bool PKWatchOn { get; private set; }

    /// <summary>
    /// Does nothing when the state is unchanged. Turning on clears the old members before the
    /// dialog opens, so no stale rows appear.
    /// </summary>
    public void SetPKWatch(bool on)
    {
        if (PKWatchOn == on)
        {
            return;
        }

        if (on)
        {
            ClearInfo();
            UEGlobal.GetUIMan().OpenDialog<DlgPKWatch>();
            PKWatchOn = on;
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgPKWatch>();
            PKWatchOn = on;
        }
    }

    public List<UEPKMemberInfo> GetPKTeamMembers(PK_TEAM team)
    {
        if (team == PK_TEAM.LEFT)
        {
            return mLstTeamMember1;
        }
        else if (team == PK_TEAM.RIGHT)
        {
            return mLstTeamMember2;
        }

        return null;
    }

    public UEPKMemberInfo GetPKMemberInfo(PK_TEAM team, long roleid)
    {
        // Any value other than LEFT reads the right-side list. Returns null when no member has
        // that id.
        List<UEPKMemberInfo> lstTemp = (team == PK_TEAM.LEFT) ? mLstTeamMember1 : mLstTeamMember2;

        UEPKMemberInfo mStringDataToMember = lstTemp.Find(o => o.PlayerID == roleid);
        return mStringDataToMember;
    }

    public void ClearInfo()
    {
        if (mLstTeamMember1.Count > 0)
        {
            mLstTeamMember1.Clear();
        }
        if (mLstTeamMember2.Count > 0)
        {
            mLstTeamMember2.Clear();
        }
    }

    public void OnRecvMemInfo(UEGSS2CPlayerCompetitionInfo info)
    {
        // Packets that arrive while watching is off are dropped, not buffered.
        if (info == null || info.buff_id == 0 || PKWatchOn == false)
        {
            return;
        }

        UEPKMemberInfo member = null;

        if (info.buff_id == TEAM_1_BUFF_ID)
        {
            member = mLstTeamMember1.Find(o => o.PlayerID == info.player_id);

            if (member == null)
            {
                member = new UEPKMemberInfo();
                member.SetInfo(info);

                mLstTeamMember1.Add(member);
                // A new member changes the list length, so the whole team is redrawn, while an
                // update only refreshes the member's own row.
                TeamInfoUpdata(PK_TEAM.LEFT);
            }
            else
            {
                member.SetInfo(info);
                MemberInfoUpdate(PK_TEAM.LEFT, info.player_id);
            }
        }
        else if (info.buff_id == TEAM_2_BUFF_ID)
        {
            member = mLstTeamMember2.Find(o => o.PlayerID == info.player_id);

            if (member == null)
            {
                member = new UEPKMemberInfo();
                member.SetInfo(info);

                mLstTeamMember2.Add(member);
                TeamInfoUpdata(PK_TEAM.RIGHT);
            }
            else
            {
                member.SetInfo(info);
                MemberInfoUpdate(PK_TEAM.RIGHT, info.player_id);
            }
        }
    }

    public void TeamInfoUpdata(PK_TEAM team)
    {
        DlgPKWatch dlg = UEGlobal.GetUIMan().GetDialog<DlgPKWatch>();
        // The member data is stored even when the dialog is hidden. Only the redraw is skipped.
        if (dlg != null && dlg.IsShow())
        {
            dlg.UpdateTeamList(team);
        }
    }

    public void MemberInfoUpdate(PK_TEAM team, long roleid)
    {
        DlgPKWatch dlg = UEGlobal.GetUIMan().GetDialog<DlgPKWatch>();
       
        if(dlg != null && dlg.IsShow())
        {
            dlg.RefreshMember(team, roleid);
        }
    }

    /// <summary>
    /// Clears the stored members and the dialog contents but leaves PKWatchOn and the dialog's open
    /// state as they are.
    /// </summary>
    public void Release()
    {
        ClearInfo();

        DlgPKWatch dlg = UEGlobal.GetUIMan().GetDialog<DlgPKWatch>();
        if (dlg != null)
        {
            dlg.Clear();
        }
    }
}
