/*
 * Tracks which chat skins the player has unlocked, which of those unlocks expire, and which skin
 * is selected. SetChatSkinData rebuilds this state from each server snapshot. Tick counts down the
 * timed unlocks once per accumulated 1000 time units, drops expired ones and refreshes the
 * chat-skin red point. The skins offered to the host are built once from UI data, filtered by
 * whether a config exists, and cached. The unlock-type checks, unlockability check and cell index
 * all walk that cached list. After the first snapshot, newly unlocked item-type skins raise a
 * message box and rank or level skins are marked new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class UEHostUserChatSkin
{
    /// <summary>
    /// Holds every currently unlocked id, permanent and timed alike; timed ids also have an entry
    /// in UnlockedTimedSkin.
    /// </summary>
    public List<int> UnlockedChatSkinId = new List<int>();
    /// <summary>
    /// Maps a timed skin id to its remaining seconds, computed as the server expiry timestamp minus
    /// the server time when the snapshot arrived.
    /// </summary>
    public Dictionary<int, int> UnlockedTimedSkin = new Dictionary<int, int>();

    /// <summary>
    /// Stays -1 until the first snapshot supplies cur_skin_id.
    /// </summary>
    private int mCurSelectedChatSkinID = -1;
    /// <summary>
    /// Suppresses popups and new-markers on the first snapshot, so skins already owned when the
    /// data first arrives are not reported as newly unlocked.
    /// </summary>
    private bool mFirstReceive = true;

    //红点
    private List<int> mNewSkinID = new List<int>();
    /// <summary>
    /// Accumulates Tick time; each full 1000 triggers one one-second countdown step and the
    /// remainder carries over.
    /// </summary>
    private uint thetime = 0;

    //缓存大厅的聊天挂件数据, 只会初始化一次
    private List<UIDataChatSkin> mHostChatSkins;

    public enum UnlockType
    {
        INVALID = 0,

        ITEM = 1,
        RANK = 2,

        LEVEL = 3,
    }

    public bool Init()
    {
        return true;
    }

    //设置聊天挂件数据

    public void SetChatSkinData(UEGSS2CChatSkin_RE cmd)
    {
        // Copied before the clear so a newly unlocked id can be recognised by its absence from the
        // previous set.
        List<int> oldUnlockedChatSkinId = new List<int>(UnlockedChatSkinId);

        UnlockedChatSkinId.Clear();
        UnlockedTimedSkin.Clear();

        for (int i = 0; i < cmd.size; i++)
        {
            int lose_time = cmd.infos[i].lose_timestamp;
            int skinID = cmd.infos[i].skin_id;
            // A lose_timestamp of 0 marks a permanent unlock.
            if (lose_time == 0)
            {
                UnlockedChatSkinId.Add(skinID);
            }
            else
            {
                int timeSub = UEGlobal.GetGame().GetServGMTTime();
                // Example: expiry 5000 and server time 4200 store 800 seconds left; an expiry at
                // or before the current time leaves the id out of both collections.
                if (lose_time - timeSub > 0)
                {
                    //时间限定
                    UnlockedChatSkinId.Add(skinID);
                    UnlockedTimedSkin.Add(skinID, lose_time - timeSub);
                }
                else
                {
                    //已经过期，不重新添加到list里
                    UnlockedTimedSkin.Remove(skinID);
                    UnlockedChatSkinId.Remove(skinID);
                }
            }

            // Only ids that ended up unlocked by this snapshot are considered for a popup or a
            // marker.
            if (!mFirstReceive && UnlockedChatSkinId.Contains(skinID))
            {

                if (IsChatSkinUnlockByItem(skinID) && !oldUnlockedChatSkinId.Contains(skinID))
                {
                    NotifyUnlock(skinID);
                }

                // Rank and level unlocks get a red-point marker instead of a popup; it stays until
                // RemoveChatSkinFromNew clears it.
                if (IsChatSkiUnlockByRank(skinID) && !oldUnlockedChatSkinId.Contains(skinID))
                {
                    //解锁增加自定义显示隐藏红点

                    mNewSkinID.Add(skinID);
                }
            }
        }

        // The server's current skin overwrites any value set locally through SetCurSelectedSkinID.
        mCurSelectedChatSkinID = cmd.cur_skin_id;
        mFirstReceive = false;
    }


    public int CurSelectedSkinID()
    {
        return mCurSelectedChatSkinID;
    }

    public void SetCurSelectedSkinID(int newID)
    {
        mCurSelectedChatSkinID = newID;
    }

    //是否一个皮肤解锁(无论永久解锁还是带时间限制的解锁)
    public bool IsChatSkinUnlock(int skinId)
    {
        return UnlockedChatSkinId.Contains(skinId);
    }

    //是否一个皮肤带时间限制已经解锁
    public bool IsChatSkinTimeLimitAndUnlocked(int skinId)
    {
        int leftTime;
        // True only while an entry exists; Tick removes the entry one second after its count
        // reaches 0.
        return UnlockedTimedSkin.TryGetValue(skinId, out leftTime);
    }

    //是否限时皮肤
    public bool IsChatSkinTimed(int skinId)
    {
        CHAT_SKIN_CONFIG t = GetConfig(skinId);
        // Reads dayLimit from the config alone, whether or not the player owns the skin.
        return (t.dayLimit > 0);
    }

    //是否当前应用的皮肤
    public bool IsChatSkinInUse(int skinID)
    {
        return mCurSelectedChatSkinID == skinID;
    }


    //是否是道具解锁类型
    public bool IsChatSkinUnlockByItem(int skinID)
    {
        // An id missing from the cached host list yields false even if its config says item
        // unlock.
        List<UIDataChatSkin> lst = GetHostChatSkins();
        foreach (UIDataChatSkin t in lst)
        {
            if (t.tid == skinID)
            {
                CHAT_SKIN_CONFIG config = GetConfig(t.tid);
                if (config.unlockType == (int)UnlockType.ITEM)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //是否是排名解锁类型
    public bool IsChatSkiUnlockByRank(int skinID)
    {
        List<UIDataChatSkin> lst = GetHostChatSkins();
        foreach (UIDataChatSkin t in lst)
        {
            if (t.tid == skinID)
            {
                CHAT_SKIN_CONFIG config = GetConfig(t.tid);
                // LEVEL counts as a rank unlock here, but not in IsChatSkinUnlockByPowerRank.
                if (config.unlockType == (int)UnlockType.RANK || config.unlockType == (int)UnlockType.LEVEL)
                {
                    return true;
                }
            }
        }

        return false;
    }
    //是否是战力排名解锁类型
    public bool IsChatSkinUnlockByPowerRank(int skinID)
    {
        List<UIDataChatSkin> lst = GetHostChatSkins();
        foreach (UIDataChatSkin t in lst)
        {
            if (t.tid == skinID)
            {
                CHAT_SKIN_CONFIG config = GetConfig(t.tid);
                if (config.unlockType == (int)UnlockType.RANK)
                {
                    return true;
                }
            }
        }

        return false;
    }


    //皮肤列表
    public List<UIDataChatSkin> GetHostChatSkins()
    {
        // Built only on the first call; later calls return the same list instance.
        if (mHostChatSkins == null)
        {
            //第一次缓存下来即可
            mHostChatSkins = new List<UIDataChatSkin>();
            List<UIDataChatSkin> lst = UIDataUtil.GetLstChatSkin();

            for (int i = 0; i < lst.Count; i++)
            {
                UIDataChatSkin skin = lst[i];

                //防止log
                CHAT_SKIN_CONFIG skinConfig = GetConfig(skin.tid);
                // Skins whose config lookup returns null are left out, so later GetConfig calls on
                // list entries find a config.
                if (skin != null && skinConfig != null)
                {
                    mHostChatSkins.Add(skin);
                }
            }
        }

        return mHostChatSkins;
    }



    //时间限定皮肤的 剩余时间字符串
    public string GetChatSkinTimeLeftDesc(int skinID)
    {
        int leftTime;
        if (UnlockedTimedSkin.TryGetValue(skinID, out leftTime))
        {
            // leftTime is the seconds value kept current by Tick.
            string result = UIUtility.TimeToString(leftTime);
            return result;
        }

        // Returns null for permanent skins and for skins that are not unlocked.
        return null;
    }

    public CHAT_SKIN_CONFIG GetConfig(int chatSkinID)
    {
        DATA_TYPE dt;
        // The as-cast yields null when the id resolves to nothing or to a different config type.
        CHAT_SKIN_CONFIG t = UEGlobal.GetDataMan().GetData((uint)chatSkinID, ID_SPACE.ID_SPACE_CONFIG, out dt) as CHAT_SKIN_CONFIG;

        return t;
    }

    //获取默认的聊天皮肤
    public CHAT_SKIN_CONFIG defaultSkin()
    {

        List<UIDataChatSkin> lst = GetHostChatSkins();
        // The first entry of the cached host list serves as the default skin.
        if (lst != null && lst.Count > 0 && lst[0] != null)
        {
            return GetConfig(lst[0].tid);
        }

        return null;
    } 


    public void Tick(uint time)
    {
        thetime += time;
        // Example: three calls with 400 reach 1200 on the third, so one second is counted and 200
        // is kept; a single call with 2500 still counts only one second.
        if (thetime >= 1000)
        {
            thetime -= 1000;

            for (int i = 0; i < UnlockedChatSkinId.Count; i++)
            {
                int leftTime;
                if (UnlockedTimedSkin.TryGetValue(UnlockedChatSkinId[i], out leftTime))
                {
                    // An entry at 0 is removed on the following second, so it stays unlocked
                    // through the second it spends at 0.
                    if (leftTime > 0)
                    {
                        leftTime--;
                        if (leftTime < 0)
                        {
                            leftTime = 0;
                        }
                        UnlockedTimedSkin[UnlockedChatSkinId[i]] = leftTime;
                    }
                    else
                    {
                        UnlockedTimedSkin.Remove(UnlockedChatSkinId[i]);
                        UnlockedChatSkinId.Remove(UnlockedChatSkinId[i]);
                    }
                }
            }

            //红点.
            if (mNewSkinID.Count > 0)
            {
                // The red point is set again every second from whether any skin is still marked
                // new.
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.ChatSkin, true);
            }
            else
            {
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.ChatSkin, false);
            }
        }
    }


    void NotifyUnlock(int skinID)
    {
        //提示已经解锁成功.
        string text = UEGlobal.GetString("CHAT_SKIN_UNLOCK_SUCCESS");
        string title = UEGlobal.GetString("CHAT_SKIN_UNLOCK_SUCCESS_TITLE");
        // The dialog is captured when the popup is created; the OK callback scrolls to the skin
        // only if that dialog is still shown.
        DlgChatSkin chatSkinDlg = UEGlobal.GetUIMan().GetDialog<DlgChatSkin>();
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, text, title, (btn, info1, info2, info3) =>
        {
            if (chatSkinDlg != null && chatSkinDlg.IsShow())
            {
                chatSkinDlg.chatSkinView.SelectAndScrollToCell(GetCellIndexBySkinID(skinID), false);
            }
        });
    }

    //是否有聊天挂件可解锁
    //是否可解锁(主动功能开启时使用这个接口判断是否有可解锁皮肤)
    public bool IsChatSkinUnlockable(int skinID)
    {
        List<UIDataChatSkin> lst = GetHostChatSkins();
        UEHostPackSet pkgSet = UEGlobal.GetHostPackSet();
        // Returns false when the host pack set is not available.
        if (lst == null || pkgSet == null)
        {
            return false;
        }

        foreach (UIDataChatSkin t in lst)
        {
            if (t.tid == skinID)
            {
                //防止重复解锁.
                if (IsChatSkinUnlock(skinID) == false)
                {
                    // Skins that are already unlocked are never reported as unlockable.
                    CHAT_SKIN_CONFIG config = GetConfig(t.tid);
                    if (config.unlockType == (int)UnlockType.ITEM)
                    {
                        // unlockParam1 is read as the item id and unlockParam2 as the required
                        // count; for example, a required count of 3 with 3 held returns true.
                        if (pkgSet.GetItemNum((uint)config.unlockParam1) >= config.unlockParam2)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    //是否聊天挂件是新解锁的：用于聊天界面的新解锁红点
    public bool IsChatSkinNew(int skinID)
    {
        return mNewSkinID.Contains(skinID);
    }

    //点击新聊天挂件可以移除红点(即认为玩家由注意到功能开启了)
    public bool RemoveChatSkinFromNew(int skinID)
    {
        if (mNewSkinID.Contains(skinID))
        {
            mNewSkinID.Remove(skinID);
            return true;
        }

        return false;
    }

    //是否有任意可解锁的聊天挂件
    public bool HasAnyUnlockableSkin()
    {
        List<UIDataChatSkin> lst = GetHostChatSkins();
        foreach (UIDataChatSkin v in lst)
        {
            // Stops at the first unlockable skin found.
            if (IsChatSkinUnlockable(v.tid))
            {
                return true;
            }
        }

        return false;
    }

    //获取某个聊天皮肤在展示列表中的排序位置
    public int GetCellIndexBySkinID(int skinID)
    {
        List<UIDataChatSkin> lst = GetHostChatSkins();

        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].tid == skinID)
            {
                return i;
            }
        }
        // Returns -1 when the skin is absent; NotifyUnlock passes this value straight to
        // SelectAndScrollToCell.
        return -1;
    }

}
