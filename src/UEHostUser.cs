/*
 * Holds the host player's state as one object per feature manager and drives them through a fixed
 * lifecycle. The constructor creates every manager, Init then runs setup on those that need it,
 * and Tick is called repeatedly to pass elapsed time on. Release ends the lifecycle by releasing
 * some managers and dropping most references. The managers share no state through this class; it
 * only owns them and decides the order of setup, ticking and teardown. Some managers are only
 * created and exposed as properties, for example PKWatchMan and QuickGoto, and take part in none
 * of the later steps.
 */
using System.Runtime;
using UnityEngine;

/// <summary>
/// 玩家自己的状态
/// </summary>
public class UEHostUser
{
	/// <summary>
	/// Each property gets a fresh instance here, so right after construction none is null. Creation
	/// and setup are kept apart: no manager's Init runs here, so callers must call Init before the
	/// first Tick. The order of creation has no effect on the later steps, which follow their own
	/// orders in Init, Tick and Release.
	/// </summary>
	public UEHostUser()
	{
		UserSkillMan = new UEHostUserSkill();
		CoolTimeMan = new UEHostCoolTime();
		PackSet = new UEHostPackSet();
		UserSkin = new UEHostUserSkin();
		Dungeon = new UEDungeon();
		SkillRuneMan = new UESkillRuneMan();
		PassiveSkillMan = new UEPassiveSkillMan();
		UserTask = new UEHostTask();
		UITask = new UETaskUIMan();
		ChatMan = new UEChatMan();
		FriendMan = new UEFriendMan();
		MailMan = new UEMailMan();
		HostServant = new UEHostServant();
		LuckyDraw = new UELottery();
		HelpHintMan = new UEHelpHintMan();
		AutoMoveAgent = new UEAutoMoveAgent();
		Robot = new UERobot();
		HangupTick = new UEHangUpTick();
		HostMount = new UEHostMount();
		MountMan = new UEMountMan();
		MountSealMan = new UEMountSealMan();
		InteratorMan = new UEHostInteratorMan();
		LeagueMan = new UELeagueMan();
		TeamMan = new UETeamMan();
		HostTreasure = new UEHostTreasure();
		ArenaMan = new UEArenaMan();
		BloodArenaMan = new UEBloodArenaMan();
		PlayerTransformMan = new UEPlayerTransformMan();
		BattleMan = new UEBattleMan();
		ChaorsWarMan = new UEChaorsWarMan();
		TeamDungeonMan = new UETeamDungeonMan();
		RedPointMan = new UERedPointMan();
		QuickActionMan = new UEQuickActionMan();
		LinkOperateMan = new UELinkOperateMan();
		TipTweenMan = new UETipTweenMan();
		HostWing = new UEHostWing();
		WelfareMan = new UEWelfareMan();
		ActivityMan = new UEActivityMan();
		LeagueActivityMan = new UELeagueActivityMan();
		SceneInfoMan = new UESceneInfoMan();
		
		VipInfo = new UEHostVip();
		FightPower = new UEFightPowerMan();
		PlayerInfoCache = new UEPlayerInfoCache();
		DemoPlayerMan = new UEDemoPlayerMan();
		MessageCenterMan = new UEMessageCenterMan();
		TimeEvent = new UETimeEvent();
		AuctionMan = new UEAuctionMan();
		ExpCompensation = new UEExpCompensationMan();
		LeagueBossMan = new UELeagueBossMan();
		HostSpread = new UeHostSpread();
		SkillBloodMan = new UESkillBloodMan();
		SacrificeMan = new UESacrificeMan();
		HostMarry = new UEHostMarry();
		LatestGame = new UELatestGame();
		ExchangeRandomMan = new UEExchangeRandomMan();
		SkillLeagueMan = new UESkillLeagueMan();
        HostDuel = new UEHostDuel();
		CampBattle = new UECampBattleMan();
		QuickGoto = new UEQuickGoto();
		ExchangeLimitMan = new UEDailyExchangeLimitMan();
		HomeLandMan = new UEHomeLandMan();
		HomeCellMan = new UEHomeCellMan();
		HomeMaidMan = new UEHomeMaidMan();
		PKWatchMan = new UEPKWatchMan();
		HorcruxMan = new UEHostHorcrux();
		ProgressMan = new UEProgressMan();
		HomeSuitMan = new UEHomeSuitMan();
		HomeFunitureUpgradeMan = new UEHomeFunitureUpgradeMan();
		PreviewPush = new UEPreviewPush();
		RedPacketMan = new UERedPacketMan();
		HostChatSkin = new UEHostUserChatSkin();
		LuckyAwakeMan = new UEHostLuckyAwake();
		HorcruxLatticeMan = new UEHostHorcruxLattice();
		SpecialMapMan = new UESpecialMapMan();
		MilitaryTitleMan = new UEMilitaryTitleMan();
		ApocalypseMazeMan = new UEHostApocalypseMaze();
		CommonCultivateMan = new UECommonCultivateMan();
	}
	
