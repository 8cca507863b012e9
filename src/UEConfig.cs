/*
 * Holds the client's tuning constants and resource paths, and three settings blocks: system
 * settings kept in PlayerPrefs on the device, game settings saved to the server as a versioned
 * binary blob, and debug flags. Init fills game defaults, loads the local system settings and
 * folded-dialog indices, then applies the quality level and audio without saving again. Game
 * settings travel as one stream: MarshalGameConfig writes a version number, world event records,
 * help data, the GameSetting fields and the push list, and UnMarshalGameConfig reads them back in
 * the same order. While mIsDefaultState is true nothing is sent to the server. Once it is false,
 * Tick advances a save counter and SaveGameConfigs sends the blob when the counter fills and the
 * session is connected.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using GNET;
using GNET.Common;
using BelraVex;

//Desc: common gloabal configurations for user experience(1024x768)
public class UEConfig
{
    #region constant variables
    //游戏配置档
    public const int GAME_CONFIG_VERSION = 18;

    //min screen size(authorization)
    public const float SCREEN_WIDTH_STANDARD = 1024;
    public const float SCREEN_HEIGHT_STANDARD = 768;

    //user experience signals
    public const float MAX_FALL_SPEED = 20.0f;
    public const float INVALID_POS_Y = 99999.0f;
    public const float MAX_DISTERR_THRESH = 0.1f;
    public const float BACK_TOWN_PROGRESS_SEC = 5.0f;
    public const float TAB_SELECT_DIST = 50.0f;
    public const float NPC_INTERACT_DIST = 5.0f;
    public const float NPC_UNMARK_ENEMY_DIST = 20.0f;
    /// <summary>
    /// Besides drag distance, DefaultGeneralSetting uses this as the fallback view radius for
    /// grass, monsters, service NPCs, matter and homeland objects when no quality row is available.
    /// </summary>
    public const float NPC_MOVE_DRAG_DIST = 15.0f;
    public const float NPC_MAX_VIS_RADIUS = 500.0f;
    public const float PLAYER_TOUCH_RADIUS = 0.3f;
    public const float SHOW_SHADOW_RADIUS = 20.0f;
    public const float CAM_HIDE_HOST_DIST = 1.0f;
    public const float CAM_HIDE_HOST_PITCH = -60.0f;
    public const float MATTER_MAX_VIS_RADIUS = 500.0f;     //物件最大可视范围

    public const float MAX_SHOW_NAME_DIS = 50f;

    public const uint NPC_DISSOVE_CNT = 2000;
    public const uint NPC_FADE_IN_OUT_CNT = 2000;
    public const uint PLAYER_FADE_IN_OUT_CNT = 2000;
    public const uint HOST_PREPARE_FIGHTING_CNT = 10000;
    public const uint HOST_OUTOFFIGHTING_CNT = 1000;
    public const uint PLAYER_OUTOFFIGHTING_CNT = 7000;
    public const uint PLAYER_RAGEUPDATE_CNT = 100;
    public const uint PlAYER_MOUNT_FADE_IN_OUT_CNT = 1000;
    public const uint GATHER_HINT_CNT = 10000;
    public const uint TEAM_DUNGEON_NOTIFY_CNT = 10000;
    public const uint BUTTONA_LONGPRESS_GAP = 355;
    public const uint SKILLBUTTONS_AVOIDE_REPEATCLICK = 350;

    public const int SKILLRUNES_COUNT = 19;

    public const uint HIDE_COUNTER_PERIOD = 8000;
    public const uint PATE_TEXT_COUNTER_PERIOD = 2000;
    
    public const int PLAYER_PK_LEVEL_REQ = 30;
    public const int PLAYER_HUG_MAX_DIST = 5;
    public const int PLAYER_HUG_MIN_LEVEL = 28;
    public const int PLAYER_MOUNT_MULTI_MIN_LEVEL = 28;
    public const int PLAYER_MOUNT_MULTI_MAX_DIST = 8;
    public const int PACK_INIT_NUM = 48;

	public const int NAME_HIDE_DIST_BOSS = 50; // 大怪大于该距离隐藏名称
	public const int NAME_HIDE_DIST_NPC = 12; //小怪大于该距离隐藏名称


    public const int LOW_COLOR_LEVEL = 20;

    public const int LOGIN_INSTANCE_ID = 0;

    public const int CAPITAL_CITY_ID = 4;

    public const string EASY_TOUCH_RES = "EasyTouchRes&EasyTouch";
    public const string TARGET_MARK = UEResPath.Effect_Root_Path + "Program&Prefabs&ZhiXiangBiao";
    public const string TARGET_MARK_EFFECT = UEResPath.Effect_Root_Path + "Program&Prefabs&ZhiXiangBiao_enter";
    public const string ERROR_MODEL_PATH = UEResPath.Model_Root_Path + "Error&Error.mod";
    public const string SUBOBJ_MODEL_PATH = UEResPath.Model_Root_Path + "NPC&monster&TouMingGuai&ZiWuTi.mod";
    public const string QTE_CLICK_EFFECT =  UEResPath.Effect_Root_Path + "UI&Prefabs&UI_ZS_QTE_AnNiu";
    public const string QTE_INIT_EFFECT =   UEResPath.Effect_Root_Path + "UI&Prefabs&UI_DianJin_Lan_XunHuan";
    public const string LEVEL_UP_EFFECT =  UEResPath.Effect_Root_Path + "CommonEffect&BUFF&Prefabs&PLAY_ShengJi";
    public const string MEET_WALL_EFFECT    = UEResPath.Effect_Root_Path + "Program&Prefabs&PengQiang";
    public const string PLAYER_IN_WORLD_EFFECT = UEResPath.Effect_Root_Path + "Program&Prefabs&CHUANSONG00&CHUANSONG_DaoDa01";
    public const string PLAYER_OUT_WORLD_EFFECT = UEResPath.Effect_Root_Path + "Program&Prefabs&CHUANSONG00&CHUANSONG_LiKai00";
    public const string NAV_MARK = "";
    public const string SKILL_PREVIEW_TARGET = UEResPath.Model_Root_Path + "NPC&monster&XunLianJiaRen&XunLianJiaRen.mod";
    public const string REVIVE_EFFECT = UEResPath.Effect_Root_Path + "Program&Prefabs&CHUANSONG00&CHUANSONG_LiKai00"; 
    
    /// <summary>
    /// static readonly instead of const because a Vector3 is a struct, and C# only allows const for
    /// primitive types and strings.
    /// </summary>
    public static readonly Vector3 LOGIN_INIT_POS = new Vector3(0, 3.0f, 0);    
        //--------------------- user setting keys --------------
        
    //system setting
    public const string MUSIC_OPEN_KEY = "SysSetMusicOpen";
    public const string MUSIC_VOLUME_KEY = "SysSetMusicVolume";
    public const string SOUND_OPEN_KEY = "SysSetSoundOpen";
    public const string SOUND_VOLUME_KEY = "SysSetSoundVolume";
    public const string GENERAL_SETTING_KEY = "SysSetGeneralLevel";
    public const string FAST_MODE_KEY = "SysSetFastMode";
    public const string TOUCH_3D_OPEN = "SysSet3Dtouch";
    /// <summary>
    /// Unlike the keys above, whose values are stored as strings and parsed on load, this key is
    /// written with SetInt and holds the TargetSelectStrategy enum as an int.
    /// </summary>
    public const string TARGET_SELECT_STRATEGY = "TargetSelectStrategy";

    //game setting

    public const string HOST_PLAYER_ID_KEY = "HostPlayerID";

    //task data(最近追踪任务id, 最近追踪支线任务id, 2D模式开关, 自动复活勾选情况，一键清体力用完小药勾选情况)
   
    public const string TASK_DATA = "Data";

    #region weapon flash
    // 不使用手机省电模式(只造一份配置, 关闭光效), 并且支持shader model 3.0,
    // 能使用cheapshader版本的shader, 用cheapshader版本的shader
    public const string ShaderForShadowReceiverMesh = "UE/Shadow_Receiver";

    /// <summary>
    /// Built only from other string constants, so the concatenation is still a compile-time
    /// constant.
    /// </summary>
    public const string weaponTexRoot = UEResPath.Texture_Root_Path + "TexForWeapon" + UEResPath.Directory_Splitter;
    public const string weaponEffectRoot = UEResPath.Effect_Root_Path + "weapon_shengji" + UEResPath.Directory_Splitter
                           + "Prefabs" + UEResPath.Directory_Splitter;
    public const string weaponShader = "UE/Weapon/Weapon";
    public const string weaponShaderCullOff = "UE/Weapon/Weapon_cull_off";
    #endregion
    #endregion


    #region user experience config define

    /// <summary>
    /// 坐骑数值设定
    /// </summary>
    public const int MOUNT_STAGE_MAX = 20;
    public const int MOUNT_STAR_MAX = 10;
    public const float MOUNT_AUTO_RIDE = 2.0f; //坐骑进入阶段2秒后自动骑上
    #endregion

    #region general icons
    public const string NPC_HEAD_TASK_ICON = "head3d_taskmonster_ico";
    public const string HOST_ROBOT_ICON = "map_autofight_ico";
    public const string DUNGEON_SPRITE_ROOT = UEResPath.Interface_Root_Path + "Atlas&Textures&Source_Dungeon" + UEResPath.Directory_Splitter;
    #endregion    

    #region const variable

    public const int MAX_USERNAME_LENGTH = 24;      //最大用户名长度

    #endregion
     #region public properties

    /// <summary>
    /// Public struct fields held by value. Helper methods take them by ref so that their writes
    /// land in these fields and not in a copy.
    /// </summary>
    public SystemSetting SysSet;
    public GameSetting GameSet;
    public DebugSetting DebugSet;

    #endregion

    //------------------ private variables -------
    UECounter mCntSaveConf;

    #region constructor & destructor

    /// <summary>
    /// SysSet, GameSet and DebugSet keep their zero struct values until Init runs. The counter's
    /// period is in the same units as the delta passed to Tick.
    /// </summary>
    public UEConfig()
    {
        //游戏配置档3分钟保存一次
        mCntSaveConf = new UECounter();
        mCntSaveConf.period = 180000;
        mCntSaveConf.Reset(false);
    }

    // accessors
    private bool mIsDefaultState = true;

    /// <summary>
    /// Read-only view of mIsDefaultState. The field is set true by DefaultGameSetting and false by
    /// UnMarshalGameConfig, and SetDefaultState can set it either way.
    /// </summary>
    public bool IsDefaultState
    {
        private set { }
        get
        {
            return mIsDefaultState;
        }
    }   

    #endregion
    #region private methods
    /// <summary>
    /// Fallback used when no quality table or matching row exists. It sets only the listed fields,
    /// so NameShowRadius, chat limits and the load flags keep their previous values, and
    /// GeneralLevel is forced to 0 whatever level was asked for.
    /// </summary>
    private void DefaultGeneralSetting(ref SystemSetting ss)
    {
        ss.GeneralLevel = 0;
        ss.PlayerMaxShowNum = 5;
        ss.NPCMaxShowNum = 10;

        ss.EffectLevel = 0;

        //各类型NPC 显示参数
        ss.GrassViewRadius = NPC_MOVE_DRAG_DIST;
        ss.MonsterViewRadius = NPC_MOVE_DRAG_DIST;
        ss.SevNPCViewRadius = NPC_MOVE_DRAG_DIST;
        ss.MatterViewRadius = NPC_MOVE_DRAG_DIST;

        ss.ShadowLevel = 0;

        //家园部件
        ss.HomeLandObjViewRadius = NPC_MOVE_DRAG_DIST;
    }

    /// <summary>
    /// Reached only through a negative level passed to SetGeneralSettingLvl. It sets high counts,
    /// 50-unit radii and top effect and shadow levels, and bypasses the XML table.
    /// </summary>
    private void TestGeneralSetting(ref SystemSetting ss)
    {
        ss.GeneralLevel = 2;
        ss.PlayerMaxShowNum = 50;
        ss.NPCMaxShowNum = 50;

        ss.EffectLevel = 1;

        //各类型NPC 显示参数
        ss.GrassViewRadius = 50F;
        ss.MonsterViewRadius = 50F;
        ss.SevNPCViewRadius = 50F;
        ss.MatterViewRadius = 50F;

        ss.ShadowLevel = 2;

        ss.HomeLandObjViewRadius = 50f;
    }

    /// <summary>
    /// Re-applies the stored GeneralLevel (with its memory cleanup side effects) and the audio
    /// volumes. Init passes false because the values it applies were just read from PlayerPrefs.
    /// </summary>
    public void ApplySystemSetting(bool save = true)
    {
        SetGeneralSettingLvl(SysSet.GeneralLevel);
        ApplyMusicSoundSetting();
        if(save)
        {
            SaveSystemSetting();
        }
    }

    /// <summary>
    /// A closed channel gets volume 0 while the stored volume is kept, so reopening restores the
    /// earlier level without a separate saved value.
    /// </summary>
    private void ApplyMusicSoundSetting()
    {
        BelraVex.BelraVexRoot.SoundMan.SetMusicVolume(SysSet.MusicOpen ? SysSet.MusicVolume : 0f);
        BelraVex.BelraVexRoot.SoundMan.SetSoundVolume(SysSet.SoundOpen ? SysSet.SoundVolume : 0f);
    }

  /// <summary>
  /// Order matters: GameSet and PushData must exist before any server config is unmarshalled.
  /// LoadSystemSetting already applies the general level, and the closing ApplySystemSetting
  /// applies it again together with the audio, without writing to PlayerPrefs.
  /// </summary>
  public bool Init()
    {
        DefaultGameSetting(ref GameSet);
        PushData = new PopUpPushData();
        DefaultDebugSetting(ref DebugSet);
        LoadSystemSetting();
        LoadDlgIndexSetting();

        ApplySystemSetting(false);

        return true;
    }

    /// <summary>
    /// Copies one row of the system-setting XML table into SysSet. A negative level selects the
    /// test preset. A missing table or row falls back to the defaults and skips the post-change
    /// cleanup.
    /// </summary>
    public void SetGeneralSettingLvl(int lvl)
    {
        //测试开关
        if (lvl < 0)
        {
            TestGeneralSetting(ref SysSet);
            return;
        }

        UESystemSettingConfig c = UEXmlConfigMan.GetInstance().GetConfig<UESystemSettingConfig>(UEXmlConfigMan.ConfigType.SystemSetting);
        if (c == null)
        {
            DefaultGeneralSetting(ref SysSet);
            return;
        }

		// fastmode 使用的档位索引
		int fastmode_setting_index = 3;
		// With FastMode on, row 3 is used whatever lvl is. For example, lvl 1 with FastMode true
		// loads row 3's values, but GeneralLevel is still stored as 1, so turning FastMode off and
		// re-applying restores row 1.
		DetailSetting ds = c.GetDetailSetting(SysSet.FastMode ? fastmode_setting_index : lvl);
        if (ds == null)
        {
            DefaultGeneralSetting(ref SysSet);
            return;
        }

        // Only the table path records the requested level. Both fallback paths leave GeneralLevel
        // at 0 or at the test preset's 2.
        SysSet.GeneralLevel = lvl;
        SysSet.EffectLevel = ds.EffectLevel;

        SysSet.ShadowLevel = ds.ShadowLevel;
        SysSet.PlayerMaxShowNum = ds.PlayerMaxShowNum;
        SysSet.NPCMaxShowNum = ds.NPCMaxShowNum;

        SysSet.MatterViewRadius = ds.MatterViewRadius;
        SysSet.GrassViewRadius = ds.GrassViewRadius;
        SysSet.NameShowRadius = ds.NameShowRadius;
        SysSet.NpcNameMaxNum = ds.NpcNameMaxNum;
        SysSet.ChatMsgMaxNums = ds.ChatMsgMaxNums;

        SysSet.IsLoadUITexture = ds.IsLoadUITexture;
        SysSet.IsCacheDemoPlayer = ds.IsCacheDemoPlayer;
        SysSet.IsLoadUIModels = ds.IsLoadUIModels;
        SysSet.IsLoadEffects = ds.IsLoadEffects;
        SysSet.IsMusicOn = ds.IsMusicOn;
        SysSet.IsSoundOn = ds.IsSoundOn;
        
        SysSet.HomeLandObjViewRadius = ds.HomeLandObjViewRadius;	

        // Runs after the row is copied, because it reads the new IsCacheDemoPlayer flag.
        OnGeneralSettingLvlSet();

        // Level 0 switches the camera to 2D when it is not already in 2D. Higher levels leave the
        // camera mode as it is.
        if (!GameSet.isGameCam2DMode && lvl == 0)
            Set2DCamera(true);
    }

    /// <summary>
    /// Releases the cached demo players when the new row disables caching, then runs a memory
    /// cleanup pass through the root object.
    /// </summary>
    private void OnGeneralSettingLvlSet()
    {
        if (!SysSet.IsCacheDemoPlayer && UEGlobal.GetDemoPlayerMan() != null)
        {
            UEGlobal.GetDemoPlayerMan().Release();
        }

        // 此时的内存清理应该是没有加载Scene资源的内存清理。需要更彻底
        BelraVexRoot.Root.CleaningUpMemory(true);
    }

    /// <summary>
    /// Lets the quality row override the player's audio toggles: if the row turns sound or music
    /// off, the matching toggle is forced off, applied, saved and shown in the settings dialog if
    /// it exists. When both row flags are on, nothing changes.
    /// </summary>
    public void ApplyLevelSoundSetting()
    {
        if (SysSet.IsSoundOn == false || SysSet.IsMusicOn == false)
        {
            if(SysSet.IsSoundOn == false)
            {
                // Writes through the global config instance, whose SysSet field is changed in
                // place.
                UEGlobal.GetConfig().SysSet.SoundOpen = false;
            }
            if(SysSet.IsMusicOn == false)
            {
                UEGlobal.GetConfig().SysSet.MusicOpen = false;
            }

            ApplyMusicSoundSetting();
            SaveSystemSetting();
            DlgGameSetting dlg = UEGlobal.GetUIMan().GetDialog<DlgGameSetting>();
            if (dlg != null)
            {
                dlg.UpdateSoundSetting();
            }
        }
    }

    #endregion

    #region public methods

    /// <summary>
    /// The save counter advances only in the session game state and after server data has been
    /// loaded or the default state has been cleared. SaveGameConfigs then decides whether the
    /// counter is full.
    /// </summary>
    public void Tick(uint deltime)
    {
        //config.Tick() 需要检查是否在应用状态中
        if (UEGlobal.IsSessionGameState() && !mIsDefaultState)
        {
            this.mCntSaveConf.IncCounter(deltime);
            this.SaveGameConfigs();
        }
    }
    #endregion

    #region DLV data object relate

    /// <summary>
    /// Resets every GameSetting field, including timestamps and the fight camera type, and marks
    /// the config as default, which blocks SaveGameConfigs until UnMarshalGameConfig or
    /// SetDefaultState(false) clears the mark.
    /// </summary>
    public void DefaultGameSetting(ref GameSetting gs)
    {
        gs.PVPMask = (sbyte)UENetDef.PVP_ATTACK_MODEL.PVPMODEL_JUSTICE;
        gs.isGameCam2DMode = false;
        gs.traceTask = 0;
        gs.traceBranchTask = 0;

        gs.autoReborn = true;
		gs.autoFatigueClear = false;
		gs.autoMatchOk = true;

        gs.useAOESkill = true;
        gs.useBreakSkill = true;
        gs.useDefenseSkill = true;
        gs.useBurstSkill = true;
        gs.teamInvited = false;
        gs.autoPlayTeamVoice = true;
        gs.friendInvited = false;
        gs.modifyCamWhenCastSkill = true;
        gs.joyStickFollow = true;


        gs.autoPlayLeagueVoice = true;
        gs.autoPlayWorldVoice = false;

        gs.isReceivePush = true;

        gs.KakaoRewardFinished = false;

        gs.autoAgreeLeaderInvite = true;

        gs.useServantSkill = true;

        gs.autoQuickGotoWithItem = true;

        gs.hasClickOpenServerBtn = false;

        gs.isPopWelfarePackage = true;
        gs.lastSetPopWelfarePackageTime = 0;

        gs.CanShowPageNotice = true;
        gs.LastShowPageNoticeTime = 0;

        gs.modifyJoystickCam = true;
        gs.modify2dViewCam = true;

        gs.FightCamType = CameraCtrlTypeForFight.ShowInScreen;

        gs.LastSendProfileTime = 0;

        mIsDefaultState = true;
    }

    /// <summary>
    /// Only hostSpeed is reset. The show flags keep whatever values the struct held.
    /// </summary>
    public void DefaultDebugSetting(ref DebugSetting ds)
    {
        ds.hostSpeed = 0f;
    }
	
    /// <summary>
    /// Used to reset the server-side part of the config: restarts the save timer, clears world-once
    /// event records and help data, restores GameSet defaults and replaces the push list with an
    /// empty one.
    /// </summary>
    public void DefaultGameConfigs()
    {
        if (mCntSaveConf != null)
        {
            mCntSaveConf.Reset(false);
        }
        UEWorldEvent.EventRecord.ResetWorldOnceEventRecords();
        if (UEGlobal.GetHelpMan() != null)
        {
            UEGlobal.GetHelpMan().ResetData();
        }

        DefaultGameSetting(ref GameSet);
        PushData = new PopUpPushData();
    }

    /// <summary>
    /// Stream layout: version int, world event records, help manager data (only if a help manager
    /// exists), GameSetting fields, then the push list if PushData is set. UnMarshalGameConfig
    /// reads in this same order.
    /// </summary>
    public OctetsStreamLE MarshalGameConfig()
    {
        OctetsStreamLE os = new OctetsStreamLE();
        os.marshal(GAME_CONFIG_VERSION);

        //addional prologs
        os = UEWorldEvent.EventRecord.Marshal(os);

        if (UEGlobal.GetHelpMan() != null)
        {
            os = UEGlobal.GetHelpMan().Marshal(os);
        }

        MarshalGameSetting(os);
        if (PushData != null)
        {
            PushData.Marshal(os);
        }
        return os;
    }

    /// <summary>
    /// A null stream leaves everything unchanged and keeps the default state. Otherwise each
    /// section is read with the version found in the stream, so older blobs fill only the fields
    /// they contain.
    /// </summary>
    public void UnMarshalGameConfig(OctetsStreamLE os)
    {
        if (os == null)
            return;

        //addional prologs
        int confver = os.unmarshal_int();

        UEWorldEvent.EventRecord.UnMarshal(os, confver);
        if (UEGlobal.GetHelpMan() != null)
        {
            UEGlobal.GetHelpMan().UnMarshal(os, confver);
        }
        UnMarshalGameSetting(os, confver);
        // The push list is read only from blobs written at the current version or later. Older
        // blobs leave PushData as it was.
        if (PushData != null && confver >= GAME_CONFIG_VERSION)
        {
            PushData.UnMarshal(os);
        }
        // Clears the default state even when the stream was an older version, so later Ticks can
        // save the upgraded config.
        mIsDefaultState = false;
    }

    /// <summary>
    /// force skips only the counter check. The session state, the default state and the connection
    /// must still pass. The counter is reset only after a send attempt, so while disconnected a
    /// full counter stays full and the save is retried on every Tick.
    /// </summary>
    public void SaveGameConfigs(bool force = false)
    {
        if (force || this.mCntSaveConf.IsFull())
        {
            //应用阶段
            if (UEGlobal.IsSessionGameState() && mIsDefaultState == false)
            {
                UESession session = UEGlobal.GetSession();
                if (session != null && session.Connected)
                {
                    OctetsStreamLE os = MarshalGameConfig();
                    if (os != null)
                    {
                        // 发送配置数据
                        UEC2SDlv.SetGameConfig(os);
                    }

                    //重置
                    this.mCntSaveConf.Reset(false);
                }
            }
        }
    }

    #endregion

    #region Game Setting

    /// <summary>
    /// Field order here is the wire format and differs from the struct's declaration order. Each
    /// field appended at the end must get a matching read behind a new version check in
    /// UnMarshalGameSetting, and GAME_CONFIG_VERSION must be raised.
    /// </summary>
    public OctetsStreamLE MarshalGameSetting(OctetsStreamLE os)
    {
        os.marshal(GameSet.PVPMask);                  //新增
        os.marshal(GameSet.traceTask);                //新增
        os.marshal(GameSet.isGameCam2DMode);          //新增
        os.marshal(GameSet.traceBranchTask);          //新增
        os.marshal(GameSet.autoReborn);               //新增

        os.marshal(GameSet.useAOESkill);              //新增
        os.marshal(GameSet.useBreakSkill);            //新增
        os.marshal(GameSet.useDefenseSkill);          //新增
        os.marshal(GameSet.useBurstSkill);            //新增
        os.marshal(GameSet.teamInvited);              //新增

        os.marshal(GameSet.autoPlayTeamVoice);        //新增
        os.marshal(GameSet.friendInvited);            //新增
        os.marshal(GameSet.modifyCamWhenCastSkill);         //新增
        os.marshal(GameSet.joyStickFollow);         //新增
        os.marshal(GameSet.autoPlayLeagueVoice);         //新增

        os.marshal(GameSet.autoPlayWorldVoice);              //新增
        os.marshal(GameSet.autoFatigueClear);         //新增
        os.marshal(GameSet.isReceivePush);
        os.marshal(GameSet.autoMatchOk);//自动匹配成功
        os.marshal(GameSet.KakaoRewardFinished);
        
        os.marshal(GameSet.autoAgreeLeaderInvite);
        os.marshal(GameSet.useServantSkill);

        os.marshal(GameSet.autoQuickGotoWithItem);
        os.marshal(GameSet.hasClickOpenServerBtn);

        os.marshal(GameSet.isPopWelfarePackage);
        os.marshal(GameSet.lastSetPopWelfarePackageTime);

        os.marshal(GameSet.CanShowPageNotice);
        os.marshal(GameSet.LastShowPageNoticeTime);
         
        os.marshal(GameSet.modifyJoystickCam);
        os.marshal(GameSet.modify2dViewCam);
        // The enum is written as an int and cast back on read.
        os.marshal((int)GameSet.FightCamType);

        os.marshal(GameSet.LastSendProfileTime);
        return os;
    }

    /// <summary>
    /// Reads fields in groups, one group per version. It returns false as soon as the stream's
    /// version has no more data, and true only for version 18 or later. Example: version 9 reads
    /// PVPMask through isReceivePush, applies the push setting, then returns false before
    /// autoMatchOk, which keeps its default.
    /// </summary>
    public bool UnMarshalGameSetting(OctetsStreamLE os, int confver)
    {
        // Versions below 2 leave the stream untouched, so every GameSet field keeps its default.
        if (confver < 2) return false;
        GameSet.PVPMask = os.unmarshal_sbyte();

        if (confver < 3) return false;

        GameSet.traceTask = os.unmarshal_uint();

        // Reading also applies values: the traced tasks are handed to the host task manager and
        // the 2D flag goes to the game camera, each only if that manager exists.
        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
        if(hostTaskMan != null)
        {
            hostTaskMan.SetTraceBountyTask(GameSet.traceTask);
        }
        

        if (confver < 4) return false;

        GameSet.isGameCam2DMode = os.unmarshal_boolean();
        SyraTixCamCtrl camCtrl = UEGlobal.GetCamCtrlMan() !=null?UEGlobal.GetCamCtrlMan().GetGameCamCtrl():null;
        if (camCtrl != null)
        {
            camCtrl.Set2DMode(GameSet.isGameCam2DMode);
        }    

        if (confver < 5) return false;

        GameSet.traceBranchTask = os.unmarshal_uint();
        if (hostTaskMan != null)
        {
            hostTaskMan.SetTraceBranchTask(GameSet.traceBranchTask);
        }
        

        if (confver < 6) return false;

        GameSet.autoReborn = os.unmarshal_boolean();

        GameSet.useAOESkill = os.unmarshal_boolean();
        GameSet.useBreakSkill = os.unmarshal_boolean();
        GameSet.useDefenseSkill = os.unmarshal_boolean();
        GameSet.useBurstSkill = os.unmarshal_boolean();
        GameSet.teamInvited = os.unmarshal_boolean();

        GameSet.autoPlayTeamVoice = os.unmarshal_boolean();
        GameSet.friendInvited = os.unmarshal_boolean();

        if (confver < 7) return false;
        GameSet.modifyCamWhenCastSkill = os.unmarshal_boolean();
        GameSet.joyStickFollow = os.unmarshal_boolean();
        // joyStickFollow is pushed to the joystick dialog, if it is open, so the new joystick mode
        // takes effect immediately.
        DlgJoystick joystic = UEGlobal.GetUIMan().GetDialog<DlgJoystick>();
        if (joystic != null)
        {
            joystic.SetDynamicJoystic(GameSet.joyStickFollow);
        }
        
        GameSet.autoPlayLeagueVoice = os.unmarshal_boolean();
        GameSet.autoPlayWorldVoice = os.unmarshal_boolean();
        
        if (confver < 8) return false;
        GameSet.autoFatigueClear = os.unmarshal_boolean();

        // Blobs older than version 9 carry no push flag. Push is then applied as off, while
        // GameSet.isReceivePush keeps its default value.
        if (confver < 9) 
        {
            ApplyPushSetting(false);
            return false;
        }
        GameSet.isReceivePush = os.unmarshal_boolean();
        ApplyPushSetting(GameSet.isReceivePush);
        if (confver < 10) return false;
        
        GameSet.autoMatchOk = os.unmarshal_boolean();//自动跟队
    
        if (confver < 11)
        {
            return false;
        }
        GameSet.KakaoRewardFinished = os.unmarshal_boolean();

        if (confver < 12)
        {
            return false;
        }
        GameSet.autoAgreeLeaderInvite = os.unmarshal_boolean();
        GameSet.useServantSkill = os.unmarshal_boolean();
        GameSet.autoQuickGotoWithItem = os.unmarshal_boolean();
        if (confver < 13)
        {
            return false;
        }
        GameSet.hasClickOpenServerBtn = os.unmarshal_boolean();
        if (confver < 14)
        {
            return false;
        }
        GameSet.isPopWelfarePackage = os.unmarshal_boolean();
        GameSet.lastSetPopWelfarePackageTime = os.unmarshal_int();
        if (confver < 15)
        {
            return false;
        }
        GameSet.CanShowPageNotice = os.unmarshal_boolean();
        GameSet.LastShowPageNoticeTime = os.unmarshal_int();

        if (confver < 16)
        {
            return false;
        }
        GameSet.modifyJoystickCam = os.unmarshal_boolean();
        GameSet.modify2dViewCam = os.unmarshal_boolean();
        GameSet.FightCamType = (CameraCtrlTypeForFight) os.unmarshal_int();

        if (confver < 17)
        {
            return false;
        }
        GameSet.LastSendProfileTime = os.unmarshal_int();

        // The version-18 check has no field after it. Version 18 is where the push list is added
        // in UnMarshalGameConfig, so reaching here at 18 or above returns true.
        if (confver < 18)
        {
            return false;
        }
        return true;
    }

    #endregion

    /// <summary>
    /// The platform call takes the negated flag: passing true here resumes push and false stops it.
    /// It is made only when local notifications are enabled for the district and a channel SDK is
    /// in use.
    /// </summary>
    public void ApplyPushSetting(bool doReceivePush)
    {
        if (UEDistrictConf.IsEnableLocalNotify() && UEGlobal.IsUseChannelSDK())
        {
            UEPlatform.UEPlatformUtil.Get().StopOrResumeJPush(!doReceivePush);
        }
    }
    #region system setting
    /// <summary>
    /// Every value except the target strategy is saved as its ToString form, which
    /// LoadSystemSetting parses back with bool.Parse, float.Parse and int.Parse.
    /// </summary>
    public void SaveSystemSetting()
    {
        PlayerPrefs.SetString(MUSIC_OPEN_KEY, SysSet.MusicOpen.ToString());
        PlayerPrefs.SetString(MUSIC_VOLUME_KEY, SysSet.MusicVolume.ToString());
        PlayerPrefs.SetString(SOUND_OPEN_KEY, SysSet.SoundOpen.ToString());
        PlayerPrefs.SetString(SOUND_VOLUME_KEY, SysSet.SoundVolume.ToString());
        PlayerPrefs.SetString(GENERAL_SETTING_KEY, SysSet.GeneralLevel.ToString());
        PlayerPrefs.SetString(FAST_MODE_KEY, SysSet.FastMode.ToString());
        PlayerPrefs.SetString(TOUCH_3D_OPEN, SysSet.Set3DTouch.ToString());
        PlayerPrefs.SetInt(TARGET_SELECT_STRATEGY, (int)SysSet.targetStrategy);
    }

    /// <summary>
    /// A stored value that cannot be parsed makes the Parse calls throw. Missing keys fall back to
    /// music and sound on at 0.7 volume, FastMode off, 3D touch off and the NORMAL strategy.
    /// </summary>
    public void LoadSystemSetting()
    {
        string s;

        s = PlayerPrefs.GetString(MUSIC_OPEN_KEY, true.ToString());
        SysSet.MusicOpen = bool.Parse(s);       
        s = PlayerPrefs.GetString(MUSIC_VOLUME_KEY, "0.7");
        SysSet.MusicVolume = float.Parse(s);

        s = PlayerPrefs.GetString(SOUND_OPEN_KEY, true.ToString());
        SysSet.SoundOpen = bool.Parse(s);
        s = PlayerPrefs.GetString(SOUND_VOLUME_KEY, "0.7");
        SysSet.SoundVolume = float.Parse(s);

        // 豪华版  舒适版 ..
        s = PlayerPrefs.GetString(GENERAL_SETTING_KEY, UEPlatform.Platform.CalcGeneralSettingLevel().ToString());
        SysSet.GeneralLevel = int.Parse(s);
        // This call reads SysSet.FastMode, so it uses the FastMode value held in SysSet before the
        // next lines load the stored one.
        SetGeneralSettingLvl(SysSet.GeneralLevel);

        s = PlayerPrefs.GetString(FAST_MODE_KEY, false.ToString());
        SysSet.FastMode = bool.Parse(s);

        s = PlayerPrefs.GetString(TOUCH_3D_OPEN, false.ToString());
        SysSet.Set3DTouch = bool.Parse(s);

        SysSet.targetStrategy = (TargetSelectStrategy)PlayerPrefs.GetInt(TARGET_SELECT_STRATEGY, (int)TargetSelectStrategy.NORMAL);
    }

    /// <summary>
    /// Each member's name is used as its PlayerPrefs key, so renaming a member orphans its saved
    /// value. COUNT sets how many keys are written and read.
    /// </summary>
    public enum DlgSelectIndexEnum
    {
        CURINDEX_DLGTASKMAIN = 0,

        CURINDEX_DLGDUNGEON,

        CURINDEX_DLGADVENTUREMAIN,

        CURINDEX_DLGADVENTURELEVEL,

        CURINDEX_DLGINVENTORY,

        COUNT,
    }

    /// <summary>
    /// 折叠界面(任务，背包，冒险，副本)
    /// </summary>
    public List<int> DlgSelectIndexValue = new List<int>();//折叠界面(任务，背包，冒险，副本)

    /// <summary>
    /// 保存折叠界面选中的值
    /// </summary>
    /// <param name="dlgEnum"></param>
    /// <param name="selectIndex"></param>
    public void SaveDlgIndexSetting(DlgSelectIndexEnum dlgEnum, int selectIndex)
    {
        // The stored player ID marks whose indices the shared keys hold, since the keys are not
        // per player. A different player first resets every key to 0 and then records the new
        // choice. Example: a new player choosing 3 in CURINDEX_DLGDUNGEON gives the list
        // [0,3,0,0,0].
        string curHostPlayerIDStr = UEGlobal.GetHostPlayerID().ToString();
        string lastHostPlayerIDStr = PlayerPrefs.GetString(HOST_PLAYER_ID_KEY, string.Empty);
        
        if (!string.IsNullOrEmpty(curHostPlayerIDStr) && !(curHostPlayerIDStr.Equals(lastHostPlayerIDStr)))
        {
            //清空保存
            DlgSelectIndexValue.Clear();
            PlayerPrefs.SetString(HOST_PLAYER_ID_KEY, curHostPlayerIDStr);
            string saveStr = string.Empty;
            int MaxNum = (int)DlgSelectIndexEnum.COUNT;
            int dlgSaveIndex = (int)dlgEnum;
            for (int i = 0; i < MaxNum; i++)
            {
                saveStr = ((DlgSelectIndexEnum)i).ToString();
                if (i == dlgSaveIndex)
                {
                    PlayerPrefs.SetInt(saveStr, selectIndex);
                    DlgSelectIndexValue.Add(selectIndex);
                }
                else
                {
                    PlayerPrefs.SetInt(saveStr, 0);
                    DlgSelectIndexValue.Add(0);
                }
                    
            }

        }
        else
        {
            int saveIndex = (int)dlgEnum;
            string saveStr = dlgEnum.ToString();

            //确保能保存
            if (saveIndex < DlgSelectIndexValue.Count)
            {
                for (int i = DlgSelectIndexValue.Count; i <= saveIndex; i++)
                {
                    DlgSelectIndexValue.Add(0);
                }
            }

            // For the same player, PlayerPrefs is written only when the index lies within the list
            // and the value actually changes.
            if (saveIndex < DlgSelectIndexValue.Count && DlgSelectIndexValue[saveIndex] != selectIndex)
            {
                DlgSelectIndexValue[saveIndex] = selectIndex;
                PlayerPrefs.SetInt(saveStr, selectIndex);
            }
        }
        
    }

    /// <summary>
    /// Returns 0 unless the stored player ID matches the current player, so a player switch hides
    /// the previous player's choices until SaveDlgIndexSetting rewrites them.
    /// </summary>
    public int GetDlgIndexSetting(DlgSelectIndexEnum dlgEnum)
    {
        string curHostPlayerIDStr = UEGlobal.GetHostPlayerID().ToString();
        string lastHostPlayerIDStr = PlayerPrefs.GetString(HOST_PLAYER_ID_KEY, string.Empty);

        if (!string.IsNullOrEmpty(curHostPlayerIDStr) && curHostPlayerIDStr.Equals(lastHostPlayerIDStr))
        {
            int idx = (int)dlgEnum;
            if (idx >= 0 && idx < DlgSelectIndexValue.Count)
            {
                return DlgSelectIndexValue[idx];
            }
            return 0;
        }
        else
        {
            //没有之前的记录，切人物第一次
            return 0;
        }
    }

    /// <summary>
    /// Debug-only toggles. DefaultDebugSetting resets only hostSpeed, so the flags start false from
    /// the struct's zero value.
    /// </summary>
    public struct DebugSetting
    {
        public float hostSpeed;
        public bool showStatistic;
        public bool showBound;
        public bool showID;
        public bool showPos;
        public bool showState;
        public bool showCollide;
        public bool showLocalChat;
        public bool showHP;

        /// <summary>
        /// debug
        /// </summary>
        public bool changeText;
        public bool showClientInfo;
    }

   
    /// <summary>
    /// Rebuilds the list in memory from PlayerPrefs, one entry per enum member up to COUNT. Missing
    /// keys read as 0, so the list always has exactly COUNT entries afterwards.
    /// </summary>
    public void LoadDlgIndexSetting()
    {
        DlgSelectIndexValue.Clear();

        int MaxNum = (int)DlgSelectIndexEnum.COUNT;
        string loadStr = string.Empty;
        for (int i = 0; i < MaxNum; i++)
        {
            loadStr = ((DlgSelectIndexEnum)i).ToString();
            DlgSelectIndexValue.Add(PlayerPrefs.GetInt(loadStr, 0));
        }
    }
   /// <summary>
   /// Overrides only the 3D touch flag, using the caller's value as the default when nothing is
   /// stored.
   /// </summary>
   public void Load3Dtouch(bool default3DTouch)
    {
        string s;

        s = PlayerPrefs.GetString(TOUCH_3D_OPEN, default3DTouch.ToString());
        SysSet.Set3DTouch = bool.Parse(s);
    }
    /// <summary>
    /// Nothing happens without a camera controller. The dialog animation runs only if
    /// GameSet.isGameCam2DMode differs after Set2DMode, and only while the push settings dialog is
    /// shown.
    /// </summary>
    public void Set2DCamera(bool is2dcam)
    {
        SyraTixCamCtrl camCtrl = UEGlobal.GetCamCtrlMan() != null ? UEGlobal.GetCamCtrlMan().GetGameCamCtrl() : null;
        if (camCtrl != null)
        {
            bool oldmode = GameSet.isGameCam2DMode;

            camCtrl.Set2DMode(is2dcam);

            if (GameSet.isGameCam2DMode != oldmode)
            {
                DlgPushSetting dlg = UEGlobal.GetUIMan() != null ? UEGlobal.GetUIMan().GetDialog<DlgPushSetting>() : null;
                if (dlg !=null && dlg.IsShow())
                {
                    dlg.TweenOn3DViewChange(GameSet.isGameCam2DMode);
                }
            }
        } 
    }

    #endregion


    /// <summary>
    /// Clearing the flag enables periodic and forced saves without loading a server blob first.
    /// Setting it blocks them.
    /// </summary>
    public void SetDefaultState(bool isDefault)
    {
        this.mIsDefaultState = isDefault;
    }

    /// <summary>
    /// Needs PushData to exist, as Init and DefaultGameConfigs create it. Ids are unique in the
    /// list: an existing id has its time refreshed to the server GMT time, and an unknown id is
    /// appended.
    /// </summary>
    public void ApplyPreviewPushInfo(int id)
    {
        bool isNew = true;
        for (int i = 0; i < PushData.LoginDatas.Count; i++)
        {
            if (PushData.LoginDatas[i].id == id)
            {
                PushData.LoginDatas[i].time = UEGlobal.GetGame().GetServGMTTime();
                isNew = false;
                break;
            }
        }

        if (isNew)
        {
            PushInfo info = new PushInfo();
            info.id = id;
            info.time = UEGlobal.GetGame().GetServGMTTime();
            PushData.LoginDatas.Add(info);
        }
    }

    // General-limit ids (UEGlobal.IsLimited) that switch features off by region.
    public static class LimitArea
    {
        public const int TEMP_CLOSE_SERVANT_SHAPE_AWAKE = 59;
    }

    //------------------------Listen relate-------------
    public class PushInfo
    {
        /// <summary>
        /// Pairs an id with the server GMT time at which it was last recorded.
        /// </summary>
        public int id;//录入数据id时间
        public int time;//录入时间
    }

    /// <summary>
    /// Serialised as a count followed by id and time int pairs. The count written is the list
    /// length, and listNum mirrors the length after reading or pruning.
    /// </summary>
    public class PopUpPushData
    {
        public int listNum;
        public List<PushInfo> LoginDatas = new List<PushInfo>();

        /// <summary>
        /// Clears the list first, so reading replaces it. A zero or negative count leaves the list
        /// empty.
        /// </summary>
        public void UnMarshal(OctetsStreamLE os)
        {
            listNum = os.unmarshal_int();
            LoginDatas.Clear();
            for (int i = 0; i < listNum; i++)
            {
                PushInfo info = new PushInfo();
                info.id = os.unmarshal_int();
                info.time = os.unmarshal_int();
                LoginDatas.Add(info);
            }
        }

        public OctetsStreamLE Marshal(OctetsStreamLE os)
        {
            os.marshal(LoginDatas.Count);
            for (int i = 0; i < LoginDatas.Count; i++)
            {
                os.marshal(LoginDatas[i].id);
                os.marshal(LoginDatas[i].time);
            }
            return os;
        }

        /// <summary>
        /// Keeps only entries recorded on the same day as the current server time, building a new
        /// list rather than removing entries while iterating. Without a game instance the list is
        /// left as it is.
        /// </summary>
        public void ClearOutTime()
        {
            if (UEGlobal.GetGame() == null)
                return;

            int now = UEGlobal.GetGame().GetServGMTTime();
            List<PushInfo> kept = new List<PushInfo>();
            for (int i = 0; i < LoginDatas.Count; i++)
            {
                if (UETimeUtil.InSameDay(now, LoginDatas[i].time, true))
                {
                    kept.Add(LoginDatas[i]);
                }
            }
            LoginDatas = kept;
            listNum = LoginDatas.Count;
        }
    }

    /// <summary>
    /// Null until Init or DefaultGameConfigs creates it. MarshalGameConfig and UnMarshalGameConfig
    /// skip the push section while it is null.
    /// </summary>
    public PopUpPushData PushData;

    // Render layers of the figures shown in 3D viewports: UI is Unity's own UI layer; PLAYER is the
    // layer character objects are put on (UEWeaponEffectConfig sets 9).
    public enum FigureLayer
    {
        UI = 5,
        PLAYER = 9,
    }

    public enum ScreenShotType
    {
        SST_FULL = 0,
        SST_MAINCAMERA,
        SST_WATERMARK,
        SST_SHARE
    }

    /// <summary>
    /// COUNT equals the number of ids, 0 through 16, so it can size per-model arrays.
    /// </summary>
    public enum UIModelID : int
    {
        // 请保持此顺序
        MISC_NORMAL_DIALOG = 0,
        MISC_FULL_SCREEN = 1,
        PLAYER_SWITCH_PROF = 2,
        PLAYER_HELP_HINT = 3,
        PLAYER_OBSERVE = 4,
        PLAYER_SKILL_PREVIEW= 5,
        PLAYER_SKILL_DEMO = 6,

        NPC_SKILL_TARGET = 7,

        PLAYER_EQUIP_DEMO = 8,
        PLAYER_SKIN = 9,
        NPC_SERVANT_INFO = 10,
        NPC_SERVANT_SHAPE = 11,
        NPC_SERVANT_LOTTERY = 12,   

        WEPON_FLASH = 13,

        MOUNT = 14,

        WING = 15,

        EQUIPADVANCE = 16,

        COUNT = 17
    }
       
    /// <summary>
    /// Stored in PlayerPrefs by its int value, so reordering members changes how saved choices are
    /// read.
    /// </summary>
    public enum TargetSelectStrategy
    {
        NORMAL = 0,     //使用普通选目标策略，复活为最近目标
        NEAREST,        //使用最近选目标策略，复活不切换目标
        COUNTER_ATTACK,   //使用反击选择最近目标策略，复活不切换目标
    }

    /// <summary>
    /// Server-saved settings. Every field is covered by DefaultGameSetting, MarshalGameSetting and
    /// UnMarshalGameSetting, and a new field needs an entry in all three.
    /// </summary>
    public struct GameSetting
    {
        public sbyte PVPMask;
        public bool isGameCam2DMode;

        public uint traceTask;
        public uint traceBranchTask;
        public bool autoReborn;

        public bool autoFatigueClear;
        public bool autoMatchOk;

        public bool useAOESkill;
        public bool useBreakSkill;
        public bool useDefenseSkill;
        public bool useBurstSkill;
        public bool teamInvited;

        public bool autoPlayTeamVoice;
        public bool friendInvited;
        public bool modifyCamWhenCastSkill;
        public bool joyStickFollow;
        public bool autoPlayLeagueVoice;

        public bool autoPlayWorldVoice;

        public bool isReceivePush;

        public bool KakaoRewardFinished;

        public bool autoAgreeLeaderInvite;
        public bool useServantSkill;
        public bool autoQuickGotoWithItem;
        public bool hasClickOpenServerBtn;

        public bool isPopWelfarePackage;
        public int lastSetPopWelfarePackageTime;

        public bool CanShowPageNotice;

        public int LastShowPageNoticeTime;


        public bool modifyJoystickCam;

        public bool modify2dViewCam;

        public CameraCtrlTypeForFight FightCamType;

        public int LastSendProfileTime;
    }

    /// <summary>
    /// Saved to the server as an int inside GameSetting. The default is ShowInScreen.
    /// </summary>
    public enum CameraCtrlTypeForFight
    {
        None = 0,
        ShowInScreen = 1,
        Lock = 2,
    }

    /// <summary>
    /// MusicOpen through targetStrategy are the values kept in PlayerPrefs. The rest are filled
    /// from the quality table row, the default preset or the test preset by SetGeneralSettingLvl
    /// and are not saved.
    /// </summary>
    public struct SystemSetting
    {
        public bool MusicOpen;
        public float MusicVolume;
        public bool SoundOpen;
        public float SoundVolume;
        public int GeneralLevel;
        public bool FastMode;
        public bool Set3DTouch;
        public TargetSelectStrategy targetStrategy;


        public int EffectLevel;
        public int ShadowLevel;
        public int PlayerMaxShowNum;
        public int NPCMaxShowNum;
        public float MonsterViewRadius;
        public float SevNPCViewRadius;
        public float MatterViewRadius;
        public float GrassViewRadius;
        public float NameShowRadius;
        public int NpcNameMaxNum;
        public int[] ChatMsgMaxNums;
        public bool IsLoadUITexture;
        public bool[] IsLoadUIModels;
        public bool IsCacheDemoPlayer;
        public bool[] IsLoadEffects;
        public bool IsMusicOn;
        public bool IsSoundOn;

        //家园部件
        public float HomeLandObjViewRadius;
    }
}
