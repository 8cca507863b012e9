/*
 * Handles this client's sign-up for the transform-instance matchmaking platform and keeps a
 * per-role scoreboard while that instance runs. Registration runs CheckCanRegister, then may ask
 * the player to confirm on a poor connection, then calls the base class DoRegister; the current
 * state is always read from the first entry of RegisterInfoList. The start, score-sync and result
 * commands each clear scoreInfos and rebuild it from the command's player list, while kill
 * commands add to existing entries one event at a time. UI queries read scoreInfos and skip
 * entries whose identity fields were never filled.
 */
using UnityEngine;
using GNET;

public class UEPlayerTransformMan : UETeamPlatformBaseMan
{
    /// <summary>
    /// Instance id used by the register, cancel and dungeon-check calls in this class.
    /// </summary>
    public const int PLAYER_TRANSFORM_INST_ID = 13807;
    /// <summary>
    /// Key of the config record loaded in the constructor from the config id space.
    /// </summary>
    public const int PLAYER_TRANSFORM_CONFIG_ID = 13810;


    /// <summary>
    /// Null when the lookup fails or returns another type, because of the `as` cast. In that case
    /// GetScoreBykill falls back to 1, award lookup returns null and OnKillInfoCmd ignores kills.
    /// </summary>
    private PLAYER_TRANSFORM_CONFIG config;
    /// <summary>
    /// Scoreboard keyed by role id. It is replaced wholesale by the start, sync and result commands
    /// and updated incrementally by kill commands.
    /// </summary>
    private System.Collections.Generic.Dictionary<long, PlayerScoreInfo> scoreInfos = new System.Collections.Generic.Dictionary<long, PlayerScoreInfo>();

    public UEPlayerTransformMan()
        : base(PlatformType.TRANSFORM_INSTANCE)
    {
        DATA_TYPE dt;
        config = UEGlobal.GetDataMan().GetData(PLAYER_TRANSFORM_CONFIG_ID, ID_SPACE.ID_SPACE_CONFIG, out dt) as PLAYER_TRANSFORM_CONFIG;

        scoreInfos.Clear();
    }

    /// <summary>
    /// Once a match is found or players are ready, cancelling is refused with an error notice. When
    /// not registered it returns silently. In any other state it sends a cancel request.
    /// </summary>
    public void CancelRegister()
    {
        TeamPlatform_STATE state = GetPlayerTransformState();
        if (state == TeamPlatform_STATE.MatchOk || state == TeamPlatform_STATE.Ready || state == TeamPlatform_STATE.AllReady)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_CANCEL_ERRO"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (state == TeamPlatform_STATE.UnRegister)
            return;

        DoRegisterCancel(PLAYER_TRANSFORM_INST_ID);
    }