	/// <summary>
	/// 技能状态管理
	/// </summary>
	public UEHostUserSkill UserSkillMan {get;set;}

	/// <summary>
	/// 技能CD管理
	/// </summary>
	public UEHostCoolTime CoolTimeMan {get;set;}

	/// <summary>
	/// 物品管理
	/// </summary>
	public UEHostPackSet PackSet {get;set;}

	/// <summary>
	/// 皮肤
	/// </summary>
	public UEHostUserSkin UserSkin {get;set;}

	/// <summary>
	/// 玩家副本状态管理
	/// </summary>
	public UEDungeon Dungeon {get;set;}

	/// <summary>
	/// 技能符文管理
	/// </summary>
	public UESkillRuneMan SkillRuneMan {get;set;}

	/// <summary>
	/// 被动技能管理
	/// </summary>
	public UEPassiveSkillMan PassiveSkillMan{get;set;}

	/// <summary>
	/// 玩家任务状态管理
	/// </summary>
	public UEHostTask UserTask {get;set;}

	/// <summary>
	/// 玩家任务UI
	/// </summary>
	public UETaskUIMan UITask {get;set;}

	/// <summary>
	/// 玩家聊天管理
	/// </summary>
	public UEChatMan ChatMan {get;private set;}

	/// <summary>
	/// 玩家好友管理
	/// </summary>
	public UEFriendMan FriendMan {get;private set;}

	/// <summary>
	/// 玩家邮件管理
	/// </summary>
	public UEMailMan MailMan{get;private set;}

	/// <summary>
	/// 玩家助手管理
	/// </summary>
	public UEHostServant HostServant{get;private set;}

	/// <summary>
	/// 玩家幸运抽奖管理
	/// </summary>
	public UELottery LuckyDraw{get;private set;}

	/// <summary>
	/// 玩家帮助提示管理
	/// </summary>
	public UEHelpHintMan HelpHintMan{get;private set;}

	/// <summary>
	/// 玩家自动寻路器
	/// </summary>
	public UEAutoMoveAgent AutoMoveAgent {get;set;}
	/// <summary>
	/// 挂机
	/// </summary>
	public UERobot Robot {get;set;}
	/// <summary>
	/// 挂机计时
	/// </summary>
	public UEHangUpTick HangupTick {get;set;}
	/// <summary>
	/// 玩家坐骑外观属性
	/// </summary>
	public UEHostMount HostMount{get;private set;}

	/// <summary>
	/// 气泡皮肤管理
	/// </summary>
	public UEHostUserChatSkin HostChatSkin { get; private set; }


	/// <summary>
	/// 玩家已经获得的坐骑状态管理
	/// </summary>
	public UEMountMan MountMan{get;private set;}
	/// <summary>
	/// Created here and cleared in Release, but neither initialized nor ticked by this class.
	/// </summary>
	public UEMountSealMan MountSealMan{get;private set;}
	/// <summary>
	/// 玩家交互管理
	/// </summary>
	public UEHostInteratorMan InteratorMan{get;private set;}

	/// <summary>
	/// 玩家帮会管理
	/// </summary>
	public UELeagueMan LeagueMan {get;private set;}

