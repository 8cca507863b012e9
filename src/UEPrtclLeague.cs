/*
 * Handles the client side of the league protocol: server replies and notifications about creating,
 * joining, leaving, ranking, renaming and dismissing a league. RegisterPrtclLeague binds each
 * message id to a private static handler. Each handler casts the Protocol to its concrete type and
 * reports a non-zero retcode through NotifyNetError. It then updates shared state reached through
 * UEGlobal (the league manager cache, the host league and its detail, loaded players), refreshes
 * any open dialogs and sends UEGrowthyMan guild events. Many handlers re-request member, apply or
 * host-league data rather than patching it locally.
 */
using System;
using GNET;
using Rpcdata = GNET.Rpcdata;

/// <summary>
/// Holds only static handlers with no fields, so the empty constructor creates nothing the handlers
/// use; they run only after RegisterPrtclLeague has put them in a ProtocolHandler.
/// </summary>
public class UEPrtclLeague
{
	public UEPrtclLeague()
	{
	}

	/// <summary>
	/// Handles the reply to a create request. On success it caches the returned league, makes the
	/// host player chairman and attaches the league to them. It then asks for the host league
	/// again, swaps the create dialog for the main dialog and sends a CREATE event. A missing
	/// league_info or host user ends with 0 and changes nothing.
	/// </summary>
	private static int On_Protocol_CreateLeague_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		// Every handler in this class returns 1 when there is no session and does nothing else, so
		// messages that arrive without a session leave league state untouched.
		if (session == null)
		{
			result = 1;
		}
		else
		{
			CreateLeague_Re createLeague_Re = (CreateLeague_Re)protocol;
			int retcode = (int)createLeague_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else if (createLeague_Re.league_info == null)
			{
				result = 0;
			}
			else
			{
				UEHostUser uEHostUser = UEGlobal.GetHostUser();
				if (uEHostUser == null)
				{
					result = 0;
				}
				else
				{
					UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_CREATE_SUCCES"), DlgTipMan.MessageType.SPECIAL);
					// The league must be cached before the GetLeague lookup below, or that lookup
					// by league_id could not find it.
					uEHostUser.LeagueMan.OnLeagueDataReceived(createLeague_Re.league_info);
					// The chairman caste is set even if the cache lookup below fails, so the caste
					// can change while the league and dialogs are not updated.
					UEGlobal.GetHostPlayer().LeagueCaste = LEAGUE_CASTES.CASTE_CHAIRMAN;
					UELeague league = uEHostUser.LeagueMan.GetLeague(createLeague_Re.league_info.league_id);
					// With no cached entry for the id, neither dialog changes and no CREATE event
					// is sent, although the success tip has already been shown.
					if (league != null)
					{
						UEGlobal.GetHostPlayer().SetLeague(league);
						if (UEGlobal.GetLeagueMan() != null)
						{
							UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
						}
						UEGlobal.GetUIMan().CloseDialog<DlgLeagueCreate>();
						UEGlobal.GetUIMan().OpenDialog<DlgLeagueMain>(bClearHistory: false);
						UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.CREATE, league.GetId(), league.GetLevel());
					}
					result = 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the full data of the host player's own league. The data goes into the league cache,
	/// the host's own member record is set and the league is attached to the host player. It also
	/// passes boss and skill data to their managers, requests page 0 of the apply list and
	/// refreshes DlgLeague if it exists.
	/// </summary>
	private static int On_Protocol_LeagueGet_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			LeagueGet_Re leagueGet_Re = (LeagueGet_Re)protocol;
			int retcode = (int)leagueGet_Re.retcode;
			if (retcode != 0)
			{
				// An error is only shown when the reply still carries a league id; with league_id
				// 0 a failed request ends quietly.
				if (leagueGet_Re.league_info.league_id != 0)
				{
					UEGlobal.NotifyNetError((NET_ERROR)retcode);
				}
				result = 0;
			}
			else if (leagueGet_Re.league_info.league_id == 0)
			{
				// A successful reply with league id 0 changes no local state, so a host without a
				// league keeps whatever was attached before.
				result = 0;
			}
			else
			{
				UEHostUser uEHostUser = UEGlobal.GetHostUser();
				if (uEHostUser == null)
				{
					result = 0;
				}
				else if (UEGlobal.GetLeagueMan() == null)
				{
					result = 0;
				}
				else
				{
					// The data is stored through the host user's league manager and then read back
					// through UEGlobal.GetLeagueMan(), so both must reach the same cache for the
					// lookup on the next line to find it.
					uEHostUser.LeagueMan.OnLeagueDataReceived(leagueGet_Re.league_info);
					UELeague league = UEGlobal.GetLeagueMan().GetLeague(leagueGet_Re.league_info.league_id);
					// The first entry of members is used as the host player's own member record.
					league.SetHostInfo(leagueGet_Re.league_info.members[0] as Rpcdata.LeagueMemberInfo);
					UEGlobal.GetHostPlayer().SetLeague(league);
					// Boss and skill data are passed on only when those managers exist; the league
					// itself is updated either way.
					if (UEGlobal.GetLeagueBossMan() != null)
					{
						UEGlobal.GetLeagueBossMan().SetLeagueBossInfo(leagueGet_Re.league_info.boss_infos);
					}
					if (UEGlobal.GetSkillLeagueMan() != null)
					{
						UEGlobal.GetSkillLeagueMan().SetLeagueSkillItemInfo(leagueGet_Re.league_info.skill_info);
					}
					// Page 0 of the apply list is requested each time the host league is loaded,
					// so the applicant data arrives in a later GetLeagueApplyList_Re.
					UEGlobal.GetLeagueMan().RequestLeagueApplyList(0u);
					DlgLeague dialog = UEGlobal.GetUIMan().GetDialog<DlgLeague>();
					if (dialog != null)
					{
						dialog.SetData();
					}
					result = 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Handles one page of the league list shown when looking for a league to join. An empty page
	/// gives a LEAGUE_NONE error tip and leaves the cached list alone. Otherwise the cached list is
	/// replaced with this page and the join dialog is opened and filled.
	/// </summary>
	private static int On_Protocol_GetLeagueList_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			GetLeagueBasicInfoList_Re getLeagueBasicInfoList_Re = (GetLeagueBasicInfoList_Re)protocol;
			if (getLeagueBasicInfoList_Re.leagues.Count <= 0)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_NONE"), DlgTipMan.MessageType.ERROR);
			}
			else
			{
				UEGlobal.GetUIMan().CloseDialog<DlgLeagueJoinOrCreate>();
				if (UEGlobal.GetHostUser() != null)
				{
					// Clearing before adding leaves only the leagues of this page in the cache;
					// PageNum and PageTotal are stored next to them for paging.
					UEGlobal.GetHostUser().LeagueMan.Clear();
					UEGlobal.GetHostUser().LeagueMan.PageNum = getLeagueBasicInfoList_Re.page_num;
					UEGlobal.GetHostUser().LeagueMan.PageTotal = getLeagueBasicInfoList_Re.page_total;
					for (int i = 0; i < getLeagueBasicInfoList_Re.leagues.Count; i++)
					{
						UEGlobal.GetHostUser().LeagueMan.OnLeagueDataReceived(getLeagueBasicInfoList_Re.leagues[i] as Rpcdata.LeagueBasicInfo);
					}
				}
				// The dialog is filled only if it shows after OpenDialog; it gets the raw list and
				// page numbers, not the cached objects.
				DlgLeagueJoin dlgLeagueJoin = UEGlobal.GetUIMan().OpenDialog<DlgLeagueJoin>(bClearHistory: false);
				if (dlgLeagueJoin != null && dlgLeagueJoin.IsShow())
				{
					dlgLeagueJoin.Init(getLeagueBasicInfoList_Re.leagues, getLeagueBasicInfoList_Re.page_num, getLeagueBasicInfoList_Re.page_total);
				}
			}
			// Both the empty and the filled case return 0.
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to the host player's own join application. On success it shows a tip
	/// naming the league if the league is cached, then closes DlgLeagueCreate whether or not the
	/// name was found.
	/// </summary>
	private static int On_Protocol_ApplyJoinLeague_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			ApplyJoinLeague_Re applyJoinLeague_Re = (ApplyJoinLeague_Re)protocol;
			int retcode = (int)applyJoinLeague_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else if (UEGlobal.GetLeagueMan() == null)
			{
				result = 0;
			}
			else
			{
				UELeague league = UEGlobal.GetLeagueMan().GetLeague(applyJoinLeague_Re.league_id);
				if (league != null)
				{
					UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("LEAGUE_APPLY_SUCCESS"), league.GetName()), DlgTipMan.MessageType.ERROR);
				}
				DlgLeagueCreate dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueCreate>();
				if (dialog != null)
				{
					dialog.Close();
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the result of accepting or refusing an applicant. The league manager is checked
	/// before the reply is read, so without one even errors are not shown.
	/// </summary>
	private static int On_Protocol_LeagueAuditApply_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else if (UEGlobal.GetLeagueMan() == null)
		{
			result = 0;
		}
		else
		{
			LeagueAuditApply_Re leagueAuditApply_Re = (LeagueAuditApply_Re)protocol;
			int retcode = (int)leagueAuditApply_Re.retcode;
			// This error means the applicant is no longer listed: after the tip, the page the
			// apply dialog shows is fetched again so the stale entry goes away.
			if ((NET_ERROR)retcode == NET_ERROR.ERR_LEAGUE_ROLE_NOT_IN_APPLICANTS)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				DlgLeagueApplyList dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueApplyList>();
				if (dialog != null)
				{
					UEGlobal.GetLeagueMan().RequestLeagueApplyList(dialog.Page);
				}
				result = 0;
			}
			else
			{
				if (retcode == 0)
				{
					// Any bAgree value other than 1 counts as a refusal and only shows a tip.
					if (leagueAuditApply_Re.bAgree != 1)
					{
						UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_AUDIT_REFUSE"), DlgTipMan.MessageType.ERROR);
					}
					else
					{
						// An accepted applicant who is loaded on this client gets the reserve
						// caste at once, before the member list reply arrives.
						UEPlayer player = UEGlobal.GetPlayer(leagueAuditApply_Re.apply_player_id, 0u);
						if (player != null)
						{
							player.LeagueCaste = LEAGUE_CASTES.CASTE_RESERVE;
						}
					}
					// After a successful audit the open apply list page and member page 0 are both
					// requested, so both lists reflect the change.
					DlgLeagueApplyList dialog2 = UEGlobal.GetUIMan().GetDialog<DlgLeagueApplyList>();
					if (dialog2 != null)
					{
						UEGlobal.GetLeagueMan().RequestLeagueApplyList(dialog2.Page);
					}
					UEGlobal.GetLeagueMan().RequestLeagueMemberList(0u);
				}
				else
				{
					UEGlobal.NotifyNetError((NET_ERROR)retcode);
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the notice of a new application by setting NewRequestJoin on the host league;
	/// nothing is set when the host has no league.
	/// </summary>
	private static int On_Protocol_NewApplyJoinLeague_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			NewApplyJoinLeague newApplyJoinLeague = (NewApplyJoinLeague)protocol;
			UELeague uELeague = UEGlobal.GetHostLeague();
			if (uELeague != null)
			{
				uELeague.NewRequestJoin = true;
			}
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Handles the notice that a player was expelled. It shows the expelled tip, sends a BANISHMENT
	/// event for the host league, clears the league from the named player and closes DlgLeagueMain
	/// if it is showing.
	/// </summary>
	private static int On_Protocol_NotifyLeagueKickout(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			NotifyLeagueKickout notifyLeagueKickout = (NotifyLeagueKickout)protocol;
			UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_EXPELED"), DlgTipMan.MessageType.ERROR);
			// The host league is read before ClearPlayerLeague, so its id and level are still
			// there for the event.
			UELeague league = UEGlobal.GetHostLeague();
			if (league != null)
			{
				UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.BANISHMENT, league.GetId(), league.GetLevel());
			}
			UELeagueUtils.ClearPlayerLeague(UEGlobal.GetPlayer(notifyLeagueKickout.roleid, 0u));
			DlgLeagueMain dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueMain>();
			if (dialog != null && dialog.IsShow())
			{
				dialog.Close();
			}
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Handles a page of applicants to the host league. It stores the page in the league detail
	/// with its page numbers, refreshes the apply dialog and sets the apply red point from the
	/// stored data.
	/// </summary>
	private static int On_Protocol_GetLeagueApplyList_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			UELeague uELeague = UEGlobal.GetHostLeague();
			// A reply is ignored when the host has no league or its mID is 0, so a list that
			// arrives after leaving the league is not stored.
			if (uELeague == null || uELeague.mID == 0)
			{
				result = 0;
			}
			else
			{
				GetLeagueApplyList_Re getLeagueApplyList_Re = (GetLeagueApplyList_Re)protocol;
				int retcode = (int)getLeagueApplyList_Re.retcode;
				if (retcode != 0)
				{
					// A failed request ends without a tip or any state change.
					result = 0;
				}
				else
				{
					if (uELeague != null)
					{
						uELeague.GetDetail().SetLeagueApplyList(getLeagueApplyList_Re.applyinfos);
						uELeague.ApplyPageNow = getLeagueApplyList_Re.page_num;
						uELeague.ApplyPageTotal = getLeagueApplyList_Re.page_total;
					}
					DlgLeagueApplyList dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueApplyList>();
					if (dialog != null)
					{
						dialog.SetData();
					}
					if (UEGlobal.GetRedPointMan() != null)
					{
						// The red point is worked out after the new list is stored, so
						// IsShowRedPointLeagueApply sees the fresh applicants.
						UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.LeagueApply, uELeague.IsShowRedPointLeagueApply());
					}
					result = 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to an invite the host player sent; it only shows either the net error or
	/// the success tip.
	/// </summary>
	private static int On_Protocol_LeagueInvite_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			LeagueInvite_Re leagueInvite_Re = (LeagueInvite_Re)protocol;
			int retcode = (int)leagueInvite_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_INVITE_SUCCESS"), DlgTipMan.MessageType.ERROR);
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the outcome of a join. When bAgree is 1 it shows the success tip, closes the join
	/// dialog if shown, gives the joined player the reserve caste if loaded and sends a JOIN event.
	/// Any other value shows the failure tip.
	/// </summary>
	private static int On_Protocol_JoinLeagueResult(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			JoinLeagueResult joinLeagueResult = (JoinLeagueResult)protocol;
			if (joinLeagueResult.bAgree == 1)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_JOIN_SUCCESS"), DlgTipMan.MessageType.ERROR);
				DlgLeagueJoin dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueJoin>();
				if (dialog != null && dialog.IsShow())
				{
					dialog.Close();
				}
				UEPlayer player = UEGlobal.GetPlayer(joinLeagueResult.roleid, 0u);
				if (player != null)
				{
					player.LeagueCaste = LEAGUE_CASTES.CASTE_RESERVE;
				}
				UELeague uELeague = UEGlobal.GetHostLeague();
				if (uELeague != null)
				{
					UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.JOIN, uELeague.GetId(), uELeague.GetLevel());
				}
			}
			else
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_JOIN_FAIL"), DlgTipMan.MessageType.ERROR);
			}
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Handles an incoming invite. An invite from a blacklisted inviter returns 3 and queues
	/// nothing. Otherwise the inviter data and the protocol itself go into an InviteInfo, which is
	/// queued in the message center with AddRequestorCallback as the answer handler.
	/// </summary>
	private static int On_Protocol_NotifyLeagueInvite(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			NotifyLeagueInvite notifyLeagueInvite = (NotifyLeagueInvite)protocol;
			if (UEGlobal.IsInBlackList(notifyLeagueInvite.inviter_id))
			{
				result = 3;
			}
			else
			{
				// Both names are unmarshalled for the text shown to the player, while Name below
				// reads inviter_name straight as a UNICODE string.
				string inviterName = UEDataUtil.UnmarshalString(notifyLeagueInvite.inviter_name);
				string leagueName = UEDataUtil.UnmarshalString(notifyLeagueInvite.league_name);
				string desc = string.Format(UEGlobal.GetString("LEAGUE_JOIN_NOTIFY"), inviterName, leagueName);
				UEMessageCenterMan.InviteInfo inviteInfo = new UEMessageCenterMan.InviteInfo();
				inviteInfo.Desc = desc;
				inviteInfo.Roleid = notifyLeagueInvite.inviter_id;
				inviteInfo.Name = notifyLeagueInvite.inviter_name.getString("UNICODE");
				inviteInfo.Profession = notifyLeagueInvite.inviter_prof;
				inviteInfo.Level = notifyLeagueInvite.inviter_level;
				// The whole protocol is kept in obj so the callback can later read league_id and
				// inviter_id from it.
				inviteInfo.obj = notifyLeagueInvite;
				inviteInfo.time = UETimeUtil.GetTime();
				inviteInfo.InvType = UEMessageCenterMan.InviteType.LeagueInvite;
				UEMessageCenterMan uEMessageCenterMan = UEGlobal.GetMessageCenter();
				// An invite is skipped when the message center already holds one with the same
				// text and inviter id, so a repeated invite shows once; without a message center
				// nothing is queued.
				if (uEMessageCenterMan != null && !uEMessageCenterMan.HaveRepeatInvite(desc, inviteInfo.Roleid))
				{
					uEMessageCenterMan.AddMessage(desc, UEMessageCenterMan.MessageType.Invite, AddRequestorCallback, inviteInfo);
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Called by the message center when the player answers an invite. It takes the
	/// NotifyLeagueInvite stored in InviteInfo.obj and sends the accept or decline for that league
	/// and inviter. It does nothing when obj is not an InviteInfo or there is no league manager.
	/// </summary>
	private static void AddRequestorCallback(bool bAccept, object obj)
	{
		UEMessageCenterMan.InviteInfo inviteInfo = obj as UEMessageCenterMan.InviteInfo;
		if (inviteInfo != null)
		{
			NotifyLeagueInvite notifyLeagueInvite = (NotifyLeagueInvite)inviteInfo.obj;
			if (UEGlobal.GetLeagueMan() != null)
			{
				UEGlobal.GetLeagueMan().RequestAgreeJoinLeague(notifyLeagueInvite.league_id, notifyLeagueInvite.inviter_id, bAccept);
			}
		}
	}

	/// <summary>
	/// Handles the reply after an invite is accepted or declined. With agree set to 1 it shows
	/// success, closes the join dialog if it is showing and sends a JOIN event. Only when the join
	/// dialog was showing does it also request member page 0.
	/// </summary>
	private static int On_Protocol_AgreeJoinLeague_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			AgreeJoinLeague_Re agreeJoinLeague_Re = (AgreeJoinLeague_Re)protocol;
			int retcode = (int)agreeJoinLeague_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				if (agreeJoinLeague_Re.agree == 1)
				{
					UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_JOIN_SUCCESS"), DlgTipMan.MessageType.SUCCES);
					DlgLeagueJoin dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueJoin>();
					if (dialog != null && dialog.IsShow())
					{
						dialog.Close();
						if (UEGlobal.GetLeagueMan() != null)
						{
							UEGlobal.GetLeagueMan().RequestLeagueMemberList(0u);
						}
					}
					UELeague uELeague = UEGlobal.GetHostLeague();
					if (uELeague != null)
					{
						UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.JOIN, uELeague.GetId(), uELeague.GetLevel());
					}
				}
				else if (agreeJoinLeague_Re.roleid == UEGlobal.GetHostPlayer().CID)
				{
					UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_JOIN_FAIL"), DlgTipMan.MessageType.ERROR);
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles a resignation. The resigning role's caste becomes 1 both in the league detail and in
	/// the member dialog, keeping the two the same without asking for the list again.
	/// </summary>
	private static int On_Protocol_LeagueResign_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			LeagueResign_Re leagueResign_Re = (LeagueResign_Re)protocol;
			int retcode = (int)leagueResign_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				UELeague league = UEGlobal.GetHostLeague();
				if (league != null)
				{
					UELeagueDetail detail = league.GetDetail();
					if (detail != null)
					{
						detail.SetCaste(leagueResign_Re.roleid, 1);
					}
				}
				DlgLeagueMember dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
				if (dialog != null)
				{
					dialog.OnCasteChanged(leagueResign_Re.roleid, 1);
				}
				UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_RESIGN_SUCCESS"), DlgTipMan.MessageType.ERROR);
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the host player leaving a league. It clears the host player's league, closes the
	/// main dialog, shows a tip and sends a WITHDRAWAL event if GetHostLeague still returns a
	/// league after the clear.
	/// </summary>
	private static int On_Protocol_WithdrawLeague_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			WithdrawLeague_Re withdrawLeague_Re = (WithdrawLeague_Re)protocol;
			int retcode = (int)withdrawLeague_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				UELeagueUtils.ClearPlayerLeague(UEGlobal.GetHostPlayer());
				UEGlobal.GetUIMan().CloseDialog<DlgLeagueMain>();
				UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_WITHDRAW_SUCCESS"), DlgTipMan.MessageType.ERROR);
				UELeague uELeague = UEGlobal.GetHostLeague();
				if (uELeague != null)
				{
					UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.WITHDRAWAL, uELeague.GetId(), uELeague.GetLevel());
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles a member being added. The member record goes into the host league detail. If that
	/// player is loaded the league is attached to them, and the member dialog gets the new record.
	/// Nothing happens without a host league or its detail.
	/// </summary>
	private static int On_Protocol_LeagueAddMember(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			UELeague uELeague = UEGlobal.GetHostLeague();
			if (uELeague == null)
			{
				result = 0;
			}
			else
			{
				UELeagueDetail detail = uELeague.GetDetail();
				if (detail == null)
				{
					result = 0;
				}
				else
				{
					LeagueAddMember leagueAddMember = (LeagueAddMember)protocol;
					detail.AddMember(leagueAddMember.member_info);
					UEElsePlayer elsePlayer = UEGlobal.GetElsePlayer(leagueAddMember.member_info.roleid, 0u);
					if (elsePlayer != null)
					{
						elsePlayer.SetLeague(uELeague);
					}
					DlgLeagueMember dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
					if (dialog != null)
					{
						dialog.OnMemberChanged(leagueAddMember.member_info);
					}
					result = 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Handles a change to one member. After SyncMemberInfo merges the change into the detail, the
	/// member dialog gets the full stored record for that roleid, not the partial change info.
	/// </summary>
	private static int On_Protocol_LeagueSyncMember(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			UELeague uELeague = UEGlobal.GetHostLeague();
			if (uELeague == null)
			{
				result = 0;
			}
			else
			{
				UELeagueDetail detail = uELeague.GetDetail();
				if (detail == null)
				{
					result = 0;
				}
				else
				{
					LeagueSyncMember leagueSyncMember = (LeagueSyncMember)protocol;
					detail.SyncMemberInfo(leagueSyncMember.member_change_info);
					DlgLeagueMember dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
					if (dialog != null)
					{
						dialog.OnMemberChanged(detail.GetLeagueMemberInfo(leagueSyncMember.member_change_info.roleid));
					}
					result = 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Handles brief data about any league by passing it to the league manager cache; without a
	/// league manager it is dropped.
	/// </summary>
	private static int On_Protocol_GetLeagueBriefInfo_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			GetLeagueBriefInfo_Re getLeagueBriefInfo_Re = (GetLeagueBriefInfo_Re)protocol;
			if (UEGlobal.GetLeagueMan() != null)
			{
				UEGlobal.GetLeagueMan().OnLeagueDataReceived(getLeagueBriefInfo_Re.league_info);
			}
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Handles a page of members of the host league. It stores the members and page numbers in the
	/// detail, then refreshes the member dialog and DlgLeague. Both dialogs refresh even when there
	/// is no host league and nothing was stored.
	/// </summary>
	private static int On_Protocol_GetLeagueMemberInfo_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			GetLeagueMemberInfo_Re getLeagueMemberInfo_Re = (GetLeagueMemberInfo_Re)protocol;
			UELeague uELeague = UEGlobal.GetHostLeague();
			if (uELeague != null)
			{
				uELeague.GetDetail().SetLeagueMemberList(getLeagueMemberInfo_Re.members);
				uELeague.MemberPageNow = getLeagueMemberInfo_Re.page;
				uELeague.MemberPageTotal = getLeagueMemberInfo_Re.page_total;
			}
			DlgLeagueMember dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
			if (dialog != null)
			{
				dialog.SetData();
			}
			DlgLeague dialog2 = UEGlobal.GetUIMan().GetDialog<DlgLeague>();
			if (dialog2 != null)
			{
				dialog2.SetData();
			}
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Handles a league broadcast. It first posts the formatted text to the league chat channel
	/// when that text is not empty. It then decodes msginfo.data by category to update state and
	/// dialogs. Categories not listed below show the text as an error tip. Nothing happens at all
	/// without a league manager.
	/// </summary>
	private static int On_Protocol_LeagueBroadcast(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else if (UEGlobal.GetLeagueMan() == null)
		{
			result = 0;
		}
		else
		{
			LeagueBroadcast leagueBroadcast = (LeagueBroadcast)protocol;
			string broadcastText = UELeagueUtils.FormatLeagueMessage(leagueBroadcast.msginfo, bFriendGo: false);
			if (!string.IsNullOrEmpty(broadcastText))
			{
				UEGlobal.AddChatMessage(broadcastText, UENetDef.ChatChannel.LEAGUE, -1L, null, 0, 0, null, -1L, 0, -1);
			}
			UEHostPlayer uEHostPlayer = UEGlobal.GetHostPlayer();
			LEAGUE_MESSAGE_CATEGORY lEAGUE_MESSAGE_CATEGORY = (LEAGUE_MESSAGE_CATEGORY)leagueBroadcast.msginfo.category;
			// The data stream is read in order: one leading int is always taken first, then the
			// fields of the category, so each case must read its fields in the order the server
			// wrote them.
			GNET.Common.OctetsStream octetsStream = new GNET.Common.OctetsStream(leagueBroadcast.msginfo.data);
			int leadingValue = 0;
			// The leading int is read only to move past it; no case uses leadingValue.
			octetsStream.unmarshal(ref leadingValue);
			switch (lEAGUE_MESSAGE_CATEGORY)
			{
			// After a join the member list is fetched again: the page the member dialog shows if
			// it exists, otherwise page 0.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_JOINED_BY_REQUEST:
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_AUTO_JOIN:
			{
				DlgLeagueMember dialog3 = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
				if (dialog3 != null)
				{
					UEGlobal.GetLeagueMan().RequestLeagueMemberList(dialog3.Page);
				}
				else
				{
					UEGlobal.GetLeagueMan().RequestLeagueMemberList(0u);
				}
				break;
			}
			// A new join request only matters here when the create dialog is showing; it is then
			// replaced by the main dialog.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_NEW_JOIN_REQUEST:
			{
				DlgLeagueCreate dialog4 = UEGlobal.GetUIMan().GetDialog<DlgLeagueCreate>();
				if (dialog4 != null && dialog4.IsShow())
				{
					dialog4.Close();
					UEGlobal.GetUIMan().OpenDialog<DlgLeagueMain>(bClearHistory: false);
				}
				break;
			}
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_ANNOUNCEMENT:
			{
				// The announcement Octets follow the leading int; the text is stored on the host
				// player's league and shown in DlgLeague if that dialog is showing.
				GNET.Common.Octets octets = octetsStream.unmarshal_Octets();
				UELeague uELeague2 = uEHostPlayer.GetLeague();
				if (uELeague2 != null)
				{
					uELeague2.SetAnnounce_Inner(octets.getString("UNICODE"));
				}
				DlgLeague dialog5 = UEGlobal.GetUIMan().GetDialog<DlgLeague>();
				if (dialog5 != null && dialog5.IsShow())
				{
					dialog5.SetAnnounce(octets.getString("UNICODE"));
				}
				break;
			}
			// These categories change no local state; their text has already been posted to league
			// chat.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_DISMISS_START:
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RECOVERED:
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_SET_ACTIVITY:
				break;
			// On dismissal or recycling, if the member list is loaded every other member's player
			// loses the league, then the league data and the host player's league are cleared and
			// the main dialog closes.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_DISMISSED:
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RECYCLE:
			{
				UELeague uELeague3 = uEHostPlayer.GetLeague();
				if (uELeague3 != null)
				{
					// Members are cleared only when the league holds detailed data; otherwise only
					// the league data and the host are cleared.
					if (uELeague3.GetDataState() == UELeague.LeagueDataState.DATA_DETAILED && uELeague3.GetDetail() != null)
					{
						for (int i = 0; i < uELeague3.GetDetail().GetMembers().Count; i++)
						{
							Rpcdata.LeagueMemberInfo leagueMemberInfo = uELeague3.GetDetail().GetMembers()[i] as Rpcdata.LeagueMemberInfo;
							// The host player is skipped in the loop because the host is cleared
							// after ClearData below.
							if (leagueMemberInfo != null && leagueMemberInfo.roleid != uEHostPlayer.CID)
							{
								UELeagueUtils.ClearPlayerLeague(UEGlobal.GetPlayer(leagueMemberInfo.roleid, 0u));
							}
						}
					}
					uELeague3.ClearData();
				}
				UELeagueUtils.ClearPlayerLeague(uEHostPlayer);
				DlgLeagueMain dialog6 = UEGlobal.GetUIMan().GetDialog<DlgLeagueMain>();
				if (dialog6 != null && dialog6.IsShow())
				{
					dialog6.Close();
				}
				break;
			}
			// Changes of leader or rank refresh the open member page if the dialog exists, and
			// always ask for the host league again.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_CHAIRMAN_DIVERTED:
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_CHAIRMAN_DEMISED:
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RESIGN:
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_AUTO_CASTE_CHANGED:
			{
				DlgLeagueMember dialog7 = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
				if (dialog7 != null)
				{
					UEGlobal.GetLeagueMan().RequestLeagueMemberList(dialog7.Page);
				}
				UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
				break;
			}
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_CASTE_CHANGED:
				UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
				break;
			// When a member quits, that role's player loses the league, the open member page is
			// fetched again and a WITHDRAWAL event is sent for the host league.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_MEMBER_QUIT:
			{
				UELeagueUtils.ClearPlayerLeague(UEGlobal.GetPlayer(leagueBroadcast.msginfo.roleid, 0u));
				DlgLeagueMember dialog8 = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
				if (dialog8 != null)
				{
					UEGlobal.GetLeagueMan().RequestLeagueMemberList(dialog8.Page);
				}
				UELeague uELeague4 = UEGlobal.GetHostLeague();
				if (uELeague4 != null)
				{
					UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.WITHDRAWAL, uELeague4.GetId(), uELeague4.GetLevel());
				}
				break;
			}
			// For a level-up the fields after the leading int are read as one ushort then two
			// ints, but only when a host league exists. The success tip shows only to the player
			// whose roleid is in the message.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_LEVELUP:
			{
				UELeague uELeague = UEGlobal.GetHostLeague();
				if (uELeague != null)
				{
					// The ushort level is passed on as a short: for example 5 stays 5.
					ushort newLevel = octetsStream.unmarshal_ushort();
					int levelUpParam1 = octetsStream.unmarshal_int();
					int levelUpParam2 = octetsStream.unmarshal_int();
					if (leagueBroadcast.msginfo.roleid == UEGlobal.GetHostPlayerID())
					{
						UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_LEVEL_UP_SUCCES"), DlgTipMan.MessageType.SPECIAL);
					}
					uELeague.LeagueLevelUp((short)newLevel, levelUpParam1, levelUpParam2);
					UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.LEVEL_UP, uELeague.GetId(), uELeague.GetLevel());
				}
				// The host league is asked for again even without a host league, as long as a
				// league manager exists.
				if (UEGlobal.GetLeagueMan() != null)
				{
					UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
				}
				break;
			}
			// A rename only updates the name shown in an open DlgLeague and sends a CHANGE_NAME
			// event; On_Protocol_SyncLeagueName sets the name on the UELeague objects.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_RENAME:
			{
				GNET.Common.Octets octets2 = octetsStream.unmarshal_Octets();
				DlgLeague dialog = UEGlobal.GetUIMan().GetDialog<DlgLeague>();
				if (dialog != null && dialog.IsShow())
				{
					dialog.SetName(octets2.getString("UNICODE"));
				}
				UELeague league = UEGlobal.GetHostLeague();
				if (league != null)
				{
					UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.CHANGE_NAME, league.GetId(), league.GetLevel());
				}
				break;
			}
			// Two bytes follow the leading int: first the caste, then the skill item count, so the
			// count is always between 0 and 255.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_SKILL_ITEM_NUM_CHANGED:
			{
				LEAGUE_CASTES caste = (LEAGUE_CASTES)octetsStream.unmarshal_byte();
				int skillItemNum = octetsStream.unmarshal_byte();
				if (UEGlobal.GetSkillLeagueMan() != null)
				{
					UEGlobal.GetSkillLeagueMan().ChangeLeagueSkillItemNum(caste, skillItemNum);
				}
				break;
			}
			// The camp byte is cast to CAMP_ENUM and set as the host's camp. If the join-camp
			// dialog exists it is swapped for DlgTheCamp. A line naming the camp is added to
			// league chat with bNoSendChannel set.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_ADD_CAMP:
			{
				int value = octetsStream.unmarshal_byte();
				UECampBattleMan.CAMP_ENUM cAMP_ENUM = (UECampBattleMan.CAMP_ENUM)value;
				UECampBattleMan.SetHostCamp(uEHostPlayer, cAMP_ENUM);
				DlgJoinTheCamp dialog2 = UEGlobal.GetUIMan().GetDialog<DlgJoinTheCamp>();
				if (dialog2 != null)
				{
					UEGlobal.GetUIMan().CloseDialog<DlgJoinTheCamp>();
					UEGlobal.GetUIMan().OpenDialog<DlgTheCamp>(bClearHistory: false);
				}
				string campText = string.Format(UEGlobal.GetString("LEAGUE_ADD_CAMP"), UECampBattleMan.GetCampName(cAMP_ENUM));
				UEChatMan.AddChatMessage(campText, UENetDef.ChatChannel.LEAGUE, -1L, null, 0, 0, null, -1L, 0, -1, bNoSendChannel: true);
				break;
			}
			// Both impeachment categories ask again for the accusation data, which arrives in
			// On_Protocol_LeagueAccuse_Re.
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_IMPEACH_SUCCES:
				UEC2SDlv.GetLeagueAccuseInfo();
				break;
			case LEAGUE_MESSAGE_CATEGORY.LEAGUE_MSG_IMPEACH_START:
				UEC2SDlv.GetLeagueAccuseInfo();
				break;
			// Categories not listed above show the broadcast text as an error tip, in addition to
			// the chat line posted earlier.
			default:
				UEGlobal.ShowNotify(broadcastText, DlgTipMan.MessageType.ERROR);
				break;
			}
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to a dismiss request. On success it sets bit 0x20 in the host league
	/// status, refreshes the member dialog and sends a BREAK_UP event. The success tip shows even
	/// when there is no host league.
	/// </summary>
	private static int On_Protocol_DismissLeague_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			DismissLeague_Re dismissLeague_Re = (DismissLeague_Re)protocol;
			int retcode = (int)dismissLeague_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				UELeague uELeague = UEGlobal.GetHostLeague();
				if (uELeague != null)
				{
					// ORing with 32 sets only bit 0x20: a status of 0x01 becomes 0x21, and a
					// status already holding the bit stays unchanged.
					uELeague.SetLeagueStatus(uELeague.GetLeagueStatus() | 32u);
					DlgLeagueMember dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
					if (dialog != null)
					{
						dialog.SetData();
					}
					UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.BREAK_UP, uELeague.GetId(), uELeague.GetLevel());
				}
				UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_DISMISSED_SUCCESS"), DlgTipMan.MessageType.ERROR);
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to cancelling a dismissal: it clears the bit the dismiss reply sets,
	/// refreshes the member dialog and sends a CANCEL_BREAK_UP event.
	/// </summary>
	private static int On_Protocol_UndoDismissLeague_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			UndoDismissLeague_Re undoDismissLeague_Re = (UndoDismissLeague_Re)protocol;
			int retcode = (int)undoDismissLeague_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				UELeague uELeague = UEGlobal.GetHostLeague();
				if (uELeague != null)
				{
					// The mask 0xFFFFFFDF is every bit except 0x20, so only that bit is cleared:
					// 0x21 becomes 0x01 and the other status bits stay.
					uELeague.SetLeagueStatus(uELeague.GetLeagueStatus() & 0xFFFFFFDFu);
					DlgLeagueMember dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
					if (dialog != null)
					{
						dialog.SetData();
					}
					UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.CANCEL_BREAK_UP, uELeague.GetId(), uELeague.GetLevel());
				}
				UEGlobal.ShowNotify(UEGlobal.GetString("LEAGUE_UNDODISMISSED_SUCCESS"), DlgTipMan.MessageType.ERROR);
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles a rank assignment. The target's new caste from the reply is written to the league
	/// detail and the member dialog, the same two places the resign reply updates.
	/// </summary>
	private static int On_Protocol_LeagueCommission_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			LeagueCommission_Re leagueCommission_Re = (LeagueCommission_Re)protocol;
			int retcode = (int)leagueCommission_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				UELeague league = UEGlobal.GetHostLeague();
				if (league != null)
				{
					UELeagueDetail detail = league.GetDetail();
					if (detail != null)
					{
						detail.SetCaste(leagueCommission_Re.target_player_id, leagueCommission_Re.caste);
					}
				}
				DlgLeagueMember dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
				if (dialog != null)
				{
					dialog.OnCasteChanged(leagueCommission_Re.target_player_id, leagueCommission_Re.caste);
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to expelling a member. The open member page is fetched again; the expelled
	/// player's league is cleared by the kickout notice and not here.
	/// </summary>
	private static int On_Protocol_LeagueExpel_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else if (UEGlobal.GetLeagueMan() == null)
		{
			result = 0;
		}
		else
		{
			LeagueExpel_Re leagueExpel_Re = (LeagueExpel_Re)protocol;
			int retcode = (int)leagueExpel_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				DlgLeagueMember dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
				if (dialog != null)
				{
					UEGlobal.GetLeagueMan().RequestLeagueMemberList(dialog.Page);
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to handing over leadership. It fetches the open member page again and
	/// always asks for the host league, since the host player's own caste has changed.
	/// </summary>
	private static int On_Protocol_LeagueDemise_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else if (UEGlobal.GetLeagueMan() == null)
		{
			result = 0;
		}
		else
		{
			LeagueDemise_Re leagueDemise_Re = (LeagueDemise_Re)protocol;
			int retcode = (int)leagueDemise_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				DlgLeagueMember dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueMember>();
				if (dialog != null)
				{
					UEGlobal.GetLeagueMan().RequestLeagueMemberList(dialog.Page);
				}
				UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles a reputation update. Reputation is stored only when the message is for the host
	/// league's id and its category is 0; other categories are ignored.
	/// </summary>
	private static int On_Protocol_LeagueReputationNotify(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			LeagueReputationNotify leagueReputationNotify = (LeagueReputationNotify)protocol;
			UELeague league = UEGlobal.GetHostLeague();
			if (league != null && league.GetId() == leagueReputationNotify.leagueid)
			{
				UELeagueDetail detail = league.GetDetail();
				if (detail != null && leagueReputationNotify.category == 0)
				{
					detail.SetReputation(leagueReputationNotify.reputation);
				}
			}
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Handles a league name update. The name is set on the host league when the ids match and on
	/// the league manager's cached entry, since the two are looked up separately.
	/// </summary>
	private static int On_Protocol_SyncLeagueName(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			SyncLeagueName syncLeagueName = (SyncLeagueName)protocol;
			UELeague uELeague = UEGlobal.GetHostLeague();
			if (uELeague != null && uELeague.GetId() == syncLeagueName.leagueid)
			{
				uELeague.SetName(UEDataUtil.UnmarshalString(syncLeagueName.league_name));
			}
			UELeagueMan uELeagueMan = UEGlobal.GetLeagueMan();
			if (uELeagueMan != null)
			{
				UELeague league = uELeagueMan.GetLeague(syncLeagueName.leagueid);
				if (league != null)
				{
					league.SetName(UEDataUtil.UnmarshalString(syncLeagueName.league_name));
				}
			}
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Handles the task counter notice by returning 0 without changing any state.
	/// </summary>
	private static int On_Protocol_LeagueTaskCounterNotify(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			LeagueTaskCounterNotify leagueTaskCounterNotify = (LeagueTaskCounterNotify)protocol;
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to an announcement change and only shows errors; the new text is stored by
	/// the LEAGUE_MSG_ANNOUNCEMENT case of the broadcast handler.
	/// </summary>
	private static int On_Protocol_LeagueAnnounceChange(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			ModifyLeagueAnnounce_Re modifyLeagueAnnounce_Re = (ModifyLeagueAnnounce_Re)protocol;
			int retcode = (int)modifyLeagueAnnounce_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to a rename by sending a CHANGE_NAME event on success; the name itself is
	/// set by On_Protocol_SyncLeagueName.
	/// </summary>
	private static int On_Protocol_LeagueRename_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			LeagueRename_Re leagueRename_Re = (LeagueRename_Re)protocol;
			int retcode = (int)leagueRename_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				UELeague league = UEGlobal.GetHostLeague();
				if (league != null)
				{
					UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.CHANGE_NAME, league.GetId(), league.GetLevel());
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to refusing all applicants by fetching again the page the apply dialog
	/// shows, if it exists.
	/// </summary>
	private static int On_Protocol_RefuseAllApply_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else if (UEGlobal.GetLeagueMan() == null)
		{
			result = 0;
		}
		else
		{
			LeagueRefuseAllApply_Re leagueRefuseAllApply_Re = (LeagueRefuseAllApply_Re)protocol;
			int retcode = (int)leagueRefuseAllApply_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				DlgLeagueApplyList dialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueApplyList>();
				if (dialog != null)
				{
					UEGlobal.GetLeagueMan().RequestLeagueApplyList(dialog.Page);
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to a rights change. The new rights are written into the LeagueInfo held by
	/// the host league detail, then the power dialog refreshes. A missing host league, detail or
	/// info ends with 0 and no change.
	/// </summary>
	private static int On_Protocol_ModifyRights_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			LeagueModifyRights_Re leagueModifyRights_Re = (LeagueModifyRights_Re)protocol;
			int retcode = (int)leagueModifyRights_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				UELeague uELeague = UEGlobal.GetHostLeague();
				if (uELeague == null)
				{
					result = 0;
				}
				else
				{
					UELeagueDetail detail = uELeague.GetDetail();
					if (detail == null)
					{
						result = 0;
					}
					else
					{
						Rpcdata.LeagueInfo leagueInfo = detail.GetLeagueInfo();
						if (leagueInfo == null)
						{
							result = 0;
						}
						else
						{
							leagueInfo.rights = leagueModifyRights_Re.rights;
							DlgLeaguePower dialog = UEGlobal.GetUIMan().GetDialog<DlgLeaguePower>();
							if (dialog != null)
							{
								dialog.SetData();
							}
							result = 0;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the list of map owners. It rebuilds the game run's table from map template id to
	/// owner. Once the league war time has ended, it also posts a world chat line for each owned
	/// map that has instance info and special config.
	/// </summary>
	private static int On_Protocol_GetAllMapOwnerLeagueID_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			GetAllMapOwnerLeague_Re getAllMapOwnerLeague_Re = (GetAllMapOwnerLeague_Re)protocol;
			int retcode = (int)getAllMapOwnerLeague_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				SyraTixRun syraTixRun = UEGlobal.GetGameRun();
				if (syraTixRun == null || syraTixRun.MapIDLeagugeOccupationID == null)
				{
					// With no game run or owner table the reply is dropped and the handler returns
					// 1 rather than 0.
					result = 1;
				}
				else
				{
					UELeagueActivityMan uELeagueActivityMan = UEGlobal.GetLeagueActivityMan();
					// The table is cleared first, so a map missing from this reply no longer has
					// an owner.
					syraTixRun.MapIDLeagugeOccupationID.Clear();
					for (int i = 0; i < getAllMapOwnerLeague_Re.owner_infos.Count; i++)
					{
						Rpcdata.MapOwnerLeague mapOwnerLeague = getAllMapOwnerLeague_Re.owner_infos[i] as Rpcdata.MapOwnerLeague;
						if (syraTixRun.MapIDLeagugeOccupationID != null && mapOwnerLeague != null)
						{
							// Entries are keyed by map_tid cast to int; entries that are not
							// MapOwnerLeague are skipped.
							syraTixRun.MapIDLeagugeOccupationID.Add((int)mapOwnerLeague.map_tid, mapOwnerLeague);
							if (uELeagueActivityMan != null && uELeagueActivityMan.IsLeagueWarTimeEnd())
							{
								UEInstance insanceConf = UEGlobal.GetInsanceConf();
								if (insanceConf != null)
								{
									InstanceInfo instanceInfo = insanceConf.GetInstanceInfo((int)mapOwnerLeague.map_tid);
									if (instanceInfo != null)
									{
										UEClientSpecialConf clientSpecialConf = UEGlobal.GetClientSpecialConf();
										if (clientSpecialConf != null)
										{
											// The special war map is announced only on a purgatory
											// day and every other map only on other days. For
											// example, on a purgatory day only the special map's
											// owner gets a chat line.
											if (mapOwnerLeague.map_tid == clientSpecialConf.SpecialLeagueWarMapid)
											{
												if (uELeagueActivityMan.IsPurgatoryDay())
												{
													UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("CHAT_LEAGUE_WAR_WIN"), mapOwnerLeague.league_name.getString("UNICODE"), instanceInfo.Name), UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, null, -1L, 0, -1);
												}
											}
											else if (!uELeagueActivityMan.IsPurgatoryDay())
											{
												UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("CHAT_LEAGUE_WAR_WIN"), mapOwnerLeague.league_name.getString("UNICODE"), instanceInfo.Name), UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, null, -1L, 0, -1);
											}
										}
									}
								}
							}
						}
					}
					result = 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to the auto-join settings. The minimum level and switch from the reply are
	/// copied into the host league's LeagueInfo, so the stored settings match the server without a
	/// reload.
	/// </summary>
	private static int On_Protocol_SetAutoJoinLeagueCFG_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			SetAutoJoinLeagueCfg_Re setAutoJoinLeagueCfg_Re = (SetAutoJoinLeagueCfg_Re)protocol;
			int retcode = (int)setAutoJoinLeagueCfg_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				UELeague league = UEGlobal.GetHostLeague();
				if (league == null)
				{
					result = 0;
				}
				else
				{
					UELeagueDetail detail = league.GetDetail();
					if (detail == null)
					{
						result = 0;
					}
					else
					{
						Rpcdata.LeagueInfo leagueInfo = detail.GetLeagueInfo();
						if (leagueInfo != null)
						{
							leagueInfo.auto_join_level_min = setAutoJoinLeagueCfg_Re.level_min;
							leagueInfo.auto_join_switch = setAutoJoinLeagueCfg_Re.auto_join_switch;
						}
						result = 0;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the reply to an upgrade by sending a LEVEL_UP event; the level itself changes in the
	/// LEAGUE_MSG_LEVELUP case of the broadcast handler.
	/// </summary>
	private static int On_Protocol_LeagueUpgrade_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			LeagueUpgrade_Re leagueUpgrade_Re = (LeagueUpgrade_Re)protocol;
			int retcode = (int)leagueUpgrade_Re.retcode;
			if (retcode != 0)
			{
				UEGlobal.NotifyNetError((NET_ERROR)retcode);
				result = 0;
			}
			else
			{
				UELeague uELeague = UEGlobal.GetHostLeague();
				if (uELeague != null)
				{
					UEGrowthyMan.SendGrowthyGuildEvent(GROWTHY_GUILD_TAG.LEVEL_UP, uELeague.GetId(), uELeague.GetLevel());
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles sacrifice help. A retcode of 0 means the help was done: a tip shows and
	/// HelpSacrificeTime goes up by one. The non-zero code ERR_LEAGUE_HELP_INFO_OK carries help
	/// details that open the assist dialog; any other code is shown as a net error.
	/// </summary>
	private static int On_Protocol_HELPSACRIFICE_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			HelpSacrifice_Re helpSacrifice_Re = (HelpSacrifice_Re)protocol;
			int retcode = (int)helpSacrifice_Re.retcode;
			if (retcode != 0)
			{
				if ((NET_ERROR)retcode == NET_ERROR.ERR_LEAGUE_HELP_INFO_OK)
				{
					// The same limit id is used for the check and for the tip, so a blocked player
					// sees the matching reason and no dialog opens.
					if (UEGlobal.IsLimited(58))
					{
						UEGlobal.ShowNotify(UEGlobal.GetLimitedErrorTip(58), DlgTipMan.MessageType.ERROR);
					}
					else
					{
						UEHostPlayer uEHostPlayer = UEGlobal.GetHostPlayer();
						UESacrificeMan uESacrificeMan = UEGlobal.GetSacrificeMan();
						if (uEHostPlayer != null && uESacrificeMan != null)
						{
							// Help is refused once the count reaches the maximum: with a maximum
							// of 3, a HelpSacrificeTime of 3 shows the error tip instead of the
							// dialog.
							if (uEHostPlayer.HelpSacrificeTime >= uESacrificeMan.GetMaxHelpNum())
							{
								UEGlobal.ShowNotify(UEGlobal.GetString("SACRIFICE_HELP_ERRO_NUM"), DlgTipMan.MessageType.ERROR);
							}
							else
							{
								DlgLeagueSacrificeAssist dialog = UEGlobal.GetUIMan().OpenDialog<DlgLeagueSacrificeAssist>(bClearHistory: false);
								if (dialog != null)
								{
									// The dialog keeps the target, sacrifice id, token and altar
									// from the reply so the help request can be sent later.
									dialog.SetHelpInfo(helpSacrifice_Re.target_rid, helpSacrifice_Re.sacrifice_tid, helpSacrifice_Re.token, helpSacrifice_Re.altar_id);
								}
							}
						}
					}
				}
				else
				{
					UEGlobal.NotifyNetError((NET_ERROR)retcode);
				}
				result = 0;
			}
			else
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("SACRIFICE_HELP_RE_OK"), DlgTipMan.MessageType.ERROR);
				UEHostPlayer uEHostPlayer2 = UEGlobal.GetHostPlayer();
				if (uEHostPlayer2 != null)
				{
					uEHostPlayer2.HelpSacrificeTime++;
				}
				result = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Handles the impeachment data. On success the reply is passed to DlgLeague and
	/// DlgLeagueMember when they exist, reached through UIManager.Instance; on failure the net
	/// error is shown.
	/// </summary>
	private static int On_Protocol_LeagueAccuse_Re(Protocol protocol)
	{
		UESession session = UEGlobal.GetSession();
		int result;
		if (session == null)
		{
			result = 1;
		}
		else
		{
			LeagueImpeachApply_Re leagueImpeachApply_Re = (LeagueImpeachApply_Re)protocol;
			int retcode = (int)leagueImpeachApply_Re.retcode;
			if (leagueImpeachApply_Re != null)
			{
				if (retcode == 0)
				{
					DlgLeague dlgLeague = UIManager.Instance.GetDialog<DlgLeague>();

					if (dlgLeague != null)
					{
						dlgLeague.OnAccuseDataRe(leagueImpeachApply_Re);
					}
					DlgLeagueMember dlgLeagueMember = UIManager.Instance.GetDialog<DlgLeagueMember>();

					if (dlgLeagueMember != null)
					{
						dlgLeagueMember.OnAccuseDataRe(leagueImpeachApply_Re);
					}
				}
				else
				{
					UEGlobal.NotifyNetError((NET_ERROR)retcode);
					result = 0;
				}
			}
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Registers every league handler under its message id, each wrapped in a HandlerStub with the
	/// same second argument 2. A null handler registers nothing, and then no league message reaches
	/// this class.
	/// </summary>
	public static void RegisterPrtclLeague(ProtocolHandler handler)
	{
		if (handler != null)
		{
			handler.RegisterHandler(901, new HandlerStub(On_Protocol_CreateLeague_Re, 2));
			handler.RegisterHandler(949, new HandlerStub(On_Protocol_LeagueGet_Re, 2));
			handler.RegisterHandler(938, new HandlerStub(On_Protocol_GetLeagueList_Re, 2));
			handler.RegisterHandler(913, new HandlerStub(On_Protocol_ApplyJoinLeague_Re, 2));
			handler.RegisterHandler(915, new HandlerStub(On_Protocol_LeagueAuditApply_Re, 2));
			handler.RegisterHandler(951, new HandlerStub(On_Protocol_NewApplyJoinLeague_Re, 2));
			handler.RegisterHandler(940, new HandlerStub(On_Protocol_GetLeagueApplyList_Re, 2));
			handler.RegisterHandler(911, new HandlerStub(On_Protocol_LeagueInvite_Re, 2));
			handler.RegisterHandler(952, new HandlerStub(On_Protocol_JoinLeagueResult, 2));
			handler.RegisterHandler(954, new HandlerStub(On_Protocol_NotifyLeagueInvite, 2));
			handler.RegisterHandler(944, new HandlerStub(On_Protocol_AgreeJoinLeague_Re, 2));
			handler.RegisterHandler(917, new HandlerStub(On_Protocol_WithdrawLeague_Re, 2));
			handler.RegisterHandler(919, new HandlerStub(On_Protocol_LeagueResign_Re, 2));
			handler.RegisterHandler(955, new HandlerStub(On_Protocol_LeagueAddMember, 2));
			handler.RegisterHandler(956, new HandlerStub(On_Protocol_LeagueSyncMember, 2));
			handler.RegisterHandler(958, new HandlerStub(On_Protocol_GetLeagueBriefInfo_Re, 2));
			handler.RegisterHandler(932, new HandlerStub(On_Protocol_LeagueBroadcast, 2));
			handler.RegisterHandler(909, new HandlerStub(On_Protocol_DismissLeague_Re, 2));
			handler.RegisterHandler(923, new HandlerStub(On_Protocol_LeagueCommission_Re, 2));
			handler.RegisterHandler(934, new HandlerStub(On_Protocol_UndoDismissLeague_Re, 2));
			handler.RegisterHandler(921, new HandlerStub(On_Protocol_LeagueDemise_Re, 2));
			handler.RegisterHandler(929, new HandlerStub(On_Protocol_LeagueExpel_Re, 2));
			handler.RegisterHandler(959, new HandlerStub(On_Protocol_NotifyLeagueKickout, 2));
			handler.RegisterHandler(947, new HandlerStub(On_Protocol_GetLeagueMemberInfo_Re, 2));
			handler.RegisterHandler(966, new HandlerStub(On_Protocol_LeagueReputationNotify, 2));
			handler.RegisterHandler(969, new HandlerStub(On_Protocol_LeagueTaskCounterNotify, 2));
			handler.RegisterHandler(961, new HandlerStub(On_Protocol_LeagueAnnounceChange, 2));
			handler.RegisterHandler(971, new HandlerStub(On_Protocol_LeagueRename_Re, 2));
			handler.RegisterHandler(973, new HandlerStub(On_Protocol_SyncLeagueName, 2));
			handler.RegisterHandler(977, new HandlerStub(On_Protocol_RefuseAllApply_Re, 2));
			handler.RegisterHandler(925, new HandlerStub(On_Protocol_ModifyRights_Re, 2));
			handler.RegisterHandler(983, new HandlerStub(On_Protocol_GetAllMapOwnerLeagueID_Re, 2));
			handler.RegisterHandler(975, new HandlerStub(On_Protocol_SetAutoJoinLeagueCFG_Re, 2));
			handler.RegisterHandler(936, new HandlerStub(On_Protocol_LeagueUpgrade_Re, 2));
			handler.RegisterHandler(990, new HandlerStub(On_Protocol_HELPSACRIFICE_Re, 2));
			handler.RegisterHandler(1152, new HandlerStub(On_Protocol_LeagueAccuse_Re, 2));
		}
	}
}
