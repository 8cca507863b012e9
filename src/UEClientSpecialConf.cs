/*
 * Holds client-wide tuning values read from one XML document whose root element is Root, covering
 * chat limits, name colors, camp battle icons, camera lock, mail, homeland and many other
 * settings. ParseData looks up each settings section by tag name anywhere under Root, uses only
 * the first match, and copies its values into public fields through UEXmlTools. A section that is
 * absent leaves its fields untouched. Those fields keep their initial values, or the values from
 * an earlier parse.
 */
using UEngine;
using System.Xml;
using System;
using System.Collections.Generic;

public class UEClientSpecialConf : UEXmlConfigBase
{
    public int ServantLevelDiff;
    public int SpecialLeagueWarMapid;
    public int CamRotateDegree;
    public Int32 OpenArenaOffLinelevel;
    public bool CleanUpMemeryOnRleaseUIAsset;
    public int EquipRefinceLevel;
    /// <summary>
    /// Holds three colors whose positions follow the order ParseData reads them: default, purgatory
    /// owner, then other map owner.
    /// </summary>
    public List<string> LeagueNameClrs;
    /// <summary>
    /// Holds thirteen colors in the order ParseData reads them, from the default color through the
    /// other-player league war color.
    /// </summary>
    public List<string> ObjNameClrs;
    public int FightPowerHelpLvLimit;
    public UInt32 FightPowerHelpLowLvTime;
    public UInt32 FightPowerHelpHighLvTime;
    public int FightPowerDecShowLvLimit;
    public int PlayerMaxLevel;
    public int MountRedPointLvLimit;
    public int SysMsgNewWorld;
    public int SysMsgNewLeague;
    public int SysMsgNewTeam;
    public int SysMsgNewSystem;
    public int SysMsgNewCross;
    public int LoginWorldChatCdTime;
    public int LoginCrossChatCdTime;
    public int ChatCDPlayerLevelMin;
    public int ChatCDPlayerLevelMax;
    public int ChatMaxCharCountWorld;
    public int ChatMaxCharCountCross;
    public int ChatMaxCharCountLeague;
    public int ChatMaxCharCountTeam;
    public int ChatMaxCharCountSystem;
    public int ChatMaxCharCountFriend;
    public int LockDownloadMemMB;
    public int FreeDownloadMemMB;
    public Boolean CloseSkinDlgOnPause;
    public float lowLevelPVEDungeonNpcNumFactor;
    public float middleLevelPVEDungeonNpcNumFactor;
    public float highLevelPVEDungeonNpcNumFactor;
    public int RandomStoreID;
    public Int32[] QuickGotoForbidFromInstIDs;
    public Int32[] QuickGotoForbidToInstIDs;
    public Int32[] QuickGotoForbidInInstIDs;
    public Int32[] QuickGotoForbidBuffIDs;
    public Int32 QuickGotoGeneralLimitID;
    public Int32 LeagueMaxLevel;
    public Int32 LeagueActivityID;
    public Int32 LimitTimeActivityID;
    public string LuaTableKeyMark;
    public string LuaTableParamMark;
    public string SoutheastLineMessageTemplateId;
    public Int32 ThirdPartyFriendInvitePerDayLimitNum;
    public Int32 Welfare6YuanConfID;
    public string Welfare6YuanConfChargeID;
    public Int32 Arean3v3HintTime;
    /// <summary>
    /// Built from a comma-separated TaskIDs string; pieces that do not parse as unsigned integers
    /// are dropped.
    /// </summary>
    public List<UInt32> RandomDungeonTaskId;
    public Int32 NoneFriendMaxMailContent;
    public Int32 MaxMailContent;
    public Int32 HanGuoMailVipLimit;
    public Int32 SacrificeRemainTime;
    public string CampAColor;
    public string CampBColor;
    public string NoCampColor;
    public string TowerCampAIcon;
    public string TowerCampADestoryIcon;
    public string TowerCampBIcon;
    public string TowerCampBDestoryIcon;
    public string StrongPointCampAIcon;
    public string StrongPointCampBIcon;
    public string StrongPointNeutralIcon;
    public string WorkShopCampAIcon;
    public string WorkShopCampBIcon;
    public string WorkShopNeutralIcon;
    public string BossCampAIcon;
    public string BossCampBIcon;
    public int CampSceneId;
    public int BloodArenaSceneId;
    /// <summary>
    /// Holds exactly three titles, Title1 to Title3, once a BloodArean3v3 section has been parsed.
    /// </summary>
    public string[] BloodArenaTitles;
    public int[] homeLandInstanceIds;
    public int[] houseInstanceIds;
    public int[] indoorTypeTids;
    public float OnSelectUpHeight;
    public float GiftHeight;
    public int NeedMinimumLevelPopWelPack;
    public Boolean IsDefaultAlwaysPopWelPack;
    public float LockCamSpeed;
    public float LockCamDrgee;
    public float LockLimitCircular;
    public float LockTransMax;
    /// <summary>
    /// Starts at 1 and keeps that value unless a UniwebViewIos section is present.
    /// </summary>
    public float IosScreenScale = 1f;
    /// <summary>
    /// Starts true; only an OpenSpecialLog section can turn it off.
    /// </summary>
    public Boolean OpenAosSpecialLog = true;
    public Int32 RobotLimitID;
    public Int32 TowerDisPlayLimit;
    public Boolean CanIOSShare;
    public Boolean CanAOSShare;
    /// <summary>
    /// Stays empty until an FB37GameUrl section supplies a value.
    /// </summary>
    public string FaceBook37Game_Url = string.Empty;
    public Boolean OpenIosSpecialLog;
    public Int32 ProfessionChangeTaskId;
    public Int32 ProfessionChangeMapId;
    /// <summary>
    /// Read as a float array whose length is whatever the XML gives.
    /// </summary>
    public float[] ProfessionChangePosition;
    public UInt32 EquipSoulDefaultId;
    public int[] ProfessionTempPassiveSkillId1;
    public int[] ProfessionTempPassiveSkillId2;
    public int[] Local_CoolTime_Period;