	/// <summary>
	/// 玩家队伍管理
	/// </summary>
	public UETeamMan TeamMan{get;private set;}

	/// <summary>
	/// 玩家财宝管理
	/// </summary>
	public UEHostTreasure HostTreasure{get;private set;}

	/// <summary>
	/// 玩家竞技场管理
	/// </summary>
	public UEArenaMan ArenaMan{get; private set;}

	/// <summary>
	/// 玩家组队副本管理
	/// </summary>
	public UETeamDungeonMan TeamDungeonMan {get;private set;}

	/// <summary>
	/// 玩家战场管理
	/// </summary>
	public UEBattleMan BattleMan {get;private set;}

	/// <summary>
	/// 玩家赤炼圣战管理
	/// </summary>
	public UEChaorsWarMan ChaorsWarMan {get;private set;}

	/// <summary>
	/// 玩家血色神殿管理
	/// </summary>
	public UEBloodArenaMan BloodArenaMan{get; private set;}

	/// <summary>
	/// 变身管理
	/// </summary>
	public UEPlayerTransformMan PlayerTransformMan{get;private set;}

	/// <summary>
	/// 玩家红点管理
	/// </summary>
	public UERedPointMan RedPointMan {get;private set;}

	/// <summary>
	/// 快捷操作提示
	/// </summary>
	public UEQuickActionMan QuickActionMan{get;private set;}

	/// <summary>
	/// 操作连机
	/// </summary>
	public UELinkOperateMan LinkOperateMan{get;private set;}

	/// <summary>
	/// 运镜管理
	/// </summary>
	public UETipTweenMan TipTweenMan{get; private set;}
	/// <summary>
	/// 翅膀
	/// </summary>
	public UEHostWing HostWing{get;private set;}

	/// <summary>
	/// 福利管理
	/// </summary>
	public UEWelfareMan WelfareMan{get;private set;}

	/// <summary>
	/// 活动管理
	/// </summary>
	public UEActivityMan ActivityMan{get;private set;}

	/// <summary>
	/// 帮会活动管理
	/// </summary>
	public UELeagueActivityMan LeagueActivityMan{get;private set;}

	/// <summary>
	/// 场景信息
	/// </summary>
	public UESceneInfoMan SceneInfoMan{get; private set;}

	/// <summary>
	/// Host vip info
	/// </summary>
	public UEHostVip VipInfo{get; private set;}
	/// <summary>
	/// 玩家战斗力
	/// </summary>
	public UEFightPowerMan FightPower{get; private set;}
	/// <summary>
	/// 玩家信息暂存管理器
	/// </summary>
	public UEPlayerInfoCache PlayerInfoCache{get; private set;}

    /// <summary>
    /// 离线模拟玩家管理器
    /// </summary>
    public UEDemoPlayerMan DemoPlayerMan { get; private set; }

	/// <summary>
	/// 消息中心管理器
	/// </summary>
	public UEMessageCenterMan MessageCenterMan{get; private set;}
	/// <summary>
	/// 时间事件
	/// </summary>
	public UETimeEvent TimeEvent{get; private set;}
	/// <summary>
	/// 拍卖行管理器
	/// </summary>
	public UEAuctionMan AuctionMan{get; private set;}

	/// <summary>
	/// 玩家经验补偿管理
	/// </summary>
	public UEExpCompensationMan ExpCompensation { get; private set; }

	/// <summary>
	/// 公会boss管理器
	/// </summary>
	public UELeagueBossMan LeagueBossMan{get; private set;}

	/// <summary>
	/// 推广管理器
	/// </summary>
	public UeHostSpread HostSpread{get;private set;}
	/// <summary>
	/// 技能血脉管理器
	/// </summary>
	public UESkillBloodMan SkillBloodMan{get; private set;}

	/// <summary>
	/// 献祭管理器
	/// </summary>
	public UESacrificeMan SacrificeMan{get; private set;}

	/// <summary>
	/// Ticked each frame and cleared in Release, but not initialized in Init.
	/// </summary>
	public UEHostMarry HostMarry{get; private set;}

