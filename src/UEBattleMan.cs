/// <summary>
/// Client manager for battlefield queues on the team-platform base. Battle config ids are turned
/// into instance ids through BATTLE_FIELD_CONFIG data, and register and cancel events refresh the
/// dialog of whichever configured battle, BATTLE_ID or FESTIVAL_BATTLE_ID, the instance belongs to.
/// Unlike the arena it can hold several registrations and looks them up by instance id. It refuses
/// sign-up while the host is in a team and refuses to cancel once a match is found. The score
/// fields hold the player's and both sides' battle tallies.
/// </summary>
public class UEBattleMan : UETeamPlatformBaseMan
{
    //匹配成功战场界面专属标记
    public const uint BATTLE_INSTANCEID = 6779;//注意根据set_machine更改
    public const uint BATTLE_ID = 6899;//王权虎符配置
    public const uint FESTIVAL_BATTLE_ID = 9105;//中秋兑换活动配置

    public enum BATTLE_FACTION
    {
        ATTACK = 0,     // 攻方      
        DEFENCE = 1,    // 防方       
    }
    public int MyFaction = 0;//自己的阵营

    //战场积分
    public int Score = 0;
    //挖矿数量
    public int Mine_num = 0;
    //玩家击杀次数
    public int Kill_player_num = 0;
    //NPC击杀次数
    public int Kill_npc_num = 0;
    //被消灭数量
    public int Death_num = 0;

    //攻击方积分
    public int AttackerScore = 0;
    //攻击方击杀次数
    public int AttackerKillPlayerNum = 0;

    //防方积分
    public int DefencerScore = 0;
    //防守方反击次数
    public int DefencerKillPlayerNum = 0;

    public int selected_batch = -1 ;

    public UEBattleMan()
        : base(UETeamPlatformBaseMan.PlatformType.BATTLE_INSTANCE)
    {
    }

    /// <summary>
    /// Takes a battle config id, not an instance id: it resolves the instance id first, then loads
    /// that instance's dynamic config. The result is null when the data is not of that type.
    /// </summary>
    public DYNAMIC_INSTANCE_CONFIG GetBattleInstanceConfig(uint configId)
    {
        DATA_TYPE dataType;
        DYNAMIC_INSTANCE_CONFIG instanceConfig = UEGlobal.GetDataMan().GetData(GetInstanceId(configId), ID_SPACE.ID_SPACE_CONFIG, out dataType) as DYNAMIC_INSTANCE_CONFIG;
        return instanceConfig;
    }


    public BATTLE_FIELD_CONFIG GetBattleFieldConfig(uint configId)
    {
        DATA_TYPE dataType;
        BATTLE_FIELD_CONFIG instanceConfig = UEGlobal.GetDataMan().GetData(configId, ID_SPACE.ID_SPACE_CONFIG, out dataType) as BATTLE_FIELD_CONFIG;
        return instanceConfig;
    }

    /// <summary>
    /// Returns 0 when the battle config is missing. Replies and cancels compare their tid against
    /// this result to pick a dialog.
    /// </summary>
    public uint GetInstanceId(uint configId)
    {
        BATTLE_FIELD_CONFIG config = GetBattleFieldConfig(configId);
        if (config != null)
        {

            return (uint)config.instance_id;
        }
        return 0;
    }

    public override void RegisterRe(GNET.PlatformRegister_Re p)
    {
        // Relies on the base handler having stored a record for p.tid; that record's type is then
        // set to the battle platform type.
        base.RegisterRe(p);
        UETeamPlatformBaseMan.RegisterInfo info = GetRegisterInfo((uint)p.tid);
        info.type = ClientPlatformType.Battle_INSTANCE;
        
        // Only the two configured battles have dialogs to refresh; any other tid refreshes
        // nothing.
        if (p.tid == GetInstanceId(BATTLE_ID))
        {
            DlgBattle dlgBattle = UEGlobal.GetUIMan().GetDialog<DlgBattle>();
            if (dlgBattle != null)
            {
                dlgBattle.RefreshRegisterState();
            }
        }
        else if (p.tid == GetInstanceId(FESTIVAL_BATTLE_ID))
        {
            DlgActivityFestivalBattle dlgFestiveBattle = UEGlobal.GetUIMan().GetDialog<DlgActivityFestivalBattle>();
            if (dlgFestiveBattle != null)
            {
                dlgFestiveBattle.RefreshRegisterState();
            }
        }
    }


