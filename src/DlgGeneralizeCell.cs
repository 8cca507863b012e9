/*
 * Fills one scroll cell with a promoted member's data and wires up its buttons. SetData is the
 * entry point. It stores the member for the click handlers and decodes award_status into
 * OverVipList. It then sets, in order, the name, level, remaining time, level-award block, VIP
 * award rows, friend-dependent buttons and online graying. If the special-ID config, VIP config,
 * promotion-award config or friend manager is missing, it returns early, and every later step
 * keeps what the cell showed before. All click handlers read mData, so they depend on SetData
 * having run first.
 */
using UnityEngine;
using System.Collections.Generic;
using GNET;
using GNET.Rpcdata;

public class DlgGeneralizeCell : DlgScrollCell
{
    public UILabel PlayerNameLabel;
    public UILabel LeftTimeLabel;
    public UILabel LevelLabel;
    public UILabel FollowerNameLabel;
    public GameObject BeforeAwardRoot;
    public GameObject AfterAwardRoot;
    public UILabel StaticLabel;
    public UISprite[] VipIcon;
    public GameObject[] VipBeforeAwardRoot;
    public GameObject[] VipAfterAwardRoot;
    public UILabel[] VipDiamondValueLabel;
    public UILabel[] ReputationLabel;
    public GameObject[] VipRoot;
    public DlgButton ObserveBtn;
    public DlgButton ChatBtn;
    public DlgButton FriendBtn;
    public DlgButton TeamBtn;
    public DlgButton ItemBtn;
    public GameObject OnlineRoot;

    /// <summary>
    /// Member last passed to SetData; read by every click handler at click time.
    /// </summary>
    private SpreadMember mData;
    /// <summary>
    /// Rebuilt on each SetData call; holds the mask index plus one for every mask bit set in
    /// award_status.
    /// </summary>
    List<int> OverVipList = new List<int>();
 
	// Use this for initialization
	public override void OnInit() 
    {
        base.OnInit();
	}