    /// <summary>
    /// Returns true only when a register request was sent at once. It returns false when there is
    /// no game, when CheckCanRegister fails, or when the decision is deferred to the confirmation
    /// box, whose callback may still register later.
    /// </summary>
    public bool PlayerTransformRegister()
    {
        if (UEGlobal.GetGame() != null)
        {
            UELocalInfo localInfo = UEGlobal.GetGame().LocalInfo;
            // Stays GOOD when there is no local info, so registration goes ahead without a prompt.
            PING_STATE pintState = PING_STATE.GOOD;
            if (localInfo != null)
            {
                float percent = 0;
                pintState = localInfo.GetPingPercent(ref percent);
            }
            if (CheckCanRegister(PLAYER_TRANSFORM_INST_ID))
            {
                // States at or above NORMAL in enum order open an OK/Cancel warning instead of
                // registering immediately.
                if (pintState >= PING_STATE.NORMAL)
                {
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("PLAYER_TRANSFORM_LOW_NET"), string.Empty, RegisterConfirm);
                    return false;
                }
                else
                {
                    DoRegister(PLAYER_TRANSFORM_INST_ID);

                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Message-box callback. Only OK sends the request, and it does not run CheckCanRegister again;
    /// the extra info arguments are ignored.
    /// </summary>
    void RegisterConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            DoRegister(PLAYER_TRANSFORM_INST_ID);
        }
    }

    /// <summary>
    /// Returns the first award entry, in array order, whose threshold is at least the rank. With
    /// thresholds 1, 3, 10, rank 2 gives the threshold-3 entry, rank 11 gives null, and rank 0
    /// gives the first entry. Null entries are skipped.
    /// </summary>
    public PLAYER_TRANSFORM_CONFIG.Player_Transform_AwardInfo GetPlayerTransformAwardInfoByRank(int rank)
    {
        if (rank < 0)
            return null;

        if (config == null || config.award_infos == null)
            return null;

        PLAYER_TRANSFORM_CONFIG.Player_Transform_AwardInfo awardInfo = null;
        for (int i = 0; i < config.award_infos.Length; ++i)
        {
            awardInfo = config.award_infos[i];
            if(awardInfo != null)
            {
                if(rank <= awardInfo.threshold)
                {
                    return awardInfo;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Points per kill. It falls back to 1 without config, the same value SyncPlayerInfo adds when
    /// no manager is available.
    /// </summary>
    public int GetScoreBykill()
    {
        if (config != null)
            return config.killer_score;
        return 1;
    }

    #region PlayerScoreInfo

    /// <summary>
    /// One player's scoreboard row. Identity fields start at sentinel values (MaxValue or a
    /// negative) so IsPlayerInfoValid can tell whether a server message has filled them yet.
    /// </summary>
    public class PlayerScoreInfo
    {

        public long roleId;
        public string name;
        public byte level;
        public byte prof;
        public byte gender;
        public int src_cluster_id;

        public int score;
        public byte kill_player_num;
        public byte death_num;
        public int rank;


        public PlayerScoreInfo()
        {
            // int.MinValue widens to a negative long, which IsPlayerInfoValid treats as unset.
            roleId = int.MinValue;
            name = string.Empty;
            level = byte.MaxValue;
            prof = byte.MaxValue;
            gender = byte.MaxValue;
            src_cluster_id = int.MinValue;

            score = 0;
            kill_player_num = 0;
            death_num = 0;
            // Stays -1 until a result command supplies a rank.
            rank = -1;
        }

        /// <summary>
        /// Checks only the identity fields; score, counts and rank are not consulted, so a valid
        /// row may still have zero score and rank -1.
        /// </summary>
        public bool IsPlayerInfoValid()
        {
            if (roleId < 0)
                return false;

            if (string.IsNullOrEmpty(name))
                return false;

            if (level == byte.MaxValue)
                return false;

            if (prof == byte.MaxValue)
                return false;

            if (gender == byte.MaxValue)
                return false;

            if (src_cluster_id < 0)
                return false;

            return true;
        }

        /// <summary>
        /// Start data carries identity only, so score and counts keep their current values, which
        /// are zero for a freshly created row.
        /// </summary>
        public void SyncPlayerInfo(UEGSS2CPlayerTransformInstStart.Player_Transform_Start_Player_Info info)
        {
            if(info != null)
            {
                roleId = info.roleId;
                name = info.name;
                level = info.level;
                prof = info.prof;
                gender = info.gender;
                src_cluster_id = info.src_cluster_id;
            }
        }
         
        /// <summary>
        /// With isSyncScore, a killer gains the per-kill score and one kill, and a victim gains one
        /// death with its score unchanged. For example, with killer_score 5 a killer at 10 goes to
        /// 15. The byte counters wrap to 0 after 255 in the default unchecked context. Without
        /// isSyncScore only identity is copied.
        /// </summary>
        public void SyncPlayerInfo(UEGSS2CPlayerTransformKillInfo.Player_Transform_Kill_Info info, bool isSyncScore = false, bool isKiller = false)
        {
            if (info != null)
            {
                roleId = info.roleId;
                name = info.name;
                level = info.level;
                prof = info.prof;
                gender = info.gender;
                src_cluster_id = info.src_cluster_id;

                if (isSyncScore)
                {
                    if (isKiller)
                    {
                        // The nested class has no reference to its outer instance, so it reaches
                        // the manager through the global accessor.
                        if (UEGlobal.GetPlayerTransformMan() != null)
                        {
                            score += UEGlobal.GetPlayerTransformMan().GetScoreBykill();
                            kill_player_num++;
                        }
                        else
                        {
                            score += 1;
                            kill_player_num++;
                        }
                    }
                    else
                    {
                        death_num++;
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites score and counts with the server totals, which replaces anything accumulated
        /// from kill commands; rank is left alone.
        /// </summary>
        public void SyncPlayerInfo(UEGSS2CPlayerTransformInstInfo.Player_Transform_Player_Info info)
        {
            if (info != null)
            {
                roleId = info.roleId;
                name = info.name;
                level = info.level;
                prof = info.prof;
                gender = info.gender;
                src_cluster_id = info.src_cluster_id;

                score = info.score;
                kill_player_num = info.kill_player_num;
                death_num = info.death_num;
            }
        }

        /// <summary>
        /// Same as the sync overload but also takes the final rank.
        /// </summary>
        public void SyncPlayerInfo(UEGSS2CPlayerTransformInstResult.Player_Transform_Result_Player_Info info)
        {
            if (info != null)
            {
                roleId = info.roleId;
                name = info.name;
                level = info.level;
                prof = info.prof;
                gender = info.gender;
                src_cluster_id = info.src_cluster_id;

                score = info.score;
                kill_player_num = info.kill_player_num;
                death_num = info.death_num;
                rank = info.rank;
            }
        }
        
    }

    /// <summary>
    /// Returns null when the host has no row or the row's identity is incomplete.
    /// </summary>
    public PlayerScoreInfo GetHostScoreInfo()
    {
        long hostId = UEGlobal.GetHostPlayerID();
        PlayerScoreInfo info = null;
        if(scoreInfos != null)
        {
            if(scoreInfos.TryGetValue(hostId, out info))
            {
                if (info.IsPlayerInfoValid())
                    return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on each call, in dictionary enumeration order rather than by score or
    /// rank. The rows are shared objects, so later commands change what callers hold.
    /// </summary>
    public System.Collections.Generic.List<PlayerScoreInfo> GetAllCurrentPlayerInfos()
    {
        if(scoreInfos != null)
        {
            System.Collections.Generic.List<PlayerScoreInfo> result = new System.Collections.Generic.List<PlayerScoreInfo>();
            System.Collections.Generic.Dictionary<long, PlayerScoreInfo>.Enumerator iter = scoreInfos.GetEnumerator();
            for (; iter.MoveNext(); )
            {
                if(iter.Current.Value.IsPlayerInfoValid())
                {
                    result.Add(iter.Current.Value);
                }
            }

            return result;
        }
        return null;
    }
    #endregion

    #region 协议处理

    /// <summary>
    /// After the base class handles the reply, it tags the entry with the client platform type and
    /// refreshes the dialog if it is open.
    /// </summary>
    public override void RegisterRe(PlatformRegister_Re p)
    {
        base.RegisterRe(p);
        RegisterInfo info = GetRegisterInfo((uint)p.tid);
        info.type = ClientPlatformType.TRANSFORM_INSTANCE;

        DlgPlayerTransform dlg = UIManager.Instance.GetDialog<DlgPlayerTransform>();
        if(dlg != null)
        {
            dlg.ReFreshRegisterState();
        }
    }

    public override void RegisterCancelRe(PlatformCancel_Re re)
    {
        // A reply with tid 0 is attributed to the first registered entry before the base class
        // processes it.
        if (re.tid == 0 && RegisterInfoList.Count > 0)
            re.tid = (int)RegisterInfoList[0].instanceId;
        base.RegisterCancelRe(re);

        DlgPlayerTransform dlg = UIManager.Instance.GetDialog<DlgPlayerTransform>();
        if (dlg != null)
        {
            dlg.ReFreshRegisterState();
        }
    }

    public override void ReceiveError(PlatformRegister_Re p)
    {
        base.ReceiveError(p);
    }
    #endregion

    //切换世界或退出游戏时调用
    public override void ClearAllInfo()
    {
        // Also closes the dialog, so it does not keep showing registration state that has just
        // been cleared.
        base.ClearAllInfo();

        UEGlobal.GetUIMan().CloseDialog<DlgPlayerTransform>();
    }

    /// <summary>
    /// Only the first registration entry is considered; no entries means UnRegister.
    /// </summary>
    public TeamPlatform_STATE GetPlayerTransformState()
    {
        if (RegisterInfoList.Count == 0)
            return TeamPlatform_STATE.UnRegister;
        return RegisterInfoList[0].state;
    }

    /// <summary>
    /// Runs the checks in order and stops at the first failure. The team, instance and maze checks
    /// show their own notices; the final already-registered check fails silently. The dungeon check
    /// uses PLAYER_TRANSFORM_INST_ID rather than the instanceId argument.
    /// </summary>
    public override bool CheckCanRegister(uint instanceId)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            if (hostPlayer.Team != null)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_TEAM_REGISTER_FORBID"), DlgTipMan.MessageType.ERROR);
                return false;
            }
        }

        if (UEPlayerUtil.IsHostInInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_INDUNGEON_REGISTER_FORBID"), DlgTipMan.MessageType.ERROR);
            return false;
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_CURRENT_PLACE_REGISTER_FORBID"), DlgTipMan.MessageType.ERROR);
            return false;
        }

        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon != null)
        {
            if (dungeon.CheckRegister(PLAYER_TRANSFORM_INST_ID, true, true) != UEDungeon.DUNGEON_REGISTE_RESULT.REGISTE_OK)
            {
                return false;
            }
        }

        if (GetPlayerTransformState() != TeamPlatform_STATE.UnRegister)
            return false;

        return true;
    }

    #region 副本协议

    /// <summary>
    ///  副本开始
    /// </summary>
    public void OnInstStartCmd(UEGSS2CPlayerTransformInstStart cmd)
    {
        // A null player list leaves the scoreboard untouched, while an empty list clears it. After
        // the clear, the ContainsKey branch is reached only when a role id repeats within the same
        // command; the later entry then overwrites the earlier one's identity.
        if(cmd != null && cmd.playerInfos != null)
        {
            scoreInfos.Clear();

            if(cmd.playerInfos != null && cmd.playerInfos.Length > 0)
            {
                UEGSS2CPlayerTransformInstStart.Player_Transform_Start_Player_Info info = null;
                PlayerScoreInfo scoreInfo = null;

                for (int i = 0, iMax = cmd.playerInfos.Length; i < iMax; ++i)
                {
                    info = cmd.playerInfos[i];
                    if(info != null)
                    {

                        if(scoreInfos.ContainsKey(info.roleId))
                        {
                            scoreInfo = scoreInfos[info.roleId];
                            if(scoreInfo != null)
                            {
                                scoreInfo.SyncPlayerInfo(info);
                            }
                            else
                            {
                                scoreInfo = new PlayerScoreInfo();
                                scoreInfo.SyncPlayerInfo(info);

                                scoreInfos[info.roleId] = scoreInfo;
                            }
                        }
                        else
                        {
                            scoreInfo = new PlayerScoreInfo();
                            scoreInfo.SyncPlayerInfo(info);

                            scoreInfos[info.roleId] = scoreInfo; 
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    ///  杀怪消息
    /// </summary>
    public void OnKillInfoCmd(UEGSS2CPlayerTransformKillInfo cmd)
    {
        // The killer is processed before the victim. If both carry the same role id, one row gets
        // both a kill and a death. A role not yet on the board gets a new zeroed row, then the
        // event is applied. New rows are keyed by roleId after the sync, which equals the
        // message's roleId.
        if(cmd != null && config != null)
        {
            // killer
            if(cmd.killer != null)
            {
                if(scoreInfos.ContainsKey(cmd.killer.roleId))
                {
                    PlayerScoreInfo scoreInfo = scoreInfos[cmd.killer.roleId];
                    if(scoreInfo != null)
                    {
                        scoreInfo.SyncPlayerInfo(cmd.killer, true, true);
                    }
                    else
                    {
                        scoreInfo = new PlayerScoreInfo();
                        scoreInfo.SyncPlayerInfo(cmd.killer, true, true);
                        scoreInfos[scoreInfo.roleId] = scoreInfo;
                    }
                }
                else
                {
                    PlayerScoreInfo scoreInfo = new PlayerScoreInfo();
                    scoreInfo.SyncPlayerInfo(cmd.killer, true, true);
                    scoreInfos[scoreInfo.roleId] = scoreInfo;
                }
            }

            // victim
            if (cmd.victim != null)
            {
                if (scoreInfos.ContainsKey(cmd.victim.roleId))
                {
                    PlayerScoreInfo scoreInfo = scoreInfos[cmd.victim.roleId];
                    if (scoreInfo != null)
                    {
                        scoreInfo.SyncPlayerInfo(cmd.victim, true, false);
                    }
                    else
                    {
                        scoreInfo = new PlayerScoreInfo();
                        scoreInfo.SyncPlayerInfo(cmd.victim, true, false);
                        scoreInfos[scoreInfo.roleId] = scoreInfo;
                    }
                }
                else
                {
                    PlayerScoreInfo scoreInfo = new PlayerScoreInfo();
                    scoreInfo.SyncPlayerInfo(cmd.victim, true, false);
                    scoreInfos[scoreInfo.roleId] = scoreInfo;
                }
            }
        }
    }

    /// <summary>
    ///  其他玩家积分信息
    /// </summary>
    public void OnSyncScoreCmd(UEGSS2CPlayerTransformInstInfo cmd)
    {
        // Full replacement: roles missing from the list disappear, and the server's score and
        // counts replace totals built up from kill commands.
        if(cmd != null && cmd.playerInfos != null)
        {
            scoreInfos.Clear();

            if (cmd.playerInfos != null && cmd.playerInfos.Length > 0)
            {
                UEGSS2CPlayerTransformInstInfo.Player_Transform_Player_Info info = null;
                PlayerScoreInfo scoreInfo = null;

                for (int i = 0, iMax = cmd.playerInfos.Length; i < iMax; ++i)
                {
                    info = cmd.playerInfos[i];
                    if (info != null)
                    {

                        if (scoreInfos.ContainsKey(info.roleId))
                        {
                            scoreInfo = scoreInfos[info.roleId];
                            if (scoreInfo != null)
                            {
                                scoreInfo.SyncPlayerInfo(info);
                            }
                            else
                            {
                                scoreInfo = new PlayerScoreInfo();
                                scoreInfo.SyncPlayerInfo(info);

                                scoreInfos[info.roleId] = scoreInfo;
                            }
                        }
                        else
                        {
                            scoreInfo = new PlayerScoreInfo();
                            scoreInfo.SyncPlayerInfo(info);

                            scoreInfos[info.roleId] = scoreInfo;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    ///  副本结束
    /// </summary>
    public void OnResultCmd(UEGSS2CPlayerTransformInstResult cmd)
    {
        // Rebuilds the board as the sync does, but each row also takes its final rank, which
        // GetPlayerTransformAwardInfoByRank can then map to an award.
        if (cmd != null && cmd.playerInfos != null)
        {
            scoreInfos.Clear();

            if (cmd.playerInfos != null && cmd.playerInfos.Length > 0)
            {
                UEGSS2CPlayerTransformInstResult.Player_Transform_Result_Player_Info info = null;
                PlayerScoreInfo scoreInfo = null;

                for (int i = 0, iMax = cmd.playerInfos.Length; i < iMax; ++i)
                {
                    info = cmd.playerInfos[i];
                    if (info != null)
                    {

                        if (scoreInfos.ContainsKey(info.roleId))
                        {
                            scoreInfo = scoreInfos[info.roleId];
                            if (scoreInfo != null)
                            {
                                scoreInfo.SyncPlayerInfo(info);
                            }
                            else
                            {
                                scoreInfo = new PlayerScoreInfo();
                                scoreInfo.SyncPlayerInfo(info);

                                scoreInfos[info.roleId] = scoreInfo;
                            }
                        }
                        else
                        {
                            scoreInfo = new PlayerScoreInfo();
                            scoreInfo.SyncPlayerInfo(info);

                            scoreInfos[info.roleId] = scoreInfo;
                        }
                    }
                }
            }
        }
    }

    #endregion
}