    public override void ReceiveError(GNET.PlatformRegister_Re p)
    {
        base.ReceiveError(p);
        // Only the member-failed and not-in-line codes get a named message; everything else uses
        // the generic net-error notify.
        switch (p.retcode)
        {
            case (int)GNET.NET_ERROR.ERROR_ARENA_MEMBER_FAILED:
                string failName = UEGlobal.GetPlayerName(p.err_role, false);
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("ARENA_MEMBER_FAILED"), failName), DlgTipMan.MessageType.ERROR, false);
                break;
            case (int)GNET.NET_ERROR.ERROR_NOT_IN_LINE:
                string offname = UEGlobal.GetPlayerName(p.err_role, false);
                UEGlobal.ShowNotify(offname + UEGlobal.GetString("ROLE_NOT_IN_LINE"), DlgTipMan.MessageType.ERROR, false);
                break;
            default:
                UEGlobal.NotifyNetError((GNET.NET_ERROR)p.retcode, false);
                break;
        }
    }


    /// <summary>
    /// Returns the state of the first non-null record with this instance id, or UnRegister when
    /// none matches.
    /// </summary>
    public TeamPlatform_STATE GetBattleState(uint instanceId)
    {
        for (int i = 0; i < RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i] != null && RegisterInfoList[i].instanceId == instanceId)
            {
                return RegisterInfoList[i].state;
            }
        }
        return TeamPlatform_STATE.UnRegister;
    }



    //检查是否可以报名战场  
    public override bool CheckCanRegister(uint instanceId)
    {
        //逻辑服没开启王权之地
        if (instanceId == GetInstanceId(BATTLE_ID))
        {
            // The function-switch check applies only to the main battle; the festival battle skips
            // it.
            bool isSwitchOpen = UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_BATTLE);
            if (!isSwitchOpen)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("BATTLE_SWITCH_CLOSE"), DlgTipMan.MessageType.ERROR, false);
                return false;
            }
        }

        UEHostPlayer Player = UEGlobal.GetHostPlayer();
        // Any team membership blocks sign-up, whatever its size or leader.
        if (Player != null && null != Player.Team)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("BATTLE_TEAM_REGISTE_ERRO"), DlgTipMan.MessageType.ERROR, false);
            return false;
        }
        UEDungeon dungeon = UEGlobal.GetDungeon();

        // Unlike the arena check, a missing dungeon object fails registration, and no notify is
        // shown.
        if (dungeon == null)
            return false;

        GNET.NET_ERROR rel = (GNET.NET_ERROR)dungeon.CheckRegister(instanceId, true, true);
        if (rel != GNET.NET_ERROR.ERROR_SUCCESS)
            return false;

        return true;
    }

    /// <summary>
    /// Message-box callback: only the OK button opens the strength-point dialog, and the extra
    /// arguments are ignored.
    /// </summary>
    public void CallbackVital(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgStrengthPoint>(false);
        }
    }

    protected override void DungeonCancel(uint tid, bool isRegist)
    {
        // After the base cancel, the matching battle dialog is refreshed and any team-waiting
        // dialog is updated.
        base.DungeonCancel(tid, isRegist);
        if (tid == GetInstanceId(BATTLE_ID))
        {
            DlgBattle dlgBattle = UEGlobal.GetUIMan().GetDialog<DlgBattle>();
            if (dlgBattle != null)
            {
                dlgBattle.RefreshRegisterState();
            }
        }
        else if (tid == GetInstanceId(FESTIVAL_BATTLE_ID))
        {
            DlgActivityFestivalBattle dlgFestiveBattle = UEGlobal.GetUIMan().GetDialog<DlgActivityFestivalBattle>();
            if (dlgFestiveBattle != null)
            {
                dlgFestiveBattle.RefreshRegisterState();
            }
        }

        DlgTeamWaiting dlg = UEGlobal.GetUIMan().GetDialog<DlgTeamWaiting>();
        if (dlg != null)
        {
            dlg.UpdateTeamInfo();
        }
    }

    public override void RegisterCancelRe(GNET.PlatformCancel_Re re)
    {
        // A tid of 0 is replaced by the first record's instance id; with several registrations
        // that is whichever one is first in the list.
        if (re.tid == 0 && RegisterInfoList.Count > 0)
            re.tid = (int)RegisterInfoList[0].instanceId;

        base.RegisterCancelRe(re);
    }

    public override void DoRegisterCancel(uint InstanceInfo)
    {
        // The match-found, ready and all-ready states refuse with a notify. An unregistered
        // instance returns silently. Any other state is passed to the base cancel.
        TeamPlatform_STATE state = GetBattleState(InstanceInfo);
        if (state == TeamPlatform_STATE.MatchOk || state == TeamPlatform_STATE.Ready || state == TeamPlatform_STATE.AllReady)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_CANCEL_ERRO"), DlgTipMan.MessageType.ERROR, false);
            return;//匹配状态 不可取消
        }
        if (state == TeamPlatform_STATE.UnRegister)
        {
            return;//未报名 不可取消
        }
        base.DoRegisterCancel(InstanceInfo);
    }
}