    /// <summary>
    /// Each block follows one pattern: find elements with a tag under Root, take the first, then
    /// read its values. Nothing is reset beforehand, so re-parsing a document that lacks a section
    /// keeps the old values for that section.
    /// </summary>
    protected override void ParseData(XmlDocument document)
    {
        // All section searches below are scoped under this Root element.
        XmlElement xmlElement = document["Root"];
        //常量数据解析
        XmlNodeList nodeList = xmlElement.GetElementsByTagName("ConstNumList");
        if (nodeList != null && nodeList.Count > 0)
        {
            // Only the first match is used; any further ConstNumList elements are ignored.
            XmlNode node = nodeList[0];
            this.ServantLevelDiff = UEXmlTools.GetInt((XmlElement)node, "ServantLevelDiff");
            this.SpecialLeagueWarMapid = UEXmlTools.GetInt((XmlElement)node, "SpecialLeagueWarMapid");
            this.CamRotateDegree = UEXmlTools.GetInt((XmlElement)node, "CamRotateDegree");
            this.OpenArenaOffLinelevel = UEXmlTools.GetInt((XmlElement)node, "OpenArenaOffLinelevel");
            // Flags are stored as integers; only exactly 1 means true, so 2 or -1 read as false.
            this.CleanUpMemeryOnRleaseUIAsset = UEXmlTools.GetInt((XmlElement)node, "CleanUpMemeryOnRleaseUIAsset") == 1;
            this.EquipRefinceLevel = UEXmlTools.GetInt((XmlElement)node, "EquipRefinceLevel");
            LockDownloadMemMB = UEXmlTools.GetInt((XmlElement)node, "LockDownloadMemMB");
            FreeDownloadMemMB = UEXmlTools.GetInt((XmlElement)node, "FreeDownloadMemMB");
            CloseSkinDlgOnPause = UEXmlTools.GetInt((XmlElement)node, "CloseSkinDlgOnPause") == 1;
            // Three float factors for low, middle and high level PVE dungeons, all read with
            // GetFloat.
            lowLevelPVEDungeonNpcNumFactor = UEXmlTools.GetFloat((XmlElement)node, "lowLevelPVEDungeonNpcNumFactor");
            middleLevelPVEDungeonNpcNumFactor = UEXmlTools.GetFloat((XmlElement)node, "middleLevelPVEDungeonNpcNumFactor");
            highLevelPVEDungeonNpcNumFactor = UEXmlTools.GetFloat((XmlElement)node, "highLevelPVEDungeonNpcNumFactor");
            RandomStoreID = UEXmlTools.GetInt((XmlElement)node, "RandomStoreID");
            // These four id lists come from GetIntArray, so their text format is whatever
            // UEXmlTools expects.
            QuickGotoForbidFromInstIDs = UEXmlTools.GetIntArray((XmlElement)node, "QuickGotoForbidFromInstIDs");
            QuickGotoForbidToInstIDs = UEXmlTools.GetIntArray((XmlElement)node, "QuickGotoForbidToInstIDs");
            QuickGotoForbidInInstIDs = UEXmlTools.GetIntArray((XmlElement)node, "QuickGotoForbidInInstIDs");
            QuickGotoForbidBuffIDs = UEXmlTools.GetIntArray((XmlElement)node, "QuickGotoForbidBuffIDs");
            QuickGotoGeneralLimitID = UEXmlTools.GetInt((XmlElement)node, "QuickGotoGeneralLimitID");
            LeagueMaxLevel = UEXmlTools.GetInt((XmlElement)node, "LeagueMaxLevel");
            LeagueActivityID = UEXmlTools.GetInt((XmlElement)node, "LeagueActivityID");
            LimitTimeActivityID = UEXmlTools.GetInt((XmlElement)node, "LimitTimeActivityID");
            // The two marker strings are stored as read, with no trimming or checks here.
            LuaTableKeyMark = UEXmlTools.GetStr((XmlElement)node, "LuaTableKeyMark");
            LuaTableParamMark = UEXmlTools.GetStr((XmlElement)node, "LuaTableParamMark");
            SoutheastLineMessageTemplateId = UEXmlTools.GetStr((XmlElement)node, "SoutheastLineMessageTemplateId");
            ThirdPartyFriendInvitePerDayLimitNum = UEXmlTools.GetInt((XmlElement)node, "ThirdPartyFriendInvitePerDayLimitNum");
        }

        //联盟名颜色设置
        nodeList = xmlElement.GetElementsByTagName("LeagueNameColor");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // A new list is made on each parse, so reloading replaces the colors rather than
            // appending to them.
            LeagueNameClrs = new List<string>();
            LeagueNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "LEAGUE_NAME_CLR_DEFAULT"));
            LeagueNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "LEAGUE_NAME_CLR_PURGATORY_OWNER"));
            LeagueNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "LEAGUE_NAME_CLR_OTHER_MAP_OWNER"));
        }

        //模型名颜色设置
        nodeList = xmlElement.GetElementsByTagName("ObjNameColor");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            ObjNameClrs = new List<string>();
            // The order of these Add calls defines each color's index in the list, so inserting or
            // reordering a line shifts every later index.
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_DEFAULT"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_MONSTER_LV_LOW"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_MONSTER_LV_EQUAL"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_MONSTER_LV_HIGH"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_MONSTER_DEADTH"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_HOST_PLAYER_NORMAL"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_ELSE_PLAYER_NORMAL"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_PLAYER_DEADTH"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_ENEMY_CAMP"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_NEUTRAL_CAMP"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_PROVOKE"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_HOST_PLAYER_LEAGUE_WAR"));
            ObjNameClrs.Add(UEXmlTools.GetStr((XmlElement)node, "OBJ_NAME_CLR_ELSE_PLAYER_LEAGUE_WAR"));
        }

        //战力提示解析
        nodeList = xmlElement.GetElementsByTagName("FightPowerHelp");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            FightPowerHelpLvLimit = UEXmlTools.GetInt((XmlElement)node, "FightPowerHelpLvLimit");
            // The two times are read as unsigned integers with GetUInt, unlike the signed level
            // limit above.
            FightPowerHelpLowLvTime = UEXmlTools.GetUInt((XmlElement)node, "FightPowerHelpLowLvTime");
            FightPowerHelpHighLvTime = UEXmlTools.GetUInt((XmlElement)node, "FightPowerHelpHighLvTime");
        }

        //战力变化提示解析
        nodeList = xmlElement.GetElementsByTagName("FightPowerChange");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            FightPowerDecShowLvLimit = UEXmlTools.GetInt((XmlElement)node, "FightPowerDecShowLvLimit");
        }

        //玩家最大等级限制解析
        nodeList = xmlElement.GetElementsByTagName("PlayerMaxLevel");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // The value name in the XML is PlayerLevelMaxLimit, not PlayerMaxLevel.
            PlayerMaxLevel = UEXmlTools.GetInt((XmlElement)node, "PlayerLevelMaxLimit");
            // A zero or negative cap falls back to 100: 0 gives 100 and 80 stays 80. When the
            // section is absent this fallback does not run, and the field keeps its previous
            // value, which is 0 on a first load.
            if (PlayerMaxLevel <= 0)
                PlayerMaxLevel = 100;
        }

        //坐骑红点显示等级限制
        nodeList = xmlElement.GetElementsByTagName("MountRedPoint");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            MountRedPointLvLimit = UEXmlTools.GetInt((XmlElement)node, "MountRedPointLvLimit");
        }


        // New-message settings for each chat channel: world, league, team, system and cross.
        nodeList = xmlElement.GetElementsByTagName("ChatSystemNewMsgSetting");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            SysMsgNewWorld = UEXmlTools.GetInt((XmlElement)node, "SysMsgNewWorld");
            SysMsgNewLeague = UEXmlTools.GetInt((XmlElement)node, "SysMsgNewLeague");
            SysMsgNewTeam = UEXmlTools.GetInt((XmlElement)node, "SysMsgNewTeam");
            SysMsgNewSystem = UEXmlTools.GetInt((XmlElement)node, "SysMsgNewSystem");
            SysMsgNewCross = UEXmlTools.GetInt((XmlElement)node, "SysMsgNewCross");
        }


        // Login cooldowns for world and cross chat, a min and max player level pair, and a maximum
        // character count for each chat channel.
        nodeList = xmlElement.GetElementsByTagName("ChatCDTimeSetting");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            LoginWorldChatCdTime = UEXmlTools.GetInt((XmlElement)node, "LoginWorldChatCdTime");
            LoginCrossChatCdTime = UEXmlTools.GetInt((XmlElement)node, "LoginCrossChatCdTime");
            ChatCDPlayerLevelMin = UEXmlTools.GetInt((XmlElement)node, "ChatCDPlayerLevelMin");
            ChatCDPlayerLevelMax = UEXmlTools.GetInt((XmlElement)node, "ChatCDPlayerLevelMax");
            ChatMaxCharCountWorld = UEXmlTools.GetInt((XmlElement)node, "ChatMaxCharCountWorld");
            ChatMaxCharCountCross = UEXmlTools.GetInt((XmlElement)node, "ChatMaxCharCountCross");
            ChatMaxCharCountLeague = UEXmlTools.GetInt((XmlElement)node, "ChatMaxCharCountLeague");
            ChatMaxCharCountTeam = UEXmlTools.GetInt((XmlElement)node, "ChatMaxCharCountTeam");
            ChatMaxCharCountSystem = UEXmlTools.GetInt((XmlElement)node, "ChatMaxCharCountSystem");
            ChatMaxCharCountFriend = UEXmlTools.GetInt((XmlElement)node, "ChatMaxCharCountFriend");
        }

        nodeList = xmlElement.GetElementsByTagName("Welfare6YuanConf");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // The charge id is kept as a string, while the conf id is an integer.
            Welfare6YuanConfID = UEXmlTools.GetInt((XmlElement)node, "Welfare6YuanConfID");
            Welfare6YuanConfChargeID = UEXmlTools.GetStr((XmlElement)node, "Welfare6YuanConfChargeID");
        }

        nodeList = xmlElement.GetElementsByTagName("Arean3v3");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // The XML value name is HintTime, which is different from the field name.
            Arean3v3HintTime = UEXmlTools.GetInt((XmlElement)node, "HintTime");
        }

        nodeList = xmlElement.GetElementsByTagName("RandomDungeon");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // Example: "101, 102,,abc,-3" splits into five pieces. UInt32.TryParse accepts
            // surrounding spaces, so 101 and 102 are kept, while the empty piece, "abc" and "-3"
            // are skipped, giving [101, 102].
            string IDsString = UEXmlTools.GetStr((XmlElement)node, "TaskIDs");
            // Recreated on each parse; with no parsable ids it stays an empty list rather than
            // null.
            RandomDungeonTaskId = new List<UInt32>();

            string[] IDArr = IDsString.Split(',');
            for (int i = 0; i < IDArr.Length; i++)
            {
                UInt32 id = 0;
                if (UInt32.TryParse(IDArr[i], out id))
                {
                    RandomDungeonTaskId.Add(id);
                }
            }
        }

        nodeList = xmlElement.GetElementsByTagName("Mail");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // There are two content limits: one for mail to non-friends and one general limit.
            NoneFriendMaxMailContent = UEXmlTools.GetInt((XmlElement)node, "NoneFriendMaxContent");
            MaxMailContent = UEXmlTools.GetInt((XmlElement)node, "MaxContent");
        }

        nodeList = xmlElement.GetElementsByTagName("HanGuoMailVip");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            HanGuoMailVipLimit = UEXmlTools.GetInt((XmlElement)node, "HanGuoMailVipLimit");
        }

        nodeList = xmlElement.GetElementsByTagName("Sacrifice");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            SacrificeRemainTime = UEXmlTools.GetInt((XmlElement)node, "SacrificeRemainTime");
        }

        nodeList = xmlElement.GetElementsByTagName("CampBattle");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // Colors for the two camps and for no camp come first, then icon names for each
            // building kind and camp, then the scene id.
            CampAColor = UEXmlTools.GetStr((XmlElement)node, "CampAColor");
            CampBColor = UEXmlTools.GetStr((XmlElement)node, "CampBColor");
            NoCampColor = UEXmlTools.GetStr((XmlElement)node, "NoCampColor");
            TowerCampAIcon = UEXmlTools.GetStr((XmlElement)node, "TowerCampAIcon");
            TowerCampADestoryIcon = UEXmlTools.GetStr((XmlElement)node, "TowerCampADestoryIcon");
            TowerCampBIcon = UEXmlTools.GetStr((XmlElement)node, "TowerCampBIcon");
            TowerCampBDestoryIcon = UEXmlTools.GetStr((XmlElement)node, "TowerCampBDestoryIcon");
            StrongPointCampAIcon = UEXmlTools.GetStr((XmlElement)node, "StrongPointCampAIcon");
            StrongPointCampBIcon = UEXmlTools.GetStr((XmlElement)node, "StrongPointCampBIcon");
            StrongPointNeutralIcon = UEXmlTools.GetStr((XmlElement)node, "StrongPointNeutralIcon");
            WorkShopCampAIcon = UEXmlTools.GetStr((XmlElement)node, "WorkShopCampAIcon");
            WorkShopCampBIcon = UEXmlTools.GetStr((XmlElement)node, "WorkShopCampBIcon");
            WorkShopNeutralIcon = UEXmlTools.GetStr((XmlElement)node, "WorkShopNeutralIcon");
            BossCampAIcon = UEXmlTools.GetStr((XmlElement)node, "BossCampAIcon");
            BossCampBIcon = UEXmlTools.GetStr((XmlElement)node, "BossCampBIcon");
            // CampSceneId is the only integer in this section; the other values are strings.
            CampSceneId = UEXmlTools.GetInt((XmlElement)node, "CampSceneId");
        }

        nodeList = xmlElement.GetElementsByTagName("BloodArean3v3");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // The XML value name BloodMapId fills BloodArenaSceneId.
            BloodArenaSceneId = UEXmlTools.GetInt((XmlElement)node, "BloodMapId");
            // The array has a fixed size of three, and slot i holds the value named Title(i+1).
            BloodArenaTitles = new string[3];
            BloodArenaTitles[0] = UEXmlTools.GetStr((XmlElement)node, "Title1");
            BloodArenaTitles[1] = UEXmlTools.GetStr((XmlElement)node, "Title2");
            BloodArenaTitles[2] = UEXmlTools.GetStr((XmlElement)node, "Title3");
        }

        nodeList = xmlElement.GetElementsByTagName("HomelandInstanceId");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // The XML name IndoorTypeTid fills indoorTypeTids, and the two heights are read from
            // the same section.
            homeLandInstanceIds = UEXmlTools.GetIntArray((XmlElement)node, "homeLandInstanceIds");
            houseInstanceIds = UEXmlTools.GetIntArray((XmlElement)node, "houseInstanceIds");
            indoorTypeTids = UEXmlTools.GetIntArray((XmlElement)node, "IndoorTypeTid");
            OnSelectUpHeight = UEXmlTools.GetFloat((XmlElement)node, "OnSelectUpHeight");
            GiftHeight = UEXmlTools.GetFloat((XmlElement)node, "GiftHeight");
        }

        nodeList = xmlElement.GetElementsByTagName("DefaultPopWelfarePackage");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            NeedMinimumLevelPopWelPack = UEXmlTools.GetInt((XmlElement)node, "NeedMinimumLevel");
            // As with the other flags, only the value 1 turns this on.
            IsDefaultAlwaysPopWelPack = UEXmlTools.GetInt((XmlElement)node, "IsDefaultAlwaysPop") == 1;
        }
        nodeList = xmlElement.GetElementsByTagName("LockCamForFight");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // All four camera lock values are read as floats.
            LockCamSpeed = UEXmlTools.GetFloat((XmlElement)node, "LockCamSpeed");
            LockCamDrgee = UEXmlTools.GetFloat((XmlElement)node, "LockCamDrgee");
            LockLimitCircular = UEXmlTools.GetFloat((XmlElement)node, "LockLimitCircular");
            LockTransMax = UEXmlTools.GetFloat((XmlElement)node, "LockTransMax");
        }

        nodeList = xmlElement.GetElementsByTagName("UniwebViewIos");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // This replaces the initial scale of 1 only when the section exists.
            IosScreenScale = UEXmlTools.GetFloat((XmlElement)node, "ScreenScale");
        }

        nodeList = xmlElement.GetElementsByTagName("Robot");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // The XML value name is limitId.
            RobotLimitID = UEXmlTools.GetInt((XmlElement)node, "limitId");
        }

        nodeList = xmlElement.GetElementsByTagName("HundredTower");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            TowerDisPlayLimit = UEXmlTools.GetInt((XmlElement)node, "TowerDisPlayLimit");
        }

        nodeList = xmlElement.GetElementsByTagName("ProfessionChange");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            ProfessionChangeTaskId = UEXmlTools.GetInt((XmlElement)node, "ProfessionChangeTaskId");
            ProfessionChangeMapId = UEXmlTools.GetInt((XmlElement)node, "ProfessionChangeMapId");
            // The position comes from GetFloatArray; nothing here checks how many components it
            // has.
            ProfessionChangePosition = UEXmlTools.GetFloatArray((XmlElement)node, "ProfessionChangePosition");
        }

        nodeList = xmlElement.GetElementsByTagName("CanSDKShare");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // Each platform's value enables sharing only when it is 1; any other value disables
            // it.
            CanIOSShare = UEXmlTools.GetInt((XmlElement)node, "canShareIOS") == 1;
            CanAOSShare = UEXmlTools.GetInt((XmlElement)node, "canShareAOS") == 1;
        }

        nodeList = xmlElement.GetElementsByTagName("OpenSpecialLog");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            OpenIosSpecialLog = UEXmlTools.GetInt((XmlElement)node, "OpenIosSpecialLog") == 1;
            // When this section exists, any value other than 1 turns off the initial true.
            OpenAosSpecialLog = UEXmlTools.GetInt((XmlElement)node, "OpenAosSpecialLog") == 1;
        }

        nodeList = xmlElement.GetElementsByTagName("FB37GameUrl");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // This replaces the initial empty string only when the section exists.
            FaceBook37Game_Url = UEXmlTools.GetStr((XmlElement)node, "FaceBook37Game_Url");
        }

        nodeList = xmlElement.GetElementsByTagName("EquipSoulDefault");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // Read from itemId as an unsigned integer.
            EquipSoulDefaultId = UEXmlTools.GetUInt((XmlElement)node, "itemId");
        }

        nodeList = xmlElement.GetElementsByTagName("ProfessionTempPassiveSkill");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // The XML names ProfPassiveTempSkillId1 and ProfPassiveTempSkillId2 fill the two
            // ProfessionTempPassiveSkillId arrays.
            ProfessionTempPassiveSkillId1 = UEXmlTools.GetIntArray((XmlElement)node, "ProfPassiveTempSkillId1");
            ProfessionTempPassiveSkillId2 = UEXmlTools.GetIntArray((XmlElement)node, "ProfPassiveTempSkillId2");
        }

        nodeList = xmlElement.GetElementsByTagName("Local_CoolTime_Period");
        if (nodeList != null && nodeList.Count > 0)
        {
            XmlNode node = nodeList[0];
            // The Period value fills the array; the section tag and the field share the same name.
            Local_CoolTime_Period = UEXmlTools.GetIntArray((XmlElement)node, "Period");
        }
    }
}