	/// <summary>
	/// 最新的游戏
	/// </summary>
	public UELatestGame LatestGame{get;private set;}

	/// <summary>
	/// 兑换随机属性
	/// </summary>
	public UEExchangeRandomMan ExchangeRandomMan{get;private set;}

	/// <summary>
	/// 剧情技能
	/// </summary>
	public UESkillLeagueMan SkillLeagueMan{get;private set;}

	/// <summary>
	/// 决斗
	/// </summary>
    public UEHostDuel HostDuel {get;set;}

	/// <summary>
	/// 阵营战
	/// </summary>
	public UECampBattleMan CampBattle{get;set;}

	/// <summary>
	/// From here on every manager has a public setter, as do several above, so outside code may
	/// replace or clear it. Tick null-checks each manager it calls for that reason, but Init calls
	/// most managers without checks. QuickGoto itself is only created; it is not initialized,
	/// ticked or released here.
	/// </summary>
	public UEQuickGoto QuickGoto{get;set;}

	/// <summary>
	/// Initialized in Init but never ticked, and Release leaves the reference set.
	/// </summary>
	public UEDailyExchangeLimitMan ExchangeLimitMan{get;set;}

	/// <summary>
	/// Initialized and ticked; Release leaves the reference set, so a Tick after Release still
	/// reaches it.
	/// </summary>
	public UEHomeLandMan HomeLandMan{get;set;}

	public UEHomeSuitMan HomeSuitMan{get;set;}

	/// <summary>
	/// Initialized in Init only; it is neither ticked nor cleared here.
	/// </summary>
	public UEHomeFunitureUpgradeMan HomeFunitureUpgradeMan{get;set;}

	public UEHomeCellMan	HomeCellMan{get;set;}

	public UEHomeMaidMan	HomeMaidMan{get;set;}

	/// <summary>
	/// Only created here; it takes no part in Init, Tick or Release.
	/// </summary>
	public UEPKWatchMan		PKWatchMan{get;set;}

	/// <summary>
	/// Initialized in Init but not ticked; Release leaves the reference set.
	/// </summary>
	public UEHostHorcrux	HorcruxMan{get;set;}

	/// <summary>
	/// The only manager ticked with the game's RealTickTime rather than delTime; it has no Init
	/// call here.
	/// </summary>
	public UEProgressMan	ProgressMan{get;set;}

	/// <summary>
	/// The one manager whose Init is guarded by a null check and whose Init result is not tested.
	/// </summary>
	public UEPreviewPush PreviewPush{get;set;}

	/// <summary>
	/// Initialized, ticked and cleared in Release without its own Release call.
	/// </summary>
	public UERedPacketMan RedPacketMan{get;set;}

	/// <summary>
	/// 本人魂力觉醒
	/// </summary>
	public UEHostLuckyAwake LuckyAwakeMan { get; set; }

	/// <summary>
	/// 魂力晶格管理
	/// </summary>
	public UEHostHorcruxLattice HorcruxLatticeMan { get; set; }

	/// <summary>
	/// 开服副本管理器
	/// </summary>
	public UESpecialMapMan SpecialMapMan { get; set; }

	/// <summary>
	/// 军阶管理器
	/// </summary>
	public UEMilitaryTitleMan MilitaryTitleMan { get; set; }

	/// <summary>
	/// 末日迷宫管理器
	/// </summary>
	public UEHostApocalypseMaze ApocalypseMazeMan { get; set; }