    public void SetData(SpreadMember member, bool bOnline)
    {
        mData = member;
        OverVipList.Clear();
        // Example: if only the masks at indices 0 and 2 match bits in award_status, the list
        // becomes {1, 3}.
        for (int i = 0; i < UESpreadDef.SPREAD_AWARD_MASK_ARRAY.Length; i++)
        {
            if ((member.award_status & UESpreadDef.SPREAD_AWARD_MASK_ARRAY[i]) > 0)
            {
                OverVipList.Add(i + 1);
            }
        }

        // Handlers read mData when clicked, so a reused cell acts on the member from its latest
        // SetData call.
        if (ObserveBtn != null)
        {
            ObserveBtn.SetOnClickCallback(ObserveOnClicked);
        }

        if (ChatBtn != null)
        {
            ChatBtn.SetOnClickCallback(ChatOnClicked);
        }

        if (FriendBtn != null)
        {
            FriendBtn.SetOnClickCallback(FriendOnClicked);
        }

        if (TeamBtn != null)
        {
            TeamBtn.SetOnClickCallback(TeamOnClicked);
        }

        if (OnlineRoot != null)
        {
            OnlineRoot.SetActive(bOnline);
        }

        if (PlayerNameLabel != null)
        {
            PlayerNameLabel.text = member.name.getString("UNICODE");
        }

        if (LevelLabel != null)
        {
            LevelLabel.text = string.Format("Lv.{0}", member.level);
        }

        // Remaining time is timeout minus server time, floored at 0 so an expired entry shows zero
        // instead of a negative length; timeout 1000 with server time 1200 gives 0.
        int leftTime = member.timeout - UEGlobal.GetGame().GetServGMTTime();
        BelraVex.UEMathUtil.ClampFloor(ref leftTime, 0);
        if (LeftTimeLabel != null)
        {
            LeftTimeLabel.text = string.Format(UEGlobal.GetString("GENERALIZE_EXPIRATION_DAY"), UIUtility.TimeLengthToString(leftTime));
        }
        
        SPECIAL_ID_CONFIG spellIDConfig = UEDataUtil.GetSpecialIDConfig();
        if (spellIDConfig == null)
        {
            return;
        }

        VIP_CONFIG vipConfig = UEDataUtil.GetVipConfig();
        if (vipConfig == null)
        {
            return;
        }

        if (StaticLabel != null)
        {
            StaticLabel.text = string.Format("Lv.{0}", spellIDConfig.spread_award_level);
        }

        // Members at or above the configured award level see the after-award block. Lower members
        // see the before-award block with the award item and its count, and only this branch gives
        // ItemBtn its hover callback.
        if (spellIDConfig.spread_award_level <= member.level)
        {
            if (BeforeAwardRoot != null)
            {
                BeforeAwardRoot.SetActive(false);
            }
            if (AfterAwardRoot != null)
            {
                AfterAwardRoot.SetActive(true);
            }
        }
        else
        {
            if (BeforeAwardRoot != null)
            {
                BeforeAwardRoot.SetActive(true);
            }
            if (AfterAwardRoot != null)
            {
                AfterAwardRoot.SetActive(false);
            }

            DlgInventoryItem itemButton = BeforeAwardRoot.GetComponentInChildren<DlgInventoryItem>();
            if (itemButton != null)
            {
                itemButton.SetItem((uint)spellIDConfig.spread_award_tid);
                if (itemButton._countLabel != null)
                {
                    itemButton._countLabel.text = spellIDConfig.spread_award_count.ToString();
                }
            }
            if (ItemBtn != null)
            {
                ItemBtn.SetOnClickCallback(OnClickItemBtn);
            }
        }

        PROMOTION_AWARD_CONFIG config = UEDataUtil.GetPromotionAwardConfig();
        if (config == null)
        {
            return;
        }

        // awardIndex counts only config entries with positive cash, so UI slots are packed: with
        // cash [0, 10, 20], entries 1 and 2 fill slots 0 and 1. The VIP UI arrays need at least as
        // many elements as there are such entries.
        int awardIndex = 0;
        for (int i = 0; i < config.Vip_Data.Length; i++)
        {
            if (config.Vip_Data[i].cash <= 0)
            {
                continue;
            }
            // OverVipList stores mask index plus one, while i here is the config index; an entry
            // is shown as claimed when its index equals one of those stored values.
            if (OverVipList.Contains(i))
            {
                VipBeforeAwardRoot[awardIndex].SetActive(false);
                VipAfterAwardRoot[awardIndex].SetActive(true);
            }
            else
            {
                VipBeforeAwardRoot[awardIndex].SetActive(true);
                VipAfterAwardRoot[awardIndex].SetActive(false);
                VipDiamondValueLabel[awardIndex].text = config.Vip_Data[i].cash.ToString();
                ReputationLabel[awardIndex].text = config.Vip_Data[i].reverence_num.ToString();
            }

            // Entry 0 gets no VIP icon. Other entries take their icon from vipConfig.level_conf at
            // the same index, so level_conf must be at least as long as the positive-cash range of
            // Vip_Data.
            if (i == 0)
            {
                if (VipIcon[awardIndex] != null)
                {
                    VipIcon[awardIndex].gameObject.SetActive(false);
                }
            }
            else
            {
                if (VipIcon[awardIndex] != null)
                {
                    VipIcon[awardIndex].gameObject.SetActive(true);
                }

                UEUITools.SetSpriteName(VipIcon[awardIndex], UIUtility.GetIconName((uint)vipConfig.level_conf[i].portrait_path));
            }

            awardIndex++;
        }

        // overVipNum counts positive-cash entries before the one equal to the first stored value,
        // and bContinue is set only if such an entry exists. Example: cash [5, 10, 20] with
        // OverVipList[0] = 2 gives overVipNum 2.
        int overVipNum = 0;
        bool bContinue = false;
        if(OverVipList.Count > 0)
        {
            for (int i = 0; i < config.Vip_Data.Length; i++)
            {
                if (config.Vip_Data[i].cash <= 0)
                {
                    continue;
                }
                if (OverVipList[0] == i)
                {
                    bContinue = true;
                    break;
                }
                else
                {
                    overVipNum++;
                }
            }
        }

       // Exactly five VipRoot slots are handled, so VipRoot needs at least five elements. With a
       // match, the first overVipNum slots are hidden and the rest shown (overVipNum 2 hides slots
       // 0 and 1); without a match, all five are shown.
       for (int i = 0; i < 5;i++ )
       {
            if (bContinue)
            {
                if (i < overVipNum)
                {
                    VipRoot[i].SetActive(false);
                }
                else
                {
                    VipRoot[i].SetActive(true);
                }
            }
            else
            {
                VipRoot[i].SetActive(true);
            }
       }
       

        UEFriendMan mgr = UEGlobal.GetFriendMan();
        if(mgr == null)
            return;

        // Friends get the chat button and no add-friend button; non-friends get the reverse.
        if(mgr.isFriend(member.roleid))
        {
            if(ChatBtn != null)
                ChatBtn.gameObject.SetActive(true);
            if(FriendBtn != null)
                FriendBtn.gameObject.SetActive(false);
        }
        else
        {
            if(ChatBtn != null)
                ChatBtn.gameObject.SetActive(false);
            if(FriendBtn != null)
                FriendBtn.gameObject.SetActive(true);

        }

        // Offline members get gray name, level and follower labels. Online ones are ungrayed,
        // which also clears gray left over from an earlier SetData call.
        if (bOnline)
        {
            if (PlayerNameLabel != null)
            {
                PlayerNameLabel.SetGray(false);
            }

            if (LevelLabel != null)
            {
                LevelLabel.SetGray(false);
            }

            if (FollowerNameLabel != null)
            {
                FollowerNameLabel.SetGray(false);
            }
        }
        else
        {
            if (PlayerNameLabel != null)
            {
                PlayerNameLabel.SetGray(true);
            }

            if (LevelLabel != null)
            {
                LevelLabel.SetGray(true);
            }

            if (FollowerNameLabel != null)
            {
                FollowerNameLabel.SetGray(true);
            }
        }
    }

