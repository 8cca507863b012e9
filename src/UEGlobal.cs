/*
 * Serves as a static hub that finds the running game's objects and managers and wraps common
 * client actions around them. Nearly every lookup walks one chain: UEMainFrame gives the game, the
 * game gives its run, and the run gives the world, the host player and the host user. Each of
 * those hands out a manager, and null comes back at the first missing link, so callers get null
 * instead of an exception before login, while loading and after logout. On top of the lookups sit
 * text helpers that fall back to the key or enum name, bad-word checks and masking, bounty and
 * adventure progress tallies, feature-limit checks, asset and effect loading gates driven by
 * SysSet flags, and the purchase and logout flows. The only mutable state is a lazily filled cache
 * of fake bounty tasks; everything else is read from the game again on each call.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using UEngine;
using UnityEngine;

/// <summary>
/// Every member is static, so the class is never instantiated and serves as one global access point
/// for the whole client.
/// </summary>
public class UEGlobal
{
    /// <summary>
    /// Marks a position as unset by putting INVALID_POSVALUE on all three axes. Because
    /// INVALID_POSVALUE is a const, its value is inlined at compile time, so this initializer sees
    /// it even though the constant is declared further down.
    /// </summary>
    public static readonly Vector3 INVALID_POS = new Vector3(UEGlobal.INVALID_POSVALUE,
                                                          UEGlobal.INVALID_POSVALUE,
                                                          UEGlobal.INVALID_POSVALUE);
    //used to check bounty task is fake 任务缓存
    static List<UIDataBountyTaskFake> bountyFakeData = null;
    /// <summary>
    /// Per-axis value of INVALID_POS; compare positions against INVALID_POS, or against this value
    /// axis by axis, to detect the unset case.
    /// </summary>
    public const float INVALID_POSVALUE = 9000000f;
    // line id of a player who is on no line (offline); -1 as the server list's ChangeLineID
    public const int INVALID_LINE_ID = -1;
    /// <summary>
    /// A compile-time constant true, so any branch that tests it is settled when the code is built,
    /// not at run time.
    /// </summary>
    public const bool g_bAppActive = true;

    /// <summary>
    /// Prefix that CanLoadAsset uses to pick out UI texture paths; only paths starting with it are
    /// subject to the IsLoadUITexture setting and the ConstTextures whitelist.
    /// </summary>
    private const string TEXTURES_PATH = "Interface&Atlas&Textures";

    /// <summary>
    /// Root of every lookup chain. While UEMainFrame has no instance this returns null, so every
    /// accessor below returns null or a neutral default instead of throwing. UEMainFrame.Get() is
    /// called twice: once for the test and once for the read.
    /// </summary>
    public static SyraTix GetGame()
    {
        return UEMainFrame.Get() == null ? null : UEMainFrame.Get().Game;
    }

    /// <summary>
    /// Second link of the chain. The run owns the world, the host player, the host user, the dialog
    /// manager and camera control, so every accessor for those returns null whenever no run exists.
    /// </summary>
    public static SyraTixRun GetGameRun()
    {
        SyraTix game = UEGlobal.GetGame();
        return game != null ? game.GameRun : null;
    }

    //游戏网络会话
    public static UESession GetSession()
    {
        SyraTix game = UEGlobal.GetGame();
        return game != null ? game.GameSession : null;
    }

    /// <summary>
    /// Local character in the world. The name, ID, level, exp ratio and server stage getters below
    /// reduce to neutral defaults (empty string, 0, 0f) when it is absent, so callers cannot tell
    /// "no host" from a real zero.
    /// </summary>
    public static UEHostPlayer GetHostPlayer()
    {
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        return gameRun != null ? gameRun.HostPlayer : null;
    }

    public static string GetHostPlayerName()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        return hostPlayer != null ? hostPlayer.Name : string.Empty;
    }

    /// <summary>
    /// Returns 0 without a host player. GetPlayerName compares against this value, so asking for ID
    /// 0 while no host exists returns the host's empty name instead of going to the player cache.
    /// </summary>
    public static long GetHostPlayerID()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        return (hostPlayer != null ? hostPlayer.CID : 0);
    }

    public static int GetHostPlayerLevel()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        return hostPlayer != null ? hostPlayer.Level : 0;
    }

    public static float GetHostPlayerExpRatio()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        return hostPlayer != null ? hostPlayer.ServerExpRatio : 0f;
    }

    //S->C9037 获取服务器阶段
    public static int GetServerStage()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        return hostPlayer != null ? hostPlayer.ServerStage : 0;
    }

    //UE客户端配置管理器
    public static UEConfig GetConfig()
    {
        // Many helpers in this class read this config: the debug switches and the SysSet flags for
        // shadows, textures, UI models and effects. The loading gates further down treat a null
        // config as permission to load.
        SyraTix game = UEGlobal.GetGame();
        return game != null ? game.Config : null;
    }

    //管理玩家
    public static UEPlayerMan GetPlayerMan()
    {
        // Player, NPC, matter, sub-object, wedding car, furniture, maid and homeland object
        // managers all come from the current world. They are therefore null whenever no world is
        // loaded, even if the game and run exist.
        UEWorld curWorld = UEGlobal.GetCurWorld();
        return curWorld != null ? curWorld.GetPlayerMan() : null;
    }

    //管理NPC
    public static UENPCMan GetNPCMan()
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        return curWorld != null ? curWorld.GetNPCMan() : null;
    }

    //管理物品
    public static UEMatterMan GetMatterMan()
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        return curWorld != null ? curWorld.GetMatterMan() : null;
    }

    //子对象管理器
    public static UESubObjMan GetSubObjMan()
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        return curWorld != null ? curWorld.GetSubObjMan() : null;
    }

    public static UEWeddingCarMan GetWeddingCarMan()
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        return curWorld != null ? curWorld.GetWeddingCarMan() : null;
    }

    //家园中的家具管理器
    public static UEHomeFurnitureMan GetFurnitureMan()
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        return curWorld != null ? curWorld.GetHomeFurnitureMan() : null;
    }

    //女仆对象管理器
    public static UEMaidObjMan GetMaidObjMan()
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        return curWorld != null ? curWorld.GetMaidMan() : null;
    }

    //家园中的家园对象管理器
    public static UEHomeLandObjMan GetHomeLandObjMan()
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        return curWorld != null ? curWorld.GetHomeLandObjMan() : null;
    }

    //存在于这个世界中的所有对象（玩家、NPC、Matter...）
    public static UEWorld GetCurWorld()
    {
        // The world hangs off the run, not the game, so it exists only while a run does. Every
        // world-manager accessor above goes through here.
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        return gameRun != null ? gameRun.GameWorld : null;
    }

    //通过ID取对象
    public static UEObject GetObject(long idobj, uint bornStamp = 0u, bool onlyAlive = false)
    {
        // Generic lookup that lets the world resolve any ID itself; bornStamp and onlyAlive are
        // passed to the world unchanged. GetObj below routes by ID class to a specific manager
        // instead.
        UEWorld curWorld = UEGlobal.GetCurWorld();
        return curWorld != null ? curWorld.GetObject(idobj, bornStamp, onlyAlive) : null;
    }

    //通过ID取NPC
    public static UENPC GetNPC(long nid, uint bornStamp = 0u, bool onlyAlive = false)
    {
        UENPCMan nPCMan = UEGlobal.GetNPCMan();
        return nPCMan != null ? nPCMan.GetNPC(nid, bornStamp, onlyAlive) : null;
    }

    public static UENPC SeekOutNPC(long nid)
    {
        // Takes only an ID, unlike GetNPC, which also forwards bornStamp and onlyAlive to the NPC
        // manager.
        UENPCMan nPCMan = UEGlobal.GetNPCMan();
        return nPCMan != null ? nPCMan.SeekOutNPC(nid) : null;
    }

    //玩家自己的管理器
    public static UEHostUser GetHostUser()
    {
        // Container for the local player's systems that are not world objects: packs, skills,
        // tasks, chat, friends, league, mounts, homeland and more. Most accessors in this class
        // read one of its properties and return null when no run exists.
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        return gameRun != null ? gameRun.HostUser : null;
    }

    public static UEHostInteratorMan GetHostInteratorMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.InteratorMan : null;
    }

    public static UEHostCoolTime GetCoolTimeMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        // Cooldown data is owned by the host user, so it is unavailable outside a run even though
        // skill tables (GetSkillMan) come from the game itself.
        return hostUser != null ? hostUser.CoolTimeMan : null;
    }

    //技能散表
    public static SkillsMan GetSkillMan()
    {
        // Skill data hangs off the game rather than the run, so it stays reachable between runs as
        // long as the game exists.
        SyraTix game = UEGlobal.GetGame();
        return game != null ? game.SkillDataMan : null;
    }

    //技能表达式
    public static SkillExpressionMan GetSkillExpMan()
    {
        // Reads the singleton directly and does not go through the game chain, unlike GetSkillMan.
        return SkillExpressionMan.Instance;
    }

    //游戏数据管理器
    public static DataMan GetDataMan()
    {
        SyraTix game = UEGlobal.GetGame();
        // Game data and UI data managers sit on the game object; both return null only when
        // UEMainFrame has no game.
        return game != null ? game.DataMan : null;
    }

    //UI数据管理器
    public static UIDataMan GetUIDataMan()
    {
        SyraTix game = UEGlobal.GetGame();
        return game != null ? game.UIDataMan : null;
    }

    //取得某个玩家对象
    public static UEPlayer GetPlayer(long cid, uint bornStamp = 0u, bool onlyAlive = false)
    {
        UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
        return playerMan != null ? playerMan.GetPlayer(cid, bornStamp, onlyAlive) : null;
    }

    //通过ID取得其他玩家对象
    public static UEElsePlayer GetElsePlayer(long cid, uint bornStamp = 0u, bool onlyAlive = false)
    {
        UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
        // Same manager as GetPlayer, but it asks for other players only; bornStamp and onlyAlive
        // are forwarded unchanged.
        return playerMan != null ? playerMan.GetElsePlayer(cid, bornStamp, onlyAlive) : null;
    }

    //查找其他玩家对象
    public static UEElsePlayer SeekOutElsePlayer(long cid)
    {
        UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
        return playerMan != null ? playerMan.SeekOutElsePlayer(cid) : null;
    }

    //玩家自己的技能管理器
    public static UEHostUserSkill GetHostUserSkill()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.UserSkillMan : null;
    }

    //取得物品对象
    public static UEMatter GetMatter(long mid, uint bornStamp = 0u)
    {
        UEMatterMan matterMan = UEGlobal.GetMatterMan();
        return matterMan != null ? matterMan.GetMatter(mid, bornStamp) : null;
    }

    //消息盒子
    public static UEMessageCenterMan GetMessageCenter()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.MessageCenterMan : null;
    }

    //玩家进度管理器
    public static UEProgressMan GetProgerssMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.ProgressMan : null;
    }

    //子对象
    public static UESubObj GetSubObj(long sid, uint bornStamp = 0u)
    {
        UESubObjMan subObjMan = UEGlobal.GetSubObjMan();
        return subObjMan != null ? subObjMan.GetSubObj(sid, bornStamp) : null;
    }

    ////////////// 快捷方式 /////////////////
    //取得任意对象
    public static UEObject GetObj(long id, uint bornStamp = 0u)
    {
        // Routes the ID to a type-specific manager by testing its class in a fixed order: player,
        // NPC, matter, sub-object. The first predicate that matches decides, and an ID matching
        // none of them returns null. Unlike GetObject, onlyAlive is always false here, and the
        // matter and sub-object lookups take only bornStamp.
        UEObject result = null;
        if (UENetDef.IsPlayerID(id))
        {
            result = UEGlobal.GetPlayer(id, bornStamp, false);
        }
        else
        {
            if (UENetDef.IsNPCID(id))
            {
                result = UEGlobal.GetNPC(id, bornStamp, false);
            }
            else
            {
                if (UENetDef.IsMatterID(id))
                {
                    result = UEGlobal.GetMatter(id, bornStamp);
                }
                else
                {
                    if (UENetDef.IsSubObjID(id))
                    {
                        result = UEGlobal.GetSubObj(id, bornStamp);
                    }
                }
            }
        }
        return result;
    }

    //取得玩家自己选中的目标
    public static UEObject GetHostPlayerTarget()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        UEObject result;
        if (hostPlayer == null)
        {
            result = null;
        }
        else
        {
            // Only a positive ID counts as a selection. Zero or a negative value means nothing is
            // selected and yields null without any world lookup.
            long selTarget = hostPlayer.GetSelTarget();
            if (selTarget > 0L)
            {
                result = UEGlobal.GetObject(selTarget, 0u, false);
            }
            else
            {
                result = null;
            }
        }
        return result;
    }

    //让玩家使用的技能快捷按键技能
    public static bool ApplySkillShortcut(int idSkill, bool showHint)
    {
        UEHostUserSkill hostUserSkill = UEGlobal.GetHostUserSkill();
        // Returns false both when the host skill system is missing and when the shortcut itself is
        // refused, so a caller cannot tell the two apart from the result.
        return hostUserSkill != null && hostUserSkill.ApplySkillShortcut(idSkill, showHint);
    }

    public static UEInventory GetHostEquipPack()
    {
        // The equip pack and the equipment inventory further down are separate properties of the
        // same pack set; both are null without a host user.
        UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
        return hostPackSet != null ? hostPackSet.EquipPack : null;
    }

    //获取标准语言文本
    public static string GetString(string str)
    {
        string ret = null;
        // When the debug changeText switch is on, the key itself comes back and the string map is
        // never consulted.
        if (GetConfig() != null && GetConfig().DebugSet.changeText)
        {
            return str;
        }

        SyraTix game = UEGlobal.GetGame();
        if (game != null && null != game.GlobalStrMap)
        {
            ret = game.GlobalStrMap.GetString(str);
        }

        // A missing game, a missing map or a missing entry all leave ret null, and the key is
        // returned instead. For example, GetString("COMMA") returns "COMMA" when no entry exists,
        // so callers get a non-null string whenever the key is non-null.
        if (null == ret)
        {
            ret = str; //返回本身
        }
        return ret;
    }

    //获得Table里的语言文本, 加入这个方法是配置表里
    //很多文字需要特别客户端配置, 有一个完全独立的
    //配置文件
    public static string GetLuaTableString(string str)
    {
        // Same fallback as GetString, but against LuaTableMap and without the debug bypass, so it
        // always tries the lookup.
        string ret = null;
        SyraTix game = UEGlobal.GetGame();
        if (game != null && null != game.LuaTableMap)
        {
            ret = game.LuaTableMap.GetString(str);
        }

        if (null == ret)
        {
            ret = str; //返回本身
        }
        return ret;
    }

    //获取自定义的GNET.NET_ERROR语言文本
    public static string GetNetErrorMsg(GNET.NET_ERROR error)
    {
        string ret = null;
        SyraTix game = UEGlobal.GetGame();

        if (game != null && null != game.NetErrorMsgMap)
        {
            // The enum member name produced by ToString is both the lookup key and the fallback
            // text, so an untranslated error still shows up as its enum identifier.
            ret = game.NetErrorMsgMap.GetString(error.ToString());
        }

        if (null == ret)
        {
            ret = error.ToString();
        }
        return ret;
    }

    //获取自定义的GNET.GS_ERROR语言文本
    public static string GetGSErrorMsg(GNET.GS_ERROR error)
    {
        string ret = null;
        SyraTix game = UEGlobal.GetGame();

        if (game != null && null != game.GSErrorMsgMap)
        {
            // Mirrors GetNetErrorMsg against the GS error map: enum name as key, enum name as
            // fallback.
            ret = game.GSErrorMsgMap.GetString(error.ToString());
        }

        if (null == ret)
        {
            ret = error.ToString();
        }
        return ret;
    }

    //弹出提示
    public static void ShowNotify(string msg, DlgTipMan.MessageType tyep = DlgTipMan.MessageType.ERROR, bool showImmediately = false)
    {
        // Delegates to the tip singleton; the message type defaults to ERROR, and showImmediately
        // is passed through unchanged.
        UETipMan.Instance.ShowNotify(msg, tyep, showImmediately);
    }

    //提示获得体力
    public static void NotifyGetStrength(long amount)
    {
        // The strength tip is shown only if the tip dialog could be obtained; a null dialog skips
        // it without error.
        DlgTipMan dlg = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
        if (dlg != null)
        {
            dlg.ShowStrengthTip(amount);
        }
    }

    //提示获得物品
    public static void NotifyGetItem(UEIvtrItem item, int count = 1)
    {
        DlgTipMan dlg = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
        if (dlg != null)
        {
            dlg.ShowItemTip(item, count);
        }
    }

    //弹出网络错误信息并重登录
    public static void NotifyNetError(GNET.NET_ERROR error, bool popup = false)
    {
        // Without popup, only a tip is shown and the connection state is left alone. With popup,
        // the login wait indicator is ended first and a single OK box is raised whose button sends
        // the player back to login.
        if (!popup)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg(error), DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            UELogin.Get().EndLoginWait();
            // The text is the translated error followed by the COMMA and CLICK_BACK_TO_LOGIN
            // strings. The session is looked up again inside the callback, at click time, so
            // whatever session exists then is used; if none exists, the click does nothing.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetNetErrorMsg(error) + UEGlobal.GetString("COMMA") + UEGlobal.GetString("CLICK_BACK_TO_LOGIN"), string.Empty, delegate(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
            {
                UESession session = UEGlobal.GetSession();
                if (session != null)
                {
                    session.DoBackToLogin();
                }
            }, null, null, null, false, false, false);
        }
    }

    //弹出服务器错误信息, 若看到这里, 请帮请策划快点查找成后面的文本,
    //设置在content.xml的<UserGSError></UserGSError>里
    public static void NotifyGSError(GNET.GS_ERROR error, int[] arrParam = null, bool popup = false, DlgMsgBox.MB_STYLE style = DlgMsgBox.MB_STYLE.OK, DlgMsgBox.DelegateMsgBox callback = null, object info1 = null, object info2 = null, object info3 = null)
    {
        string text = UEGlobal.GetGSErrorMsg(error);
        // Parameters are applied only when at least one is given; otherwise the raw text is shown
        // even if it contains placeholders.
        if (arrParam != null && arrParam.Length > 0)
        {
            try
            {
                // The ints are copied into an object[] because string.Format would bind an int[]
                // as a single argument (int[] is not object[]). {0} would then print the array
                // type and any {1} would throw.
                object[] values = new object[arrParam.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = new object();
                    values[i] = arrParam[i];
                }
                text = string.Format(text, values);
            }
            catch (System.Exception e)
            {
                // A template that needs more values than were supplied throws FormatException. For
                // example, "{0} needs {1}" with one parameter fails; the text then falls back to
                // the unformatted message and the exception is logged, so the player still sees
                // something.
                text = UEGlobal.GetGSErrorMsg(error);
                BelraVex.UELogMan.LogError("NotifyGSError error, " + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
            }
        }
        if (!popup)
        {
            UEGlobal.ShowNotify(text, DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            // Only the popup path uses style, callback and the three info objects; the tip path
            // ignores them.
            UEGlobal.PopupMsgBox(style, text, string.Empty, callback, info1, info2, info3, false, false, false);
        }
    }

    //////////////// 物品相关操作 ////////////////
    //取得指定背包指定栏位中的物品
    public static UEIvtrItem GetPackItem(IVTR_TYPE packType, int slot)
    {
        // A missing pack set or pack yields null. How out-of-range slots are handled is left to
        // UEInventory.GetItem.
        UEInventory hostPack = UEGlobal.GetHostPack(packType);
        UEIvtrItem result;
        if (hostPack == null)
        {
            result = null;
        }
        else
        {
            result = hostPack.GetItem(slot, false);
        }
        return result;
    }

    public static UEInventory GetHostEquipment()
    {
        UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
        return hostPackSet != null ? hostPackSet.Equipment : null;
    }

    //背包集合
    public static UEHostPackSet GetHostPackSet()
    {
        // Every pack accessor (equipment, equip pack, typed packs, items in slots) funnels through
        // this property of the host user.
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.PackSet : null;
    }

    //取得指定类型的背包
    public static UEInventory GetHostPack(IVTR_TYPE packType)
    {
        UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
        // The pack type is handed to the pack set as-is; an unknown type gets whatever GetPack
        // returns for it.
        return hostPackSet != null ? hostPackSet.GetPack(packType) : null;
    }

    //地下城
    public static UEDungeon GetDungeon()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.Dungeon : null;
    }

    //技能符文
    public static UESkillRuneMan GetSkillRuneMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.SkillRuneMan : null;
    }

    //被动技能
    public static UEPassiveSkillMan GetPassiveSkillMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.PassiveSkillMan : null;
    }

    //玩家自己的护法
    public static UEHostServant GetHostServant()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HostServant : null;
    }

    //玩家自己的座驾
    public static UEHostMount GetHostMount()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HostMount : null;
    }

    //座驾管理器
    public static UEMountMan GetMountMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.MountMan : null;
    }

    //座驾封印管理器
    public static UEMountSealMan GetMountSealMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.MountSealMan : null;
    }

    //帮助管理器
    public static UEHelpHintMan GetHelpMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HelpHintMan : null;
    }

    //阵营战管理类
    public static UECampBattleMan GetCampBattleMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.CampBattle : null;
    }

    //家园管理类
    public static UEHomeLandMan GetHomelandMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HomeLandMan : null;
    }

    //家园系统---家园的数据管理
    public static UEHomeCellMan GetHomeCellMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HomeCellMan : null;
    }

    //家园系统---女仆的数据管理类
    public static UEHomeMaidMan GetHomeMaidMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HomeMaidMan : null;
    }

    //家园系统---装饰器
    public static UEHomeSuitMan GetHomeSuitMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HomeSuitMan : null;
    }

    //家具升级管理器
    public static UEHomeFunitureUpgradeMan GetHomeFunitureUpgradeMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HomeFunitureUpgradeMan : null;
    }

    //UI管理器
    public static UIManager GetUIMan()
    {
        return UIManager.Instance;
    }

    //当前游戏Tick时间
    public static uint GetTickTime()
    {
        SyraTix game = UEGlobal.GetGame();
        return game != null ? game.TickTime : 0u;
    }

    //当前真实Tick时间
    public static uint GetRealTickTime()
    {
        SyraTix game = UEGlobal.GetGame();
        return game != null ? game.RealTickTime : 0u;
    }

    //玩家自己的皮肤管理
    public static UEHostUserSkin GetUserSkin()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.UserSkin : null;
    }

    public static UEHostUserChatSkin GetUserChatSkin()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HostChatSkin : null;
    }

    //魂器法宝
    public static UEHostHorcrux GetHostHorcruxMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HorcruxMan : null;
    }

    //魂器法宝碎片
    public static UEHostHorcruxLattice GetHostHorcruxLatticeMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HorcruxLatticeMan : null;
    }

    public static UEPreviewPush GetPreviewPush()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.PreviewPush : null;
    }

    //记录当前的图形效果
    public static UEImageEffect GetCurImageEffect()
    {
        // The scene, the camera wrapper and the Unity camera must all exist, or null is returned.
        // The call has a side effect: when the camera object lacks a UEImageEffect one is added,
        // so repeated calls return the same component.
        if (BelraVex.BelraVexRoot.Scene != null && BelraVex.BelraVexRoot.UECamera != null && BelraVex.BelraVexRoot.UECamera.Camera != null)
        {
            UEImageEffect uEImageEffect = BelraVex.BelraVexRoot.UECamera.Camera.gameObject.GetComponent<UEImageEffect>();
            if (uEImageEffect == null)
            {
                uEImageEffect = BelraVex.BelraVexRoot.UECamera.Camera.gameObject.AddComponent<UEImageEffect>();
            }
            return uEImageEffect;
        }
        return null;
    }

    //弹出信息框
    public static void PopupMsgBox(DlgMsgBox.MB_STYLE type, string text,
        string tittle,
        DlgMsgBox.DelegateMsgBox msgBoxCallBack = null,
        object info1 = null, object info2 = null, object info3 = null, bool btnPosChange = false, bool isTopest = false, bool showImmediately = false)
    {
        // Delegates to the message box singleton with every argument unchanged; NotifyNetError and
        // NotifyGSError both reach the box through here.
        UEMsgBoxMan.Instance.PopupMsgBox(type, text, tittle, msgBoxCallBack, info1, info2, info3, btnPosChange, isTopest, showImmediately);
    }

    //寻路助手
    public static UEAutoMoveAgent GetAutoMoveAgent()
    {
        // Same null chain as the other host-user accessors, written as an early return.
        UEHostUser hostUser = UEGlobal.GetHostUser();
        if (hostUser == null)
        {
            return null;
        }
        return hostUser.AutoMoveAgent;
    }

    //主控任务管理器
    public static UEHostTask GetHostTaskMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.UserTask : null;
    }

    //任务UI管理器
    public static UETaskUIMan GetTaskUIMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.UITask : null;
    }

    //多人任务管理器
    public static UETaskMan GetTaskMan()
    {
        SyraTix game = UEGlobal.GetGame();
        return game != null ? game.TaskMan : null;
    }

    //Xml游戏ＵＩ配置管理器
    public static UEXmlConfigMan GetXmlConfigMan()
    {
        // The XML config manager comes from its own singleton. The client special conf, UI misc
        // conf, instance, price, weapon-enhance and charge lookups all read typed configs from it.
        return UEXmlConfigMan.GetInstance();
    }

    //客户端特殊配置
    public static UEClientSpecialConf GetClientSpecialConf()
    {
        if (UEGlobal.GetXmlConfigMan() != null)
        {
            // GetXmlConfigMan is called again for the read; a null manager yields null instead of
            // a config.
            return UEGlobal.GetXmlConfigMan().GetConfig<UEClientSpecialConf>(UEXmlConfigMan.ConfigType.UEClientSpecialConf);
        }
        return null;
    }
    //UI杂项配置
    public static UEUIMiscConf GetUIMiscConf()
    {
        if (UEGlobal.GetXmlConfigMan() != null)
        {
            return UEGlobal.GetXmlConfigMan().GetConfig<UEUIMiscConf>(UEXmlConfigMan.ConfigType.UIMiscConf);
        }
        return null;
    }
    //动作名缩写
    public static UEActionNames GetActionNames()
    {
        SyraTix game = UEGlobal.GetGame();
        return game != null ? game.ActionNames : null;
    }

    public static UEDialogMan GetDialogMan()
    {
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        // The dialog manager belongs to the run, unlike the UI manager, which is a process-wide
        // singleton.
        return gameRun != null ? gameRun.DialogMan : null;
    }

    //底层摄像机
    public static BelraVex.UECamera GetCamera()
    {
        BelraVex.UECamera uECamera = BelraVex.BelraVexRoot.UECamera;
        return uECamera;
    }

    //取得技能快捷栏中的技能
    public static UESkill GetActiveSkillID(int btnID = 0, int skillSetType = 0)
    {
        UESkill result = null;
        UEShortcutSet uEShortcutSet = null;
        // skillSetType 0 selects the normal shortcut set and 1 the changed set; any other value
        // leaves the set null and the result is null. A button that holds a non-skill shortcut
        // also yields null, because the as-cast fails.
        if (skillSetType == 0)
        {
            uEShortcutSet = UEShortcutMan.Get().GetNormalSCSet();
        }
        else
        {
            if (skillSetType == 1)
            {
                uEShortcutSet = UEShortcutMan.Get().GetChangedSCSet();
            }
        }
        UEShortcutBase shortcut = uEShortcutSet != null ? uEShortcutSet.GetShortcut(btnID, false) : null;
        UEShortcutSkill uEShortcutSkill = shortcut as UEShortcutSkill;
        if (uEShortcutSkill != null)
        {
            return uEShortcutSkill.GetSkill();
        }
        return result;
    }

    //设置阴影等级
    public static void SetShadowLv(int lv)
    {
        // The level is written to the config's SysSet first and then applied to the live world.
        // Each step is skipped when its target is missing, so calling this with no world loaded
        // still records the value in the config.
        UEWorld curWorld = UEGlobal.GetCurWorld();
        UEConfig config = UEGlobal.GetConfig();
        if (config != null)
        {
            config.SysSet.ShadowLevel = lv;
        }
        if (curWorld != null)
        {
            curWorld.SetShadowLv(lv);
        }
    }

    //摄像机控制管理器
    public static UECamCtrlMan GetCamCtrlMan()
    {
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        return gameRun != null ? gameRun.CamCtrlMan : null;
    }

    //玩家自己的聊天管理器
    public static UEChatMan GetChatMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.ChatMan : null;
    }

    //玩家自己的社交管理器
    public static UEFriendMan GetFriendMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.FriendMan : null;
    }

    //玩家自己的邮件管理器
    public static UEMailMan GetMailMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.MailMan : null;
    }

    //玩家自己的模型方案管理器
    public static UEDemoPlayerMan GetDemoPlayerMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.DemoPlayerMan : null;
    }

    //玩家自己的抽奖管理器
    public static UELottery GetLottery()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.LuckyDraw : null;
    }

    // 玩家自己的帮派管理器
    public static UELeagueMan GetLeagueMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.LeagueMan : null;
    }

    //玩家自己的元宝、金钱管理器
    public static UEHostTreasure GetHostTreasure()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HostTreasure : null;
    }

    //多人副本的队伍管理器
    public static UETeamMan GetTeamMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.TeamMan : null;
    }

    //玩家跨地图传送、询问传送管理器
    public static UEQuickGoto GetQuickGoto()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.QuickGoto : null;
    }

    ///////////////平台赛相关接口////////////////
    //玩家天梯赛管理器
    public static UEArenaMan GetArenaMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.ArenaMan : null;
    }

    //玩家战场管理器
    public static UEBattleMan GetBattleMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.BattleMan : null;
    }

    //玩家战场管理器
    public static UEChaorsWarMan GetChaorsWarMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.ChaorsWarMan : null;
    }

    //变身管理器
    public static UEPlayerTransformMan GetPlayerTransformMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.PlayerTransformMan : null;
    }

    //组队副本竞技场管理器
    public static UETeamDungeonMan GetTeamDungeonMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.TeamDungeonMan : null;
    }

    //血色竞技管理器
    public static UEBloodArenaMan GetBloodArenaMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.BloodArenaMan : null;
    }

    //取得VIP等级
    public static int GetHostVipLevel()
    {
        UEHostVip vipInfo = UEGlobal.GetVipInfo();
        return vipInfo != null ? vipInfo.VipLevel : 0;
    }

    public static UEHostVip GetVipInfo()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.VipInfo : null;
    }

    //推广功能管理器
    public static UeHostSpread GetSpreadInfo()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HostSpread : null;
    }

    //服务器列表管理器
    public static UEServerMan GetServerListMan()
    {
        // The server list lives on the login singleton rather than the game chain, so server
        // lookups work outside a run.
        UELogin login = UELogin.Get();
        return login != null ? login.ServerListMan : null;
    }

    //获取当前服务器名称
    public static string GetCurServerName()
    {
        string result = string.Empty;
        UEServerMan serverListMan = UEGlobal.GetServerListMan();
        // Returns an empty string when no server list exists or nothing is selected.
        if (null != serverListMan
            && null != serverListMan.SelectInfo)
        {
            result = serverListMan.SelectInfo.ServerName;
        }
        return result;
    }

    //根据角色ID获取角色名
    public static string GetPlayerName(long cid, bool autoGen = false)
    {
        // The host's own ID is checked first, so the host's name comes from the host player and
        // not the cache. Other IDs go to the player info cache, with autoGen passed through; null
        // comes back when no cache exists.
        if (cid == UEGlobal.GetHostPlayerID())
        {
            return UEGlobal.GetHostPlayerName();
        }

        if (null != UEGlobal.GetPlayerInfoCache())
        {
            return UEGlobal.GetPlayerInfoCache().GetPlayerName(cid, autoGen);
        }
        return null;
    }

    //根据指示信道和KEY，添加聊天信息
    public static void AddChannelMsgByKey(UENetDef.ChatChannel channel, string key, params object[] args)
    {
        // Empty keys are ignored. The key is translated first and the result is used as the format
        // string, so translated text may contain {0}-style placeholders filled from args. The
        // message is then added with the default sender fields.
        if (!string.IsNullOrEmpty(key))
        {
            string msg = string.Format(UEGlobal.GetString(key), args);
            UEGlobal.AddChatMessage(msg, channel, -1L, null, 0, 0, null, -1L, 0, -1);
        }
    }

    //添加聊天信息
    public static void AddChatMessage(string msg, UENetDef.ChatChannel channel,
        long idPlayer = -1L, string playerName = null,
        byte flag = 0, byte caste = 0, UEIvtrItem item = null,
        long time = -1L, int vip = 0, int chatSkinID = -1)
    {
        // Empty messages are dropped before any channel or sender checks.
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }

        // LOCAL channel messages are dropped unless the debug showLocalChat switch is on.
        if (!GetConfig().DebugSet.showLocalChat && channel == UENetDef.ChatChannel.LOCAL)
        {
            return;
        }


        //语音的，检查是否是自己发的
        if (idPlayer == UEGlobal.GetHostPlayerID())
        {
            // For messages whose sender is the host, the embedded URL is parsed. If it decodes as
            // a voice item the message is dropped here, so the host's own voice messages are not
            // added through this path. Other senders, and host messages without a voice URL, carry
            // on.
            string url = UEEditItemBase.GetUrl(msg);

            if (!string.IsNullOrEmpty(url))
            {
                UEEditItemType type = UEEditItemBase.UnserializeItemType(url);
                if (type == UEEditItemType.Voice)
                {
                    return;
                }
            }
        }
        // Passes every field to the static UEChatMan method with the trailing flag set to true.
        UEChatMan.AddChatMessage(msg, channel, idPlayer, playerName, flag, caste, item, time, vip, chatSkinID, true);
    }

    //添加之间聊天信息
    public static ChatMsg AddFriendChatMessage(string msg,
        MsgOrientation dir, long idPlayer = -1L, bool isLastSavedMsg = false
        , byte emotion = 0, UEIvtrItem item = null, long time = -1L
        , int vip = 0, int chatSkinID = -1)
    {
        // Empty messages produce null, so callers must handle a null ChatMsg.
        if (string.IsNullOrEmpty(msg))
        {
            return null;
        }
        return UEChatMan.AddFriendChatMessage(msg, dir, idPlayer, isLastSavedMsg, emotion, item, time, vip, chatSkinID);

    }

    /**@brief xml副本场景配置 */
    public static UEInstance GetInsanceConf()
    {
        // Instance (scene) table used by GetInstanceInfo and CheckChangeScene.
        return UEGlobal.GetXmlConfigMan().GetConfig<UEInstance>(UEXmlConfigMan.ConfigType.Instance);
    }

    public static InstanceInfo GetInstanceInfo(int instanceId)
    {
        UEInstance insanceConf = UEGlobal.GetInsanceConf();
        // Null when the table is missing or has no entry for the ID.
        return insanceConf != null ? insanceConf.GetInstanceInfo(instanceId) : null;
    }

    // 道具价格配置管理器
    public static UEItemPriceConf GetItemPriceConf()
    {
        return UEGlobal.GetXmlConfigMan().GetConfig<UEItemPriceConf>(UEXmlConfigMan.ConfigType.ItemPrice);
    }

    public static int GetItemPrice(int itemID)
    {
        // Without a price config, every item reads as price 0, cost type BIND_CASH (below) and max
        // count 0.
        int priceNum = 0;
        UEItemPriceConf conf = UEGlobal.GetItemPriceConf();
        if (null != conf)
        {
            priceNum = conf.GetPrice(itemID);
        }
        return priceNum;
    }

    public static UEItemPriceConf.CostType GetItemCostType(int itemID)
    {
        UEItemPriceConf.CostType costType = UEItemPriceConf.CostType.BIND_CASH;
        UEItemPriceConf conf = UEGlobal.GetItemPriceConf();
        if (null != conf)
        {
            costType = conf.GetCostType(itemID);
        }
        return costType;
    }

    public static int GetItemMaxCount(int itemID)
    {
        int maxcount = 0;
        UEItemPriceConf conf = UEGlobal.GetItemPriceConf();
        if (null != conf)
        {
            maxcount = conf.GetMaxCount(itemID);
        }
        return maxcount;
    }

    //武器强化配置管理器
    public static UEWeaponEnhanceConf.WeaponEnhanceSetting GetWeaponEnhanceSetting(int prof, int lv)
    {
        // Null when the weapon-enhance config is missing; otherwise it returns whatever the config
        // holds for that profession and level pair.
        UEWeaponEnhanceConf conf = UEGlobal.GetXmlConfigMan().GetConfig<UEWeaponEnhanceConf>(UEXmlConfigMan.ConfigType.WeaponEnhance);
        if (conf != null)
        {
            UEWeaponEnhanceConf.WeaponEnhanceSetting setting = conf.GetSettingByProfAndLv(prof, lv);
            return setting;
        }
        return null;
    }

    // 根据职业获取某个职业的某种武器的设置
    public static List<UEWeaponEnhanceConf.WeaponEnhanceSetting> GetProfWeaponEnhanceSetting(int prof)
    {
        UEWeaponEnhanceConf conf = UEGlobal.GetXmlConfigMan().GetConfig<UEWeaponEnhanceConf>(UEXmlConfigMan.ConfigType.WeaponEnhance);
        if (null != conf)
        {
            // Returns the config's list for the profession as-is; a missing config gives null
            // rather than an empty list.
            List<UEWeaponEnhanceConf.WeaponEnhanceSetting> enhanceSettings = conf.GetProfEnhanceSettings(prof);
            return enhanceSettings;
        }
        return null;
    }

    /// <summary>
    /// 检查名字是不是有屏蔽字
    /// </summary>
    public static bool CheckNameBadWords(string name)
    {
        // Returns true only when the name passes every check; a null or empty name counts as a
        // failure.
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        //检查名字中是否有空格，换行
        string unicodeRet = Regex.Match(name, @"[ \x0B\a\b\f\n\r\t%+%-%.%?%^]").Value; ;
        // Regex.Match returns only the first matching character, so the blank-name tip appears
        // only when that first hit is a space. For a name with a tab before a space, the tab is
        // found first and no tip is shown, but the name is still rejected just below. No match
        // leaves Value empty.
        if (unicodeRet == " ")
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("INVALID_NAME_BLANK"), DlgTipMan.MessageType.ERROR);
        }

        // Any matched whitespace, control or listed symbol character rejects the name.
        if (!string.IsNullOrEmpty(unicodeRet))
        {
            return false;
        }

        // Pulls out only the CJK ideographs, so a banned word split up by letters, digits or
        // symbols between its characters is still caught. For example, a two-character banned word
        // with an x between its characters fails Contains on the raw name but matches the
        // extracted text.
        string chineseText = UEGlobal.GetChinesseWorlds(name);

        //屏蔽名字
        List<string> badlist = UEGlobal.GetGame() != null ? UEGlobal.GetGame().LstBadNames : null;
        // Banned names are checked first, then banned words, each against both the raw name and
        // the extracted ideographs. Empty entries are skipped because Contains with an empty
        // string is always true and would reject every name.
        if (badlist != null && badlist.Count > 0)
        {
            for (int i = 0; i < badlist.Count; ++i)
            {
                if (string.IsNullOrEmpty(badlist[i]))
                {
                    continue;
                }
                if (name.Contains(badlist[i]))
                {
                    return false;
                }
                if (chineseText.Contains(badlist[i]))
                {
                    return false;
                }
            }
        }

        //检查屏蔽字
        badlist = GetGame() != null ? GetGame().LstBadWords : null;
        // The same local list variable is reused for the word list; the loop body matches the name
        // loop above.
        if (badlist != null && badlist.Count > 0)
        {
            for (int i = 0; i < badlist.Count; ++i)
            {
                if (string.IsNullOrEmpty(badlist[i]))
                {
                    continue;
                }
                if (name.Contains(badlist[i]))
                {
                    return false;
                }
                if (chineseText.Contains(badlist[i]))
                {
                    return false;
                }
            }
        }
        return true;
    }


    /// <summary>
    /// Concatenates every run of characters in U+4E00 to U+9FFF and drops everything else. For
    /// example, "a中1文" becomes "中文". IgnoreCase has no effect on these characters.
    /// </summary>
    private static string GetChinesseWorlds(string oriText)
    {
        //提取中文
        string chinesePattern = "[" + "\u4E00-\u9FFF" + "]+";
        MatchCollection chineseMatches = Regex.Matches(oriText, chinesePattern, RegexOptions.IgnoreCase);
        StringBuilder builder = new StringBuilder();
        foreach (Match chineseMatch in chineseMatches)
        {
            builder.Append(chineseMatch.Value);
        }
        return builder.ToString();
    }
    /// <summary>
    /// 热更新脚本检测屏蔽字
    /// </summary>
    public static string FilterBadWords(string input)
    {
        // Unlike CheckNameBadWords, this masks instead of rejecting: every character of a matched
        // banned word becomes '*' and the rest of the text is kept. Null comes back for empty
        // input, and also when removing newlines leaves nothing.
        if (string.IsNullOrEmpty(input))
        {
            return null;
        }

        input = UEUITools.RemoveNewLine(input);

        if (string.IsNullOrEmpty(input))
        {
            return null;
        }

        List<string> lstBadWords = UEGlobal.GetGame() != null ? UEGlobal.GetGame().LstBadWords : null;
        // With no banned-word list, the newline-stripped text is returned unmasked.
        if (lstBadWords == null || lstBadWords.Count <= 0)
        {
            return input;
        }

        // arrOri is the output buffer. Both passes write stars into it by position, which works
        // because every replacement below is exactly as long as the word it replaces, so the
        // lengths never change.
        char[] arrOri = input.ToCharArray();

        //提取中文
        char[] chineseChars = input.ToCharArray();
        List<char> chars = new List<char>();
        //中文位置列表
        List<int> listIndex = new List<int>();
        // This range ends at 0x9FBB, below the U+9FFF bound used by GetChinesseWorlds.
        // listIndex[k] records where the k-th extracted character sits in input.
        for (int i = 0; i < chineseChars.Length; i++)
        {
            if (chineseChars[i] >= 0x4E00 && chineseChars[i] <= 0x9FBB) //中文区码，开始和结束
            {
                chars.Add(chineseChars[i]); //中文字符
                listIndex.Add(i); //中文索引
            }
        }
        string chineseText = new string(chars.ToArray());

        string replaceStr = string.Empty;

        // Each banned word is tested against the original input, not the partly masked buffer, so
        // overlapping words all get masked and stars accumulate in arrOri across iterations.
        for (int i = 0; i < lstBadWords.Count; ++i)
        {
            if (string.IsNullOrEmpty(lstBadWords[i]))
            {
                continue;
            }

            //去除标点符号时的屏蔽字检测
            if (input.Contains(lstBadWords[i]))
            {
                replaceStr = string.Empty;
                for (int j = 0; j < lstBadWords[i].Length; j++)
                {
                    replaceStr += "*";
                }
                // Replace puts in a run of stars exactly as long as the word, so position z in
                // replaceStr is position z in input, and each '*' is copied to arrOri. Stars
                // already present in the input are copied too, which leaves them as they were.
                replaceStr = input.Replace(lstBadWords[i], replaceStr);


                for (int z = 0; z < replaceStr.Length; z++)
                {
                    if (replaceStr[z] == '*')
                    {
                        arrOri[z] = '*';
                    }
                }
            }

            //单纯的中文的屏蔽字检测
            if (chineseText.Contains(lstBadWords[i]))
            {
                replaceStr = string.Empty;
                for (int j = 0; j < lstBadWords[i].Length; j++)
                {
                    replaceStr += "*";
                }
                // Here positions refer to chineseText, so each starred index z is mapped back
                // through listIndex. For example, input "中a文" with banned word "中文": chineseText
                // is "中文", listIndex is [0, 2], the replacement gives "**", and arrOri becomes
                // "*a*".
                replaceStr = chineseText.Replace(lstBadWords[i], replaceStr);
                for (int z = 0; z < replaceStr.Length; z++)
                {
                    if (replaceStr[z] == '*')
                    {
                        // Both bounds checks keep the mapped index inside listIndex and arrOri
                        // before writing.
                        if (z < listIndex.Count)
                        {
                            int index = listIndex[z];
                            if (index < arrOri.Length)
                            {
                                arrOri[index] = '*';
                            }
                        }
                    }
                }
            }
        }

        return new string(arrOri);
    }

    //是否是假赏金任务
    public static bool IsFakeBountyTask(uint taskID)
    {
        // The fake list is loaded once and then reused; a null result is retried on the next call.
        if (bountyFakeData == null)
            bountyFakeData = UIDataUtil.GetLstBountyTaskFake();

        if (bountyFakeData != null)
        {
            for (int i = 0; i < bountyFakeData.Count; ++i)
            {
                // taskID is cast to int to compare with the table's int taskId. The scan is linear
                // and returns on the first match.
                if (bountyFakeData[i].taskId == (int)taskID)
                    return true;
            }
        }
        return false;
    }

    //获取机器人对象
    public static UERobot GetRobot()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        if (hostUser != null)
        {
            return hostUser.Robot;
        }
        return null;
    }

    //查询当前脱机挂是否开启
    public static bool IsRobotRunning()
    {
        UERobot robot = GetRobot();
        if (null != robot)
        {
            // Reports false whenever there is no host user or no robot object.
            return robot.IsRunning();
        }
        return false;
    }

    //取得角色管理器
    public static UELatestGame GetLatestGame()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.LatestGame : null;
    }

    //取得玩家自己加入的帮派
    public static UELeague GetHostLeague()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        return hostPlayer != null ? hostPlayer.GetLeague() : null;
    }

    //判断游戏摄像机是否是2D模式
    public static bool IsCamGame2DMode()
    {
        SyraTixCamCtrl cam = null;
        if (UEGlobal.GetCamCtrlMan() != null)
        {
            cam = UEGlobal.GetCamCtrlMan().GetCurCtrlAsGame();
        }

        // The config flag is read only when the current camera controller is the game camera. Any
        // other controller, or a missing camera control manager, reports false.
        if (cam != null)
        {
            return UEGlobal.GetGame().Config.GameSet.isGameCam2DMode;
        }
        return false;
    }

    // 获取玩家等级用于任务脚本
    public static int GetPlayerLevel()
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        // Returns -1 when no host exists, whereas GetHostPlayerLevel returns 0 in that case, so
        // scripts can tell a missing player from a level.
        if (player == null)
            return -1;
        return player.Level;
    }
    //掐架系统，取得角色属性
    public static UEHostDef.HostProp GetHostProp()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        return hostPlayer != null ? hostPlayer.ExtProp : null;
    }

    //取得快捷操作管理器
    public static UEQuickActionMan GetQuickActionMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.QuickActionMan : null;
    }

    //取得星芒提示系统
    public static UERedPointMan GetRedPointMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.RedPointMan : null;
    }
    //取得红包系统
    public static UERedPacketMan GetRedPacketMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.RedPacketMan : null;
    }

    //取得超链接消息处理系统
    public static UELinkOperateMan GetLinkOperateMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.LinkOperateMan : null;
    }

    //获取经验补偿管理器
    public static UEExpCompensationMan GetExpCompensation()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.ExpCompensation : null;
    }

    //获取主角赏金级别
    public static int GetHostAdventureLv()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            // Adventure level is read from the reputation slot. It drives the bounty task
            // selection below and CanChangeBranch, and it reads 0 without a host.
            return hostPlayer.GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_ADVENTURE_LEVEL);
        }
        return 0;
    }
    //获取主角勇者贡献度
    public static int GetHostUsingContribute()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            return hostPlayer.GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_CONTRIBUTION);
        }
        return 0;
    }
    //获取赏金任务完成状态
    public static string GetBountyTaskFinishState()
    {
        // Task selection: fake-table tasks whose adventureLV equals the host's adventure level. If
        // none match, or that table is missing, every task in the regular bounty table is used
        // instead.
        List<uint> bountyTaskIDList = new List<uint>();

        //根据玩家的赏金等级来查表寻找赏金任务ID列表，再找出任务管理器中的任务
        int lv = UEGlobal.GetHostAdventureLv();
        List<UIDataBountyTaskFake> fakeTask = UIDataUtil.GetLstBountyTaskFake();
        if (fakeTask != null)
        {
            for (int i = 0; i < fakeTask.Count; ++i)
            {
                if (fakeTask[i].adventureLV == lv)
                {
                    bountyTaskIDList.Add((uint)fakeTask[i].taskId);
                }
            }
        }
        if (bountyTaskIDList.Count < 1)
        {
            List<UIDataBountyTask> bountyTask = UIDataUtil.GetLstBountyTask();
            if (bountyTask != null)
            {
                for (int i = 0; i < bountyTask.Count; ++i)
                {
                    bountyTaskIDList.Add((uint)bountyTask[i].taskID);
                }
            }
        }

        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
        if (null != hostTaskMan)
        {
            int currFinishNum = 0;
            for (int i = 0; i < bountyTaskIDList.Count; ++i)
            {
                // An ID counts when IsTaskComplete reports it done with argument 1.
                if (hostTaskMan.IsTaskComplete(bountyTaskIDList[i], 1))
                {
                    ++currFinishNum;
                }
            }
            // For example, 2 of 5 done gives "2/5". Without a task manager the result is an empty
            // string, not "0/N".
            return currFinishNum.ToString() + '/' + bountyTaskIDList.Count.ToString();
        }
        return string.Empty;
    }

    //获取赏金任务是否都完成
    public static bool IsBountyTaskFinished()
    {
        // Uses the same task selection as GetBountyTaskFinishState; keep the two in step when
        // changing either.
        List<uint> bountyTaskIDList = new List<uint>();

        //根据玩家的赏金等级来查表寻找赏金任务ID列表，再找出任务管理器中的任务
        int lv = UEGlobal.GetHostAdventureLv();
        List<UIDataBountyTaskFake> fakeTask = UIDataUtil.GetLstBountyTaskFake();
        if (fakeTask != null)
        {
            for (int i = 0; i < fakeTask.Count; ++i)
            {
                if (fakeTask[i].adventureLV == lv)
                {
                    bountyTaskIDList.Add((uint)fakeTask[i].taskId);
                }
            }
        }
        if (bountyTaskIDList.Count < 1)
        {
            List<UIDataBountyTask> bountyTask = UIDataUtil.GetLstBountyTask();
            if (bountyTask != null)
            {
                for (int i = 0; i < bountyTask.Count; ++i)
                {
                    bountyTaskIDList.Add((uint)bountyTask[i].taskID);
                }
            }
        }

        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
        if (null != hostTaskMan)
        {
            int currFinishNum = 0;
            for (int i = 0; i < bountyTaskIDList.Count; ++i)
            {
                if (hostTaskMan.IsTaskComplete(bountyTaskIDList[i], 1))
                {
                    ++currFinishNum;
                }
            }
            // An empty selection gives 0 >= 0 and so reports true; without a task manager it
            // reports false.
            return currFinishNum >= bountyTaskIDList.Count ? true : false;
        }
        return false;
    }

    //获取本日冒险等级完成、开启情况
    public static int[] GetAdventureLVFinishedStates()
    {
        //int[逻辑一， 逻辑二， 逻辑三]
        //逻辑一：困难任务已完成
        //逻辑二：简单任务已完成，困难任务未完成
        //逻辑三：简单任务和困难任务都未完成
        int[] result = new int[3];
        for (int i = 0; i < result.Length; ++i)
        {
            result[i] = 0;
        }
        //获取配置
        List<UIDataAdventure> adventure = UIDataUtil.GetLstAdventure();
        if (null == adventure)
        {
            // All three counts stay 0 when the adventure table or the task manager is missing.
            return result;
        }
        //获取任务管理器
        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
        if (null == hostTaskMan)
        {
            return result;
        }
        //检查情况
        for (int i = 0; i < adventure.Count; ++i)
        {
            // Each table entry lands in exactly one slot: a completed hard task wins whatever the
            // simple task's state, then simple only, then neither. The three counts therefore sum
            // to adventure.Count; for example, entries (hard done), (simple done) and (none) give
            // [1, 1, 1].
            bool simpleFinished = hostTaskMan.IsTaskComplete((uint)adventure[i].simple_id, 1);
            bool hardFinished = hostTaskMan.IsTaskComplete((uint)adventure[i].hard_id, 1);
            if (hardFinished)
            {
                result[0]++;
            }
            else
            {
                if (simpleFinished)
                {
                    result[1]++;
                }
                else
                {
                    result[2]++;
                }
            }
        }
        return result;
    }

    public static UIAtlasMan GetAtlasMan()
    {
        return UIAtlasMan.Instance;
    }

    //检测
    public static string GetHostMatsterStr(int branch)
    {
        string result = string.Empty;

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        // Branch must be a valid index into the master array; a missing host, missing props or an
        // out-of-range branch gives an empty string.
        if (hostPlayer != null && hostPlayer.ExtProp != null
            && hostPlayer.ExtProp.master != null
            && branch < hostPlayer.ExtProp.master.Length
            && branch >= 0)
        {
            return GetMasterOrResistString(hostPlayer.ExtProp.master[branch]);
        }
        return result;
    }

    //检测
    public static string GetHostResistStr(int branch)
    {
        string result = string.Empty;

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        // Same guards as GetHostMatsterStr, applied to the resist array.
        if (hostPlayer != null && hostPlayer.ExtProp != null
            && hostPlayer.ExtProp.resist != null
            && branch < hostPlayer.ExtProp.resist.Length
            && branch >= 0)
        {
            return GetMasterOrResistString(hostPlayer.ExtProp.resist[branch]);
        }
        return result;
    }

    // 将服务器数值根据策划配置转换为百分比字符串
    public static string GetMasterOrResistString(int val)
    {
        // Formats the float from GetMasterOrResistFloat with a trailing percent sign; for example,
        // 200 becomes "10%".
        return GetMasterOrResistFloat(val) + "%";
    }


    // 将服务器数值根据策划配置转换为百分比float
    public static float GetMasterOrResistFloat(int val)
    {
        //转换为万分比
        val *= 100;

        // The net effect is val * 0.05: an int multiply by 100, then a float scale. For example,
        // 200 becomes 20000 and then 10.0. Math.Round to four decimals trims float noise before
        // display.
        float result = val * 0.0005f;
        float resultround = (float)Math.Round(result, 4);

        return resultround;
    }

    //是否是主抗属性判断
    public static bool IsMasterOrResist(int index)
    {
        //暴击对抗	20
        //闪避对抗	21
        //战意对抗	22
        //附加BUFF对抗	23
        //招架对抗	24
        //抗魔	25
        //拉("地震")对抗	26
        //定身对抗	27
        //沉默对抗	28
        //减速对抗	29
        //名刀加成百分比 62
        //名刀减伤百分比 63
        //抗系属性	Resist74	玩家的抗系属性	装备
        //抗系属性	Resist75	玩家的抗系属性	装备
        //抗系属性	Resist76	玩家的抗系属性	装备
        //抗系属性	Resist77	玩家的抗系属性	装备
        if (index >= 20 && index <= 29)
        {
            // Three inclusive ranges: 20 to 29, 62 to 63 and 74 to 77. For example, 25 and 63 are
            // true, while 30 and 64 are false.
            return true;
        }
        if (index >= 62 && index <= 63)
        {
            return true;
        }
        if (index >= 74 && index <= 77)
        {
            return true;
        }
        return false;
    }

    //平台(赛事)相关数据
    public static void ClearAllPlatformInfo()
    {
        //清除组队副本竞技场
        UETeamDungeonMan uETeamDungeonMan = UEGlobal.GetTeamDungeonMan();
        // Each of the four managers is cleared on its own if present; a missing one does not stop
        // the others.
        if (uETeamDungeonMan != null)
        {
            uETeamDungeonMan.ClearAllInfo();
        }
        //积分赛
        UEArenaMan uEArenaMan = UEGlobal.GetArenaMan();
        if (uEArenaMan != null)
        {
            uEArenaMan.ClearAllInfo();
        }
        //血色竞技
        UEBloodArenaMan uEBloodArenaMan = UEGlobal.GetBloodArenaMan();
        if (uEBloodArenaMan != null)
        {
            uEBloodArenaMan.ClearAllInfo();
        }
        //MOBA
        UEPlayerTransformMan uEPlayerTransformMan = UEGlobal.GetPlayerTransformMan();
        if (uEPlayerTransformMan != null)
        {
            uEPlayerTransformMan.ClearAllInfo();
        }
    }

    //获取UITarget
    public static DlgTarget GetCurTargetUI()
    {
        // Null when the UI manager, the target dialog or its current target is missing.
        if (UEGlobal.GetUIMan() != null)//误删，导致游戏中找不到ui报错
        {
            DlgTargetMain dialog = UEGlobal.GetUIMan().GetDialog<DlgTargetMain>();
            if (dialog != null)
            {
                return dialog.GetCurTarget();
            }
        }
        return null;
    }

    //获取提示弹出系统
    public static UETipTweenMan GetTipTweenMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.TipTweenMan : null;
    }

    //判断游戏Session状态是否已经进入游戏
    public static bool IsSessionGameState()
    {
        UESession session = UEGlobal.GetSession();
        // False without a session; otherwise the session decides.
        return session != null && session.IsSessionGameState();
    }

    //根据角色ID 查询OK 或Cancel， 判断是否在本地黑名单中
    public static bool IsInBlackList(long playerID)
    {
        // Only IDs classed as player IDs reach the blacklist; NPC and other IDs are never reported
        // as blacklisted.
        if (UENetDef.IsPlayerID(playerID))
        {
            UEFriendMan friendMan = UEGlobal.GetFriendMan();
            return friendMan != null ? friendMan.IsInBlackList(playerID) : false;
        }
        return false;
    }

    public static UEAuctionMan GetAuctionMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.AuctionMan : null;
    }

    public static UEWelfareMan GetWelfareMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.WelfareMan : null;
    }

    //获取活动管理
    public static UEActivityMan GetActivityMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.ActivityMan : null;
    }

    public static UELeagueActivityMan GetLeagueActivityMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.LeagueActivityMan : null;
    }

    public static UESceneInfoMan GetSceneInfoMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.SceneInfoMan : null;
    }

    public static UEPlayerInfoCache GetPlayerInfoCache()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.PlayerInfoCache : null;
    }

    //帮助教学管理
    public static UEHelpHintMan GetHelpHintMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HelpHintMan : null;
    }
    //挂机系统
    public static UEHangUpTick GetUEHangUpTick()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HangupTick : null;
    }

    //获取称号管理器
    public static UETitleMan GetTitleMan()
    {
        return UETitleMan.Get();
    }

    //战力系统
    public static UEFightPowerMan GetFightPowerMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.FightPower : null;
    }


    public static void ExitGame()
    {
        BelraVex.UELogMan.LogMsg("ExitGame!!!!", BelraVex.LoggerFile.LF_DEFAULT);
        // Finds the root object by name and destroys it at once, which also destroys everything
        // under it. The method does not quit the application itself.
        GameObject mainFrameGo = GameObject.Find("MainFramework");
        if (null != mainFrameGo)
        {
            GameObject.DestroyImmediate(mainFrameGo);
            BelraVex.UELogMan.LogError("Mainframe is null!", BelraVex.LoggerFile.LF_DEFAULT);
        }
        else
        {
            BelraVex.UELogMan.LogError("Can not find MainFramework obj!", BelraVex.LoggerFile.LF_DEFAULT);
        }
    }

    //判断是否使用渠道SDK
    public static bool IsUseChannelSDK()
    {
        // ForceNoSDK overrides everything. Otherwise the SDK is used for any GameID at or above
        // UE1_GAME in the enum's numeric order.
        if (UEPlatform.Platform.ForceNoSDK)
            return false;

        return UEPlatform.Platform.GameID >= UEPlatform.LaunchGameID.UE1_GAME;
    }

    //回登陆界面
    public static void BackToLogin()
    {
        // The login state is reset to LOGIN_INIT before the relogin request is issued.
        UELogin.Get().SetLoginState(UELogin.LOG_STATE.LOGIN_INIT);

        UEC2SDlv.ReLogin(false);
    }

    public static bool IsLimited(int limitId)
    {
        // An ID with no limit entry gives a null config, which counts as not limited.
        UIDataGeneralLimit generalLimit = UIDataUtil.GetGeneralLimit(limitId);
        return IsLimited(generalLimit);
    }

    public static bool IsLimited(UIDataGeneralLimit limitConfig)
    {
        if (limitConfig == null) return false;
        // Checks run in order (level, task, adventure level) and the first failing one returns
        // true. Without a host player the level reads 0, so any limitLv above 0 counts as limited;
        // for example, limitLv 10 with host level 9 is limited. A zero limitTask or
        // limitAdventureLevel skips that check.
        if (limitConfig.limitLv > GetHostPlayerLevel())
            return true;
        if (limitConfig.limitTask != 0 && GetHostTaskMan() != null)
        {
            if (!GetHostTaskMan().IsTaskComplete((uint)limitConfig.limitTask, 1))
                return true;
        }

        if (GetHostPlayer() != null && limitConfig.limitAdventureLevel > 0)
        {
            int advanceLevel = GetHostPlayer().GetReputaionByIndex(
                    UEHostDef.ReputationIndex.PLAYER_REPU_ADVENTURE_LEVEL);
            if (limitConfig.limitAdventureLevel > advanceLevel)
                return true;
        }

        return false;
    }

    public static string GetLimitedErrorTip(int limitId)
    {
        string ret = "";
        List<UIDataUnLock> unLocklist = UIDataUtil.GetLstUnLock();
        // Scans the whole unlock table without stopping, so when several rows share limitId the
        // last row's tip wins; no match returns an empty string.
        for (int i = 0; i < unLocklist.Count; ++i)
        {
            if (unLocklist[i].limitId == limitId)
            {
                ret = unLocklist[i].errorTip;
            }
        }
        return ret;
    }

    // 购买商品
    public static void BuyItem(string itemId)
    {
        // Every failed precondition returns silently with no tip: no welfare manager, unknown
        // item, active card, or missing session, host or treasure.
        UEWelfareMan welfareMan = GetWelfareMan();
        if (welfareMan == null)
        {
            return;
        }
        UEChargeConf.ItemConf itemData = null;

        //查找表
        UEChargeConf xmlChargeConfig = UEGlobal.GetXmlConfigMan().GetConfig<UEChargeConf>(UEXmlConfigMan.ConfigType.Charge);
        if (xmlChargeConfig != null)
        {
            itemData = xmlChargeConfig.GetChargeItemData(itemId);
        }

        if (itemData == null)
        {
            return;
        }

        //首先检查月卡是否还在有效期内，如果在则无法继续购买
        UEWelfareActivity activty = welfareMan.GetActivityByID(itemData.activityID) as UEWelfareActivity;
        // When the item's activity is running and reports zero or more days left, the purchase is
        // blocked; a negative day count lets it through.
        if (activty != null && activty.GetState() == UEWelfareBase.ActivityState.Doing)
        {
            int cardLeftDay = activty.GetCardLeftDays();
            if (cardLeftDay >= 0)
            {
                return;
            }
        }

        if (UEGlobal.GetSession() == null || UEGlobal.GetHostPlayer() == null || UEGlobal.GetHostTreasure() == null)
        {
            return;
        }

        //Integrate SDK
        SDKMan.GetInstance().ReportEvent(itemData.reportID);

        // With the debug showID switch on, the item ID being bought is shown as a tip.
        if (UEGlobal.GetConfig().DebugSet.showID)
        {
            ShowNotify("try to buy " + itemId, DlgTipMan.MessageType.ERROR);
        }

        // The SDK event report above fires even when no channel SDK is in use, but the purchase
        // itself is sent only through the SDK; with IsUseChannelSDK false, nothing more happens.
        if (UEGlobal.IsUseChannelSDK())
        {
            // Zone is the current server's cluster ID, user is the character ID and balance is the
            // host's Cash; all are sent as strings along with the item fields from the charge
            // config.
            string zoneId = UEGlobal.GetSession().curSever.ServerClusterId.ToString();
            string userId = UEGlobal.GetSession().CharacterID.ToString();
            string balance = UEGlobal.GetHostTreasure().Cash.ToString();// 总余额
            string balancename = UEGlobal.GetString("CASH");// 总余额的称呼

            SDKMan.GetInstance().Purchase(userId, zoneId, itemData.itemID, itemData.itemName, itemData.itemDes, itemData.itemPrice, itemData.cashAdd, balancename, itemData.priceRate, balance);
        }
    }

    public static bool IsServerCentral()
    {
        SyraTix game = UEGlobal.GetGame();
        if (game != null)
        {
            // Only the two online types that route to the central server count; any other type, or
            // no game, is false.
            if (game.OnlineType == SyraTix.ONLINE_TYPE.CS_TO_CENTRALCS || game.OnlineType == SyraTix.ONLINE_TYPE.DIRECT_TO_CENTRAILCS)
                return true;
            else
                return false;

        }
        return false;
    }

    /** @brief 是否是自己帮派占有 */
    public static bool DoLeagueOwnMap(long leagueID)
    {
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        if (null != gameRun)
        {
            // Returns true on the first map entry whose occupying league matches; with no run it
            // returns false.
            foreach (var val in gameRun.MapIDLeagugeOccupationID)
            {
                if (val.Value.league_id == leagueID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //停止录音
    public static void StopRecordVoice()
    {
        DlgMainSendVoice dlgMainSendVoice = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
        if (dlgMainSendVoice != null)
        {
            dlgMainSendVoice.StopRecording();
        }
        DlgChatInput dlgChatInput = UEGlobal.GetUIMan().GetDialog<DlgChatInput>();
        if (dlgChatInput != null)
        {
            dlgChatInput.StopRecording();
        }
    }
    //获取地图对应的帮派名称
    public static string GetOccupationLeagueName(int MapId)
    {
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        GNET.Rpcdata.MapOwnerLeague mapOwnerLeague;
        if (null != gameRun && gameRun.MapIDLeagugeOccupationID != null && gameRun.MapIDLeagugeOccupationID.TryGetValue(MapId, out mapOwnerLeague)
            && mapOwnerLeague != null)
        {
            // The league name is decoded with getString("UNICODE"); null when the map has no entry
            // or no run exists.
            return mapOwnerLeague.league_name.getString("UNICODE");
        }

        return null;
    }

    //获取地图对应的帮派ID
    public static long GetOccupationLeagueID(int MapId)
    {
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        GNET.Rpcdata.MapOwnerLeague mapOwnerLeague;
        if (null != gameRun && gameRun.MapIDLeagugeOccupationID != null && gameRun.MapIDLeagugeOccupationID.TryGetValue(MapId, out mapOwnerLeague)
            && mapOwnerLeague != null)
        {
            // Returns 0 when the map has no owning league or no run exists.
            return mapOwnerLeague.league_id;
        }
        return 0;
    }

    //查询这个帮派是否在占领地图
    public static bool IsLeagueOccupation(long leagueId)
    {
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        if (null != gameRun && gameRun.MapIDLeagugeOccupationID != null)
        {
            // Null entries are skipped; true on the first entry whose league matches.
            foreach (var val in gameRun.MapIDLeagugeOccupationID)
            {
                if (null != val.Value)
                {
                    if (val.Value.league_id == leagueId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    //判断是不是低端设备
    public static bool IsLowLevelDevice()
    {
        if (UEMainFrame.GetResourceLoadLevel() == UEngine.ResLoadLevel.Low) return true;
        return false;
    }
    /// <summary>
    /// 未获得神器问题，可转换分支功能是否提前
    /// </summary>
    public static bool CanChangeBranch()
    {
        // Allowed once the host's adventure level reaches 3; without a host the level reads 0, so
        // this is false.
        return UEGlobal.GetHostAdventureLv() >= 3;
    }
    /// <summary>
    /// call back that return a actual asset which may not exist
    /// </summary>
    public static bool GetUIAsset(string resPath, System.Action<string, object> callback, bool ignoreSetting = false)
    {
        // When CanLoadAsset refuses, the callback is still invoked at once with a null asset so UI
        // code can continue, and false is returned. Otherwise a localized variant of the path is
        // preferred when the resource manager has it, with the given path as the fallback.
        if (!CanLoadAsset(resPath, ignoreSetting))
        {
            if (callback != null) callback(resPath, null);
            return false;
        }
        string localizedPath = UELanguage.Get().GetLocalizeFilePath(resPath);
        if(BelraVex.BelraVexRoot.ResMgr.HasAsset(localizedPath))
            return UEUITools.GetAsset(localizedPath, callback);
        return UEUITools.GetAsset(resPath, callback);
    }

    private static bool CanLoadAsset(string resPath, bool ignoreSetting = false)
    {
        // Restriction applies only to paths starting with TEXTURES_PATH, when ignoreSetting is
        // false, a config exists, IsLoadUITexture is off and a whitelist exists. Every other path
        // is allowed.
        if (!string.IsNullOrEmpty(resPath) && resPath.StartsWith(TEXTURES_PATH) && !ignoreSetting && UEGlobal.GetConfig() != null
            && !UEGlobal.GetConfig().SysSet.IsLoadUITexture && DetailSetting.ConstTextures != null)
        {
            for (int i = 0; i < DetailSetting.ConstTextures.Count; i++)
            {
                // The whitelist match is by substring: an entry that contains resPath allows it,
                // so a path that is part of a longer entry passes.
                if (!string.IsNullOrEmpty(DetailSetting.ConstTextures[i]) && DetailSetting.ConstTextures[i].Contains(resPath))
                {
                    return true;
                }
            }
            return false;
        }
        return true;
    }


    public static bool CanLoadUIModel(UEConfig.UIModelID modelID)
    {
        // A model is blocked only when its ID indexes into IsLoadUIModels and that flag is false;
        // a missing config, a missing array or an out-of-range ID all allow loading.
        if (UEGlobal.GetConfig() != null && (int)modelID >= 0 && UEGlobal.GetConfig().SysSet.IsLoadUIModels != null
            && (int)modelID < UEGlobal.GetConfig().SysSet.IsLoadUIModels.Length
            && !UEGlobal.GetConfig().SysSet.IsLoadUIModels[(int)modelID])
        {
            return false;
        }
        return true;
    }

    public static bool AddUIEffect(string name, UnityEngine.Transform parent, DelegateAddEffect callback = null, object param = null, int depth = -1)
    {
        if (CanLoadEffect(name))
        {
            (UEGlobal.GetUIMan() as UIManager).AddEffect(name, parent, callback, param, depth);
            return true;
        }
        // When the effect is blocked, the callback still receives a UIEffect built from the same
        // arguments, so code waiting for the effect runs on; false tells the caller nothing was
        // added.
        if (callback != null) callback(new UIEffect(name, parent, callback, param, depth));
        return false;
    }
    public static BelraVex.UEEffect AddSceneEffect(BelraVex.EffectParam param)
    {
        // Null when param is null or the effect is blocked; otherwise the scene's own result is
        // returned.
        if (param != null && CanLoadEffect(param.Name))
        {
            return BelraVex.UEScene.AddSceneEffect(param);
        }

        return null;
    }
    /// <summary>
    /// 添加实体特效
    /// </summary>
    public static long AddEntityEffect(BelraVex.UEActorEntity entity, BelraVex.EffectParam param)
    {
        // Returns -1 when the entity is null or the effect is blocked; otherwise the entity's own
        // return value.
        if (entity != null && CanLoadEffect(param.Name))
        {
            return entity.AddEffect(param);
        }
        return -1;
    }


    private static bool CanLoadEffect(string name)
    {
        // Names that are not found in EffectList give index -1 and are always allowed.
        int index = GetEffectIndex(name);
        if (index >= 0)
        {
            if (!CanLoadEffectByIndex(index))
                return false;
        }
        return true;
    }

    private static int GetEffectIndex(string name)
    {
        if (string.IsNullOrEmpty(name))
            return -1;
        if (DetailSetting.EffectList != null)
        {
            // The first entry containing the name wins, by substring, and its position is the
            // index into IsLoadEffects, so the two lists must stay in the same order.
            for (int i = 0; i < DetailSetting.EffectList.Count; i++)
            {
                if (!string.IsNullOrEmpty(DetailSetting.EffectList[i]) && DetailSetting.EffectList[i].Contains(name))
                {
                    return i;
                }
            }
        }
        return -1;
    }


    private static bool CanLoadEffectByIndex(int effectIndex)
    {
        // Blocked only when the index is inside IsLoadEffects and that flag is false; a missing
        // config or array allows loading.
        if (UEGlobal.GetConfig() != null && effectIndex >= 0 && UEGlobal.GetConfig().SysSet.IsLoadEffects != null
            && effectIndex < UEGlobal.GetConfig().SysSet.IsLoadEffects.Length
            && !UEGlobal.GetConfig().SysSet.IsLoadEffects[effectIndex])
        {
            return false;
        }
        return true;
    }

    public static Color32 GetLeagueNameColor(long LeagueId)
    {
        // Color index 0 for a league that occupies no map, 1 for the league holding the map at
        // CLAN_PVP_OCCUPIED_MAP_ID, and 2 for a league holding any other map.
        if (UEGlobal.IsLeagueOccupation(LeagueId))
        {
            if (UEGlobal.GetOccupationLeagueID((int)AOE_COMMON.CLAN_PVP_OCCUPIED_MAP_ID) ==
                LeagueId)
            {
                return UEUtility.GetLeagueNameColor(1);
            }
            else
                return UEUtility.GetLeagueNameColor(2);
        }
        else
            return UEUtility.GetLeagueNameColor(0);
    }

    //获取帮派首领userdata
    public static UELeagueBossMan GetLeagueBossMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.LeagueBossMan : null;
    }

    //获取祭坛userdata
    public static UESacrificeMan GetSacrificeMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.SacrificeMan : null;
    }

    //技能鲜血吸取管理
    public static UESkillBloodMan GetSkillBloodMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.SkillBloodMan : null;
    }
    //技能噬魂管理
    public static UESkillLeagueMan GetSkillLeagueMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.SkillLeagueMan : null;
    }

    //获取玩家自己的情缘系统信息
    public static UEHostMarry GetHostMerry()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.HostMarry : null;
    }

    //取得PK观战管理器
    public static UEPKWatchMan GetPKWatchMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.PKWatchMan : null;
    }

    //登出请参考 UELogic.UESession.LogOut 定义
    //离线挂机需求 需要退回到角色选择界面
    public static void LogOut(UENetDef.LOGOUT_TYPE type, bool offlineRobot = false)
    {
        //清空指令缓冲, 否则回到登录画面还会执行进入游戏的指令
        UEC2SCmd.GetCmdCache().RemoveAllCmds();

        // BACKLOGIN is the result for any logout type the switch does not handle. The command
        // cache was already emptied above, before this choice.
        UEMainFrame.LOGOUT_TYPE logoutType = UEMainFrame.LOGOUT_TYPE.BACKLOGIN;
        switch (type)
        {
            //客户端强制需要退出游戏
            case UENetDef.LOGOUT_TYPE.LOGOUT_CLIENT_FORCE:
                UESession session = UEGlobal.GetSession();
                if (session != null)
                {
                    session.Close();
                }
                // A forced client logout closes the session before the frame logs out, and ends in
                // EXIT.
                logoutType = UEMainFrame.LOGOUT_TYPE.EXIT;
                break;

            //返回到角色选择界面
            case UENetDef.LOGOUT_TYPE.LOGOUT_HALF:
                //如果正在切线路途中，则不需要返回角色选择界面（进入服务器请求）
                if (GetServerListMan().ChangeLine)
                    return;
                // Reached only when no line change is in progress. During a line change the method
                // returns above without calling LogoutGame, resetting line info or clearing
                // occupation data.
                logoutType = UEMainFrame.LOGOUT_TYPE.RESELROLE;
                break;

            // 完全退出游戏，返回登录启动界面
            case UENetDef.LOGOUT_TYPE.LOGOUT_FULL:
                UESession session2 = UEGlobal.GetSession();
                if (session2 != null)
                {
                    session2.Close();
                }

                // DATAMIGRATE is chosen only when the district allows binding a third-party
                // account and this is not an offline-robot logout; otherwise a full logout ends in
                // EXIT.
                if (UEDistrictConf.CanBindThirdPartyAccount() && !offlineRobot)
                {
                    logoutType = UEMainFrame.LOGOUT_TYPE.DATAMIGRATE;
                }
                else
                    logoutType = UEMainFrame.LOGOUT_TYPE.EXIT;

                break;
        }
        // After the frame logs out, the line-change info is reset and the map occupation table is
        // cleared, so occupation data does not carry over into the next session.
        UEMainFrame.Get().LogoutGame(logoutType);
        GetServerListMan().ResetChangeLineInfo();//恢复服务器组管理器中的切线信息，以防切线失败导致信息被长久保存
        SyraTixRun gameRun = GetGameRun();
        if (gameRun != null)//不再依赖地图，退出游戏清空地图数据
        {
            if (gameRun.MapIDLeagugeOccupationID != null)
            {
                gameRun.MapIDLeagugeOccupationID.Clear();
            }
        }
    }

    /** 取随机属性管理器 */
    public static UEExchangeRandomMan GetExchangeRandomMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.ExchangeRandomMan : null;
    }

    public static List<AddonProp> GetAddonPropsByAddonPackID(uint addonPackID)
    {
        return UEPropUtil.GetAddonPropsByAddonPackID(addonPackID);
    }

    public static List<string> GetAddonPropsDescByAddonPackID(uint addonPackID)
    {
        return UEPropUtil.GetAddonPropsDescByAddonPackID(addonPackID);
    }

    public static int GetFightPowerByAddonPackIDs(List<uint> addonPackIDs)
    {
        return UEPropUtil.GetFightPowerByAddonPackIDs(addonPackIDs);
    }

    public static int GetFightPowerByAddonPackID(uint addonPackID)
    {
        return UEPropUtil.GetFightPowerByAddonPackID(addonPackID);
    }

    public static List<AddonProp> GetAddonPropsMergedByAddonPackIDs(List<uint> addonPackIDs)
    {
        return UEPropUtil.GetAddonPropsMergedByAddonPackIDs(addonPackIDs);
    }

    public static int GetPlayerMaxLevelLimit()
    {
        int playerMaxLevel = 0;
        UEClientSpecialConf config = UEGlobal.GetClientSpecialConf();
        // Falls back to 100 when the client special config is missing.
        if (config != null)
            playerMaxLevel = config.PlayerMaxLevel;
        else
            playerMaxLevel = 100;
        return playerMaxLevel;
    }

    //** 不做详细地图开放条件判断,只从level限制和是否战斗中判断,注意！！这里的sceneId是instanceId */
    public static bool CheckChangeScene(int sceneId)
    {
        // A missing config, instance or host player returns false with no tip. Each later refusal
        // shows its own tip and stops at the first failure, in order: fighting, level, wedding
        // parade, camp map, closed home map.
        UEInstance instanceConf = UEGlobal.GetInsanceConf();
        if (instanceConf == null)
            return false;
        InstanceInfo instance = instanceConf != null ? instanceConf.GetInstanceInfo(sceneId) : null;
        if (instance == null)
            return false;
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
            return false;

        //战斗中不能
        if (hostPlayer.Fighting)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("FIGHTING_NOT_JUMP_MAP"), DlgTipMan.MessageType.ERROR, false);
            return false;
        }

        //等级不够不能 
        if (hostPlayer.Level < instance.needLv)
        {
            // For example, needLv 30 with host level 29 is refused, and the tip shows 30.
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("JUMP_MAP_LV_LESS"), instance.needLv.ToString()), DlgTipMan.MessageType.ERROR, false);
            return false;
        }

        if (hostPlayer.FSM != null && hostPlayer.FSM.curState != null
            && hostPlayer.FSM.curState.idState == STATE_ID.STATE_WEDDINGPARADE)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("MARRY_PARADE_FORBIT"), DlgTipMan.MessageType.ERROR);
            return false;
        }

        //阵营战不能
        UECampBattleMan cbm = UEGlobal.GetCampBattleMan();
        // While the host is in a camp battle map, only the configured camp scene is refused; other
        // targets pass this check.
        if (cbm.IsInCampBattleMap())
        {
            UEClientSpecialConf config = UEGlobal.GetClientSpecialConf();
            if (config != null && config.CampSceneId == sceneId)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("CAMP_MAP_JUMP_ERRO"), DlgTipMan.MessageType.ERROR, false);
                return false;
            }
        }

        //家园场景中 不在twlist里的不能跳
        UEHomeLandMan homeLandMan = UEGlobal.GetHomelandMan();
        if (null != homeLandMan && homeLandMan.IsInHomeMap(sceneId))
        {
            List<int> list = homeLandMan.GetOpenHomeWorldList();
            // A scene inside the home map set must also appear in the open list. The tip uses the
            // instance name, or an empty slot when the instance has no info.
            if (!list.Contains(sceneId))
            {
                InstanceInfo info = UEGlobal.GetInstanceInfo(sceneId);
                string name = null;
                if (info != null)
                {
                    name = info.Name;
                }
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("HOME_NOT_OPEN"), name), DlgTipMan.MessageType.ERROR, false);
                return false;
            }
        }
        return true;
    }

    // 根据玩家的角色ID获取服务器信息
    public static UEServerInfo GetServerInfoByPlayerID(long roleID, bool includeHide = false)
    {
        UEServerInfo info = null;
        if (UEGlobal.GetServerListMan() != null)
        {
            // The original cluster ID is the low 16 bits of the role ID; for example, 0x30012
            // gives 0x12, which is 18.
            int origClusterId = (int)(roleID & 0xFFFFL);
            info = UEGlobal.GetServerListMan().GetServerInfoByOriginalClusterID(origClusterId, includeHide);
        }
        return info;
    }

    // 根据角色ID 获取所在的服务器名
    public static string GetServerNameByPlayerID(long roleID)
    {
        UEServerInfo info = GetServerInfoByPlayerID(roleID, true);
        if (info != null)
        {
            return info.ServerName;
        }
        return null;
    }

    public static UEServerInfo GetServerInfoByOrigClusterId(int origClusterId, bool includeHide)
    {
        UEServerInfo info = null;
        if (UEGlobal.GetServerListMan() != null)
        {
            info = UEGlobal.GetServerListMan().GetServerInfoByOriginalClusterID(origClusterId, includeHide);
        }
        return info;
    }

    //根据服务器ID获取服务器名
    public static string GetServerNameByOrigClusterId(int origClusterId, bool includeHide = true)
    {
        // Hidden servers are always included in this lookup. A miss returns the translated
        // SERVER_NAME_EMPTY text rather than null.
        UEServerInfo info = UEGlobal.GetServerInfoByOrigClusterId(origClusterId, true);
        if (info != null)
        {
            return info.ServerName;
        }
        return UEGlobal.GetString("SERVER_NAME_EMPTY");
    }
    // 根据玩家ID,获取服务器信息
    public static UEServerInfo GetHostPlayerServerInfo()
    {
        // This lookup excludes hidden servers, whereas GetHostPlayerServerName goes through
        // GetServerNameByPlayerID and includes them.
        return UEGlobal.GetServerInfoByPlayerID(UEGlobal.GetHostPlayerID(), false);
    }

    // 取玩家所在服务器名
    public static string GetHostPlayerServerName()
    {
        return UEGlobal.GetServerNameByPlayerID(UEGlobal.GetHostPlayerID());
    }

    //获取玩家所在服务器的集群Id
    public static int GetHostPlayerClusterId()
    {
        UEServerInfo info = UEGlobal.GetHostPlayerServerInfo();
        if (info != null)
        {
            // Returns -1 when no server info is found, including when no host exists (host ID 0
            // gives cluster 0).
            return info.ServerClusterId;
        }
        return -1;
    }


    //是否在家园中
    public static bool isInHomeLand()
    {
        UEClientSpecialConf specialConf = UEGlobal.GetClientSpecialConf();
        if (null == specialConf || null == specialConf.homeLandInstanceIds)
            return false;

        if (null != UEGlobal.GetCurWorld())
        {
            for (int i = 0; i < specialConf.homeLandInstanceIds.Length; ++i)
            {
                // True when the current world's instance ID appears in the configured homeland
                // list; a missing config, list or world gives false.
                if (UEGlobal.GetCurWorld().InstanceID == specialConf.homeLandInstanceIds[i])
                {
                    return true;
                }
            }
        }
        return false;
    }

    //是否在家园房屋中
    public static bool isInHomeHouseInstance()
    {

        UEClientSpecialConf specialConf = UEGlobal.GetClientSpecialConf();
        if (null == specialConf || null == specialConf.houseInstanceIds)
            return false;

        if (null != UEGlobal.GetCurWorld())
        {
            for (int i = 0; i < specialConf.houseInstanceIds.Length; ++i)
            {
                // Same test as isInHomeLand, against the house instance list.
                if (UEGlobal.GetCurWorld().InstanceID == specialConf.houseInstanceIds[i])
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 是否有组队副本匹配在进行中
    public static bool isAnyTeamDungeonRegistered()
    {
        return UETeamPlatformBaseMan.IsHaveAnyTeamDungeonMatchRegistered();
    }

    // 玩家自己的特殊地图管理
    public static UESpecialMapMan GetSpecialMapMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.SpecialMapMan : null;
    }

    // 上次从线路下线的时间, 这个调用只为EXE方做封装用。
    public static System.DateTime GetHostReturnTime()
    {
        // Returns the default DateTime value whatever the game state.
        return default(DateTime);
    }

    //军衔系统管理器
    public static UEMilitaryTitleMan GetMilitaryTitleMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.MilitaryTitleMan : null;
    }

    //获取玩家功勋
    public static int GetHostExploit()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            // Exploit and legion feats are separate reputation slots; both read 0 without a host
            // player.
            return hostPlayer.GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_MILITARY_EXPLOIT);
        }
        return 0;
    }

    //获取玩家军团功勋
    public static int GetHostMeritorious()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            return hostPlayer.GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_FEATS);
        }
        return 0;
    }

    //获取军衔图标
    public static string GetMilitaryTitleIconName(int bigLevel, int smallLevel)
    {
        UEMilitaryTitleMan title = UEGlobal.GetMilitaryTitleMan();
        if (title != null)
        {
            // Empty string when the military title manager is missing; otherwise the manager
            // decides what the level pair maps to.
            return title.GetIconName(bigLevel, smallLevel);
        }
        return string.Empty;
    }

    //获取军衔军阶
    public static string GetMilitaryTitleStageLevelDesc(int bigLevel, int smallLevel)
    {
        UEMilitaryTitleMan title = UEGlobal.GetMilitaryTitleMan();
        if (title != null)
        {
            return title.GetStageLevelDesc(bigLevel, smallLevel);
        }
        return string.Empty;
    }

    // 获取末日秘境管理器
    public static UEHostApocalypseMaze GetApocalypseMazeMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        return hostUser != null ? hostUser.ApocalypseMazeMan : null;
    }

    /// <summary>
    /// 获取八荒测试管理器
    /// </summary>
    public static UECommonCultivateMan GetCommonCultivateMan()
    {
        UEHostUser hostUser = UEGlobal.GetHostUser();
        if (hostUser != null)
        {
            // Null when no host user exists; otherwise the host user's property as-is.
            return hostUser.CommonCultivateMan;
        }

        return null;
    }
}
