/*
 * A chat-skin browser panel that lists the host's skins in a scroll view and shows, for the
 * selected skin, one of four action states: in use, ready to use, unlockable by item, or
 * unlockable by rank. Selecting a cell records its skin ID in mSelectedSkinID, which the unlock
 * and use buttons send in their commands and which Tick uses to refresh the remaining-time text.
 * ShowStates caches the last state so the four state objects are only toggled when the state
 * changes. The list in mDatas is read once in OnInit and indexed by cell position for both
 * creation and the initial selection.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgChatSkin: DlgPanel
{
    public DlgScrollView chatSkinView;
    public DlgButton useButton;
    public UILabel timeLimit;
    public UILabel rankLimit;

    public UILabel ItemUnLockAmount; // 物品解锁数量
    public UILabel RankUnlockDesc;   // 豪华Rank解锁描述
    public UISprite itemIcon; 
    
    public DlgButton ItemTipsBtn;
    public DlgButton UnLockBtn;
    public DlgButton ToUseBtn;   // 切换皮肤按钮
    public DlgButton InUseBtn;

    public GameObject UnLockedObj_InUse;
    public GameObject UnLockedObj_ToUse;
    public GameObject LockedObj_ItemUnlock;
    public GameObject LockedObj_RankUnLock;
    public GameObject RankLimitHint;
    public GameObject TimeLimitHint;

    List<UIDataChatSkin> mDatas;  // 聊天皮肤数据

    int mSelectedSkinID; // 当前选中的皮肤

    private enum ChatSkinState
    { 
        ITEM_UNLOCK = 0, // 物品解锁状态
        RANK_UNLOCK,   // 豪华Rank解锁
        IN_USE,       // 正在使用中
        TO_USE,       // 未使用，已经解锁
        COUNT,
    }
    /// <summary>
    /// Starts at COUNT, which no real state equals, so the first ShowStates call always applies its
    /// state.
    /// </summary>
    ChatSkinState _formatState = ChatSkinState.COUNT;
    public override void OnInit()
    {
        base.OnInit();
        mDatas = UEGlobal.GetUserChatSkin() != null? UEGlobal.GetUserChatSkin().GetHostChatSkins() : null;
        // -1 stands for no selection until OnSelectScrollCell runs. Tick and the buttons use this
        // value before that.
        mSelectedSkinID = -1;
        if (chatSkinView != null && mDatas != null)
        {
            chatSkinView.NotSelectIfIndexSame = false;
            chatSkinView.Init(mDatas.Count, OnCreateScrollCell, OnSelectScrollCell);
            // The view opens on the skin currently in use and scrolls to it, so that skin's state
            // is shown first.
            chatSkinView.UpdateView(GetHostChatSkinIndex());
            chatSkinView.ScrollToCell(GetHostChatSkinIndex(), false);
        }

        if (UnLockBtn != null)
        {
            UnLockBtn.SetOnClickCallback(_OnlockSkin);
        }

        if (ToUseBtn != null)
        {
            ToUseBtn.SetOnClickCallback(_ToUseSkin);
        }

        if (InUseBtn != null)
        {
            // The in-use button is only an indicator, so it is disabled rather than given a
            // callback.
            InUseBtn.SetEnable(false,true);
        }
    }

    /// <summary>
    /// Linear search of mDatas for the entry whose tid equals the host's current skin ID. For tids
    /// [5, 8, 12] and a current skin of 8 it returns 1. It falls back to 0 when there is no host
    /// skin data or no match.
    /// </summary>
    int GetHostChatSkinIndex()
    {
        UEHostUserChatSkin skin = UEGlobal.GetUserChatSkin();
        if (skin == null)
        { return 0; }
        if (mDatas != null)
        {
            for (int i = 0; i < mDatas.Count; i++)
            { 
                if (mDatas[i] != null && mDatas[i].tid == skin.CurSelectedSkinID())
                {
                    return i;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Redraws the scroll view while keeping the index that is currently selected.
    /// </summary>
    public void UpdateView()
    {
        if (chatSkinView != null)
        {
            chatSkinView.UpdateView(chatSkinView.CurSelectlIndex);
        }
    }

    void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        DlgChatSkinCell chatSkinCell = cell as DlgChatSkinCell;
        // The count check keeps index inside mDatas when the view asks for more cells than the
        // list holds.
        if (chatSkinCell != null && mDatas != null && mDatas.Count > index)
        {
            chatSkinCell.Init(mDatas[index]);
        }
    }

    void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        DlgChatSkinCell skinCell = cell as DlgChatSkinCell;
        UEHostUserChatSkin hostSkin = UEGlobal.GetUserChatSkin();

        if (skinCell == null || skinCell.BaseConf == null || hostSkin == null)
        {
            return;
        }

        int selectedSkinID = skinCell.BaseConf.tid;
        // The ID is stored before the config check, so Tick and the buttons target this skin even
        // when it has no config.
        mSelectedSkinID = selectedSkinID;

        CHAT_SKIN_CONFIG chatSkinConfig = hostSkin.GetConfig(selectedSkinID);
        if (chatSkinConfig == null)
        { return; }

        // Both hints are hidden on every selection. Each branch below turns on at most one of them
        // again.
        if (RankLimitHint != null && TimeLimitHint != null)
        {
            RankLimitHint.SetActive(false);
            TimeLimitHint.SetActive(false);
        }

        // 点击后移除new标记
        if (hostSkin.RemoveChatSkinFromNew(selectedSkinID))
        {
            skinCell.ShowRedPoint(false,DlgButton.RedPointType.Red);
        }

        // The branches are checked in priority order: in use, then unlocked, then item unlock. Any
        // remaining locked skin is treated as rank-unlocked.
        if (hostSkin.IsChatSkinInUse(selectedSkinID))
        {
            ShowStates(ChatSkinState.IN_USE);
            if (hostSkin.IsChatSkinUnlockByPowerRank(selectedSkinID) && rankLimit != null)
            {
                RankLimitHint.SetActive(true);
                rankLimit.text = skinCell.BaseConf.desc2;
            }
            else if(hostSkin.IsChatSkinTimeLimitAndUnlocked(selectedSkinID) && timeLimit != null)
            {
                // Only the hint is shown here. Its countdown text is written every frame by Tick.
                TimeLimitHint.SetActive(true);
            }
        }
        else
        {
            if (hostSkin.IsChatSkinUnlock(selectedSkinID))
            {
                ShowStates(ChatSkinState.TO_USE);
                if (hostSkin.IsChatSkinUnlockByPowerRank(selectedSkinID) && rankLimit != null)
                {
                    RankLimitHint.SetActive(true);
                    rankLimit.text = skinCell.BaseConf.desc2;
                }
                else if (hostSkin.IsChatSkinTimeLimitAndUnlocked(selectedSkinID) && timeLimit != null)
                {
                    TimeLimitHint.SetActive(true);
                }
            }
            else
            {
                if (hostSkin.IsChatSkinUnlockByItem(selectedSkinID))
                {
                    ShowStates(ChatSkinState.ITEM_UNLOCK);
                    if (ItemUnLockAmount != null)
                    {
                        // For item-unlocked skins, unlockParam1 is the item template ID and
                        // unlockParam2 is the amount shown.
                        ItemUnLockAmount.text = chatSkinConfig.unlockParam2.ToString();
                    }
                    
                    if (itemIcon != null)
                    {
                        UEUITools.SetSpriteName(itemIcon, UEDataUtil.GetFileIcon((uint)chatSkinConfig.unlockParam1), UEUITools.SpriteSetType.None);
                    }

                    if(ItemTipsBtn != null)
                    {
                        // The callback is replaced on each selection, so the tip always shows the
                        // item of the skin selected last.
                        ItemTipsBtn.SetOnClickCallback(()=>
                        {
                            UIUtility.ShowIvtrItemHover((uint)chatSkinConfig.unlockParam1, DlgEquipHover.From.Other);
                        });
                    }
                }
                else
                {
                    ShowStates(ChatSkinState.RANK_UNLOCK);
                    if (RankUnlockDesc != null)
                    {
                        string str = skinCell.BaseConf.desc;
                        RankUnlockDesc.text = str;
                    }
                }
            }
        }   
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mDatas = null;
    }

    /// <summary>
    /// Deactivates all four state objects, then activates the one matching state. The state must be
    /// one of the four real states, because COUNT would leave all of them hidden.
    /// </summary>
    private void ShowStates(ChatSkinState state)
    {
        if (_formatState == state)
        { return; }

        UnLockedObj_InUse.SetActive(false);
        UnLockedObj_ToUse.SetActive(false);
        LockedObj_ItemUnlock.SetActive(false);
        LockedObj_RankUnLock.SetActive(false);

        switch (state)
        { 
            case ChatSkinState.IN_USE:
                UnLockedObj_InUse.SetActive(true);
                break;
            case ChatSkinState.TO_USE:
                UnLockedObj_ToUse.SetActive(true);
                break;
            case ChatSkinState.ITEM_UNLOCK:
                LockedObj_ItemUnlock.SetActive(true);
                break;
            case ChatSkinState.RANK_UNLOCK:
                LockedObj_RankUnLock.SetActive(true);
                break;
        }
        _formatState = state;
    }

    protected override void Tick()
    {
        base.Tick();
        if (timeLimit != null)
        {
            UEHostUserChatSkin hostSkin = UEGlobal.GetUserChatSkin();
            if (hostSkin == null)
            { return; }
            // Rewrites the remaining-time text every frame for the selected skin, but only while
            // it is time-limited and unlocked. A null description leaves the previous text in
            // place.
            if (hostSkin.IsChatSkinTimeLimitAndUnlocked(mSelectedSkinID))
            {      
                string str  = hostSkin.GetChatSkinTimeLeftDesc(mSelectedSkinID);
                if(str != null)
                {
                    timeLimit.text = str;
                }
            }
        }        
    }

    void _OnlockSkin()
    {
        // Sends the item-unlock request for the selected skin. No local state changes here.
        UEC2SCmd.UnlockChatSkinUseItem(mSelectedSkinID);
    }

    void _ToUseSkin()
    {
        UEC2SCmd.UseChatSkin(mSelectedSkinID);
    }
}