    public void ObserveOnClicked()
    {
        // Name and role id are stored on the observe manager before the equipment-detail request
        // for that role is sent.
        UEObserveMan.Get().Name = mData.name.getString("UNICODE");
        UEObserveMan.Get().ObservePlayerId = mData.roleid;
        UEC2SCmd.CmdPlayerEquipDetail(mData.roleid);
    }

    public void ChatOnClicked()
    { 
        // Role ids of zero or below do nothing. A listed friend opens a private chat at once;
        // otherwise a friend request is sent and the id is kept as WaitToPrivateChatRoleID.
        if (mData.roleid > 0)
        {
            if (UEGlobal.GetFriendMan() != null && UEGlobal.GetFriendMan().GetFriendByID(mData.roleid) != null)
            {
                DlgChatMain.ChatWithFriend(mData.roleid);
            }
            else
            {
                UEC2SDlv.AddFriend(mData.roleid);
                if (UEGlobal.GetChatMan() != null)
                {
                    UEGlobal.GetChatMan().WaitToPrivateChatRoleID = mData.roleid;
                }
            }
        }
    }

    public void FriendOnClicked()
    {
        UEC2SDlv.AddFriend(mData.roleid);
    }

    public void TeamOnClicked()
    { 
        // Invites are refused with an error notice on the central server and in the chaos maze
        // map; only outside both is the invite sent.
        if(UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        UEC2SDlv.TeamInvite(mData.roleid);
    }

    public void OnClickItemBtn()
    {
        // Config is read again at click time rather than kept from SetData; if it is missing, the
        // click does nothing.
        SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
        if (config == null)
        {
            return;
        }
        UIUtility.ShowIvtrItemHover((uint)config.spread_award_tid, DlgEquipHover.From.Other);
    }
}