	/// <summary>
	/// 历炼管理器
	/// </summary>
	public UECommonCultivateMan CommonCultivateMan { get; set; }

	
	/// <summary>
	/// Must run once after the constructor and before ticking begins; it calls Init on a subset of
	/// the managers in this fixed order. A false result is only logged and the next manager is
	/// still initialized, and Init returns nothing, so setup failures show up only in the log.
	/// Apart from PreviewPush there are no null checks, so calling Init after Release throws
	/// NullReferenceException at the first line, since Release has cleared Dungeon.
	/// </summary>
	public void Init()
	{
		// Dungeon is set up before the later managers, so those that read it during their own Init
		// would see it ready.
		if (!Dungeon.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create host's dungeon", BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		if (!SkillRuneMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create host's skillRune", BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		if (!PassiveSkillMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create host's passiveSkill", BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		if (!PackSet.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create host's inventoies", BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		if (!HostServant.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create host's servant info", BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		if (!HelpHintMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create helphint manager", BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		if (!WelfareMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create Welfare manager", BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		if (!ActivityMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create Activity manager", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if(!LeagueActivityMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create Activity manager", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!LeagueBossMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create LeagueBossMan", BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		if (!FightPower.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create FightPower manager", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!PlayerInfoCache.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create PlayerInfoCache", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!TimeEvent.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create TimeEvent", BelraVex.LoggerFile.LF_DEFAULT);
		}

		
		if (!ChatMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create ChatMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if(!ExpCompensation.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create ExpCompensation", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!SkillBloodMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create SkillBloodMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!SacrificeMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create SacrificeMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if(!LatestGame.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create LatestGame", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!ExchangeRandomMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create ExchangeRandomMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if(!SkillLeagueMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create SkillLeagueMan", BelraVex.LoggerFile.LF_DEFAULT);
		}
	
		if (!MountMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create MountMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!ExchangeLimitMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create ExchangeLimitMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!HomeLandMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create HomeLandMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if(!HomeSuitMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create HomeSuitMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if(!HomeFunitureUpgradeMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create HomeFunitureUpgradeMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!HomeCellMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create HomeCellMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!HomeMaidMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create HomeMaidMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		// PreviewPush.Init's result is not tested, so a failure here is not logged like the
		// others.
		if (PreviewPush != null)
		{
			PreviewPush.Init();
		}

		if (!RedPacketMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create RedPacketMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!HostChatSkin.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create HostChatSkin", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!LuckyAwakeMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create LuckyAwakeMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!HorcruxMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create HorcruxMan", BelraVex.LoggerFile.LF_DEFAULT);
		}

		if (!HorcruxLatticeMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create HorcruxLatticeMan", BelraVex.LoggerFile.LF_DEFAULT);
		}
		
		if (!SpecialMapMan.Init())
		{
			BelraVex.UELogMan.LogError("Failed to create SpecialMapMan", BelraVex.LoggerFile.LF_DEFAULT);
		}
        // The last three managers follow the same log-and-continue rule; a failure of one does not
        // stop the next from initializing.
        if (!MilitaryTitleMan.Init()) {
            BelraVex.UELogMan.LogError("Failed to create MilitaryTitleMan", BelraVex.LoggerFile.LF_DEFAULT);
        }
        if (!ApocalypseMazeMan.Init()) {
            BelraVex.UELogMan.LogError("Failed to create ApocalypseMazeMan", BelraVex.LoggerFile.LF_DEFAULT);
        }
        if (!CommonCultivateMan.Init()) {
            BelraVex.UELogMan.LogError("Failed to create CommonCultivateMan", BelraVex.LoggerFile.LF_DEFAULT);
        }
	}
	
	/// <summary>
	/// 关于玩家的Tick函数
	/// </summary>
	/// <param name="delTime">Deltime.</param>
	public bool Tick(uint delTime)
	{
		// Passes the same delTime to each manager in this order, skipping any that is null. Most
		// managers have been cleared by Release, and those with public setters may be cleared by
		// outside code. Managers never ticked here, such as PackSet, PassiveSkillMan, FriendMan
		// and MailMan, get no time from this method. Tick always returns true, so callers cannot
		// use the result to detect anything.
		if (CoolTimeMan != null)
		{
			CoolTimeMan.Tick(delTime);
		}
		
		if (Dungeon != null)
		{
			Dungeon.Tick(delTime);
		}
		
		if (ChatMan != null)
		{
			ChatMan.Tick(delTime);
		}
		
		if (HelpHintMan != null)
		{
			HelpHintMan.Tick(delTime);
		}
		
		// AutoMoveAgent.Tick takes no elapsed time, so it receives no delTime.
		if (AutoMoveAgent != null)
		{
			AutoMoveAgent.Tick();
		}
		
		if (InteratorMan != null)
		{
			InteratorMan.Tick(delTime);
		}
		
		if (Robot != null)
		{
			Robot.Tick(delTime);
		}
		
		if (HangupTick != null)
		{
			HangupTick.Tick(delTime);
		}
		
		if (SkillRuneMan != null)
		{
			SkillRuneMan.Tick(delTime);
		}
		
		if (LuckyDraw != null)
		{
			LuckyDraw.Tick(delTime);
		}
		
		if (TeamDungeonMan != null)
		{
			TeamDungeonMan.Tick(delTime);
		}

		if(ArenaMan != null)
		{
			ArenaMan.Tick(delTime);
		}

		if (BloodArenaMan != null)
		{
			BloodArenaMan.Tick(delTime);
		}

		if (PlayerTransformMan != null)
		{
			PlayerTransformMan.Tick(delTime);
		}
		
		if (BattleMan != null)
		{
			BattleMan.Tick(delTime);
		}
		
		if (ChaorsWarMan != null)
		{
			ChaorsWarMan.Tick(delTime);
		}
		
		if (RedPointMan != null)
		{
			RedPointMan.Tick(delTime);
		}
		
		if (QuickActionMan != null)
		{
			QuickActionMan.Tick(delTime);
		}

		if (LinkOperateMan != null)
		{
			LinkOperateMan.Tick(delTime);
		}
		
		if (TipTweenMan != null)
		{
			TipTweenMan.Tick(delTime);
		}
		
		if (UserSkin != null)
		{
			UserSkin.Tick(delTime);
		}
		
		if (LeagueMan != null)
		{
			LeagueMan.Tick(delTime);
		}
		
		if (LeagueActivityMan != null)
		{
			LeagueActivityMan.Tick(delTime);
		}
		
		if (LeagueBossMan != null)
		{
			LeagueBossMan.Tick(delTime);
		}
		
		if (FightPower != null)
		{
			FightPower.Tick(delTime);
		}
		
		if (PlayerInfoCache != null)
		{
			PlayerInfoCache.Tick(delTime);
		}

        if (DemoPlayerMan != null) 
        {
            DemoPlayerMan.Tick(delTime);
        }

		if (MessageCenterMan != null)
		{
			MessageCenterMan.Tick(delTime);
		}

		if (TimeEvent != null)
		{
			TimeEvent.Tick(delTime);
		}
		
		if (WelfareMan != null)
		{
			WelfareMan.Tick(delTime);
		}
		
		if (ExpCompensation != null)
		{
			ExpCompensation.Tick(delTime);
		}

		if (SkillBloodMan != null)
		{
			SkillBloodMan.Tick(delTime);
		}
		
		if (SacrificeMan != null)
		{
			SacrificeMan.Tick(delTime);
		}

		if (LatestGame != null)
		{
			LatestGame.Tick(delTime);
		}

		if (ExchangeRandomMan != null)
		{
			ExchangeRandomMan.Tick(delTime);
		}

		// SkillLeagueMan is not cleared in Release, so this call still runs if Tick is called
		// after Release.
		if(SkillLeagueMan != null)
		{
			SkillLeagueMan.Tick(delTime);
		}


		if (HostMarry != null)
		{
			HostMarry.Tick(delTime);
		}

		// CampBattle, HomeLandMan, HomeSuitMan and PreviewPush below also stay referenced after
		// Release and keep being ticked.
		if (CampBattle != null)
		{
			CampBattle.Tick(delTime);
		}

		if (HomeLandMan != null)
		{
			HomeLandMan.Tick(delTime);
		}

		if (HomeSuitMan != null)
		{
			HomeSuitMan.Tick(delTime);
		}

		if (PreviewPush != null)
		{
			PreviewPush.Tick(delTime);
		}

		if (RedPacketMan != null)
		{
			RedPacketMan.Tick(delTime);
		}

		if (HostChatSkin != null)
		{
			HostChatSkin.Tick(delTime);
		}


		if (LuckyAwakeMan != null)
		{
			LuckyAwakeMan.Tick(delTime);
		}
        
		if (UserTask != null)
		{
			UserTask.Tick(delTime);
		}

		if (SpecialMapMan != null)
		{
			SpecialMapMan.Tick(delTime);
		}

        if (MilitaryTitleMan != null)
        {
            MilitaryTitleMan.Tick(delTime);
        }

		// ProgressMan is skipped whenever UEGlobal.GetGame() returns null, even if the manager
		// exists; it is ticked last, after every other manager has seen this frame's delTime.
		SyraTix game = UEGlobal.GetGame();
		if (ProgressMan != null && game != null)
		{
			ProgressMan.Tick(game.RealTickTime);
		}

		return true;
	}

	/// <summary>
	/// 释放玩家状态数据
	/// </summary>
	public void Release()
	{
		// Drops the references so the managers can be collected, calling Release first on those
		// that have one. PackSet, Dungeon, UserTask, ChatMan, LatestGame and SpecialMapMan are
		// released without null checks, so a second call throws NullReferenceException at PackSet.
		// UserSkillMan and CoolTimeMan are only dropped, with no Release call.
		UserSkillMan = null;
		CoolTimeMan = null;
		
		// Each Release call comes before its reference is cleared; swapping the two would call
		// Release on null and throw.
		PackSet.Release();
		PackSet = null;
		
		UserSkin = null;
		Dungeon.Release();
		Dungeon = null;
		
		SkillRuneMan = null;
		PassiveSkillMan = null;
		
		UserTask.Release();
		UserTask = null;
		UITask = null;
		
		ChatMan.Release();
		ChatMan = null;
		FriendMan = null;
		MailMan = null;
		
		HostServant = null;
		LuckyDraw = null;
		HelpHintMan = null;
		AutoMoveAgent = null;
		
		Robot = null;
		HangupTick = null;
		HostMount = null;
		MountMan = null;
		MountSealMan = null;
		InteratorMan = null;
		LeagueMan = null;
		HostTreasure = null;
		ArenaMan = null;
		BloodArenaMan = null;
		
		PlayerTransformMan = null;
		BattleMan = null;
		ChaorsWarMan = null;
		TeamDungeonMan = null;
		RedPointMan = null;
		QuickActionMan = null;
		LinkOperateMan = null;
		TipTweenMan = null;
		HostWing = null;
		WelfareMan = null;
		ActivityMan = null;
		LeagueActivityMan = null;
		SceneInfoMan = null;
		VipInfo = null;
		FightPower = null;
		PlayerInfoCache = null;
		MessageCenterMan = null;
		TimeEvent = null;
		AuctionMan = null;
		ExpCompensation = null;
		LeagueBossMan = null;
		HostSpread = null;
		SkillBloodMan = null;
		SacrificeMan = null;
		HostMarry = null;
		LatestGame.Release();
		LatestGame = null;

		SpecialMapMan.Release();
		SpecialMapMan = null;

		// Managers not cleared in this method, among them SkillLeagueMan, HostDuel, CampBattle,
		// QuickGoto, ExchangeLimitMan, the home managers, PKWatchMan, HorcruxMan,
		// HorcruxLatticeMan, PreviewPush and ProgressMan, keep their references after Release.
		ExchangeRandomMan = null;
		
		// DemoPlayerMan and TeamMan are the only managers released under a null check, so they may
		// already be null without this method failing.
		if(DemoPlayerMan != null)
		{
			DemoPlayerMan.Release();
			DemoPlayerMan = null;
		}
	
		if(TeamMan!=null)
		{
			TeamMan.Release();
			TeamMan = null;
		}

		RedPacketMan = null;
		HostChatSkin = null;
		LuckyAwakeMan = null;

        // These three are only dropped, with no Release call, even though Init set each of them
        // up.
        MilitaryTitleMan = null;
        ApocalypseMazeMan = null;
        CommonCultivateMan = null;
	}
}
