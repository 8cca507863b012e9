/*
 * Shows the VIP benefits tab. A header gives the player's VIP level, the charge still needed for
 * the next level and a progress bar, and a scroll list shows one level's privileges. OnInit reads
 * the host's VipInfo, fills the header and picks the starting page from the first unclaimed level
 * gift; the up and down buttons then step the page between 1 and 20. Each page is rebuilt by
 * GetVipList into ChargeVipData rows, which DlgChargeVIPCell renders. Selecting a row with a link
 * ID runs its link operation, and claimed gifts are read as bits of VipGiftReceived.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgChargeVIP : DlgPanel
{
    /// <summary>
    /// One row of the privilege list for one VIP page, built by GetVipList and rendered by
    /// DlgChargeVIPCell.Init.
    /// </summary>
    public class ChargeVipData
    {
        public int vipLevel;
        public string vipPriName;
        public string icoRecommand;
        public string vipPriDesc;
        public bool open;           // 组件专用
        public int linkID;
        public int isRecommand;
        /// <summary>
        /// True for pages up to one level above the player's level. The cell grays its background
        /// when this is false.
        /// </summary>
        public bool isGray;         // 每一行显示灰色背景
        public bool isReached;      // 是否达到该VIP等级
        public bool isBought;       // 是否领取
    }
    public GameObject RootObj0;
    public GameObject RootObj;
    public DlgScrollView ScrollView;

    public UILabel VipLevel;
    public UIProgressBar VipProgressBar;
    public UILabel VipCash;
    public DlgButton UpBtn;
    public DlgButton DownBtn;

    private UEHostVip mVip = null;
    private List<ChargeVipData> mChargeVipData = null;
    /// <summary>
    /// The down button stops stepping below this value, so the highest page is 20.
    /// </summary>
    private const int MAX_VIP_LEVEL = 21;

    /// <summary>
    /// The VIP level whose privileges are currently listed. Page 0 uses the layout for players
    /// without VIP.
    /// </summary>
    private int mNowUsePage = 0;

    public override void OnInit()
    {
        base.OnInit();
        if (UEGlobal.GetHostUser() == null)
        {
            return;
        }
        mVip = UEGlobal.GetHostUser().VipInfo;

        if (mVip == null)
        {
            return;
        }
        if (UpBtn != null)
        {
            UpBtn.SetOnClickCallback(OnUpBtnClick);
        }
        if (DownBtn != null)
        {
            DownBtn.SetOnClickCallback(OnDownBtnClick);
        }
        
        if (RootObj0 != null && RootObj != null)
        {
            // Players with VIP see the progress header, while level 0 shows the alternative root
            // instead.
            if (mVip.VipLevel > 0)
            {
                RootObj0.SetActive(false);
                RootObj.SetActive(true);

                if (VipLevel != null)
                {
                    string vipLevelString = string.Format(UEGlobal.GetString("VIP_LEVEL"), mVip.VipLevel);
                    VipLevel.text = UIUtility.FormatVipText(vipLevelString);
                }
                VIP_CONFIG vipConfig = UEDataUtil.GetVipConfig();
                if (vipConfig == null)
                {
                    return;
                }
                // The charge target for the next level comes from level_conf at level+1; level 20
                // has no next level and leaves it at 0. Example: at level 3, with need_charge 1000
                // for level 4 and CashAdd 250, the gap text shows 750 and the bar sits at 0.25.
                int amountForUpVip = 0;
                if(mVip.VipLevel == 1)
                {
                   UpBtn.gameObject.SetActive(false);

                }
                if (mVip.VipLevel < 20)
                {
                    amountForUpVip = vipConfig.level_conf[mVip.VipLevel + 1].need_charge;  //距离下一等级所需充值数
                }
                if (VipCash != null)
                { 
                    // At level 20 the gap text and the down button are hidden, and the bar shows
                    // full.
                    if (mVip.VipLevel == 20)
                    {
                        VipCash.gameObject.SetActive(false);
                        DownBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        string noticeStr = string.Format(UEGlobal.GetString("VIP_GAP"), amountForUpVip - mVip.CashAdd);
                        VipCash.text = noticeStr + UIUtility.FormatVipText((mVip.VipLevel + 1).ToString());
                    }
                }

                if (VipProgressBar != null)
                {
                    if (mVip.VipLevel < 20)
                    {
                        float val = (float)mVip.CashAdd / (float)amountForUpVip;
                        VipProgressBar.value = val;
                    }
                    else
                    {
                        VipProgressBar.value = 1;
                    }
                }
            }
            else
            {
                RootObj0.SetActive(true);
                RootObj.SetActive(false);
            }
        }

        if (ScrollView != null)
        {
            // The starting page is the first level whose gift is unclaimed, capped at the highest
            // page the player may open: the level itself at VIP 20, level+1 below that. Example:
            // at VIP 5 with gifts 1 and 2 claimed, page 3 opens. With all five claimed,
            // GetIndexForBuy returns 6, which equals level+1. A result of -1 falls back to the
            // cap.
            if (mVip.VipLevel == 20)
            {
                if (GetIndexForBuy() <= mVip.VipLevel && GetIndexForBuy() > 0)
                {
                mNowUsePage = GetIndexForBuy();
            }
                else
                {
                    mNowUsePage = mVip.VipLevel;
                }
            }
            else if (mVip.VipLevel > 0)
            {
                if (GetIndexForBuy() <= mVip.VipLevel+1 && GetIndexForBuy() > 0)
                {
                    mNowUsePage = GetIndexForBuy();
                }
                else
                {
                    mNowUsePage = mVip.VipLevel + 1;
                }
            }
            else
            {
                mNowUsePage = mVip.VipLevel;
            }

            // Up is hidden on page 1 and down on page 20, the two ends of stepping.
            if (mNowUsePage == 1)
            {
                UpBtn.gameObject.SetActive(false);
            }
            else
            {
                UpBtn.gameObject.SetActive(true);
            }

            if (mNowUsePage == 20)
            {
                DownBtn.gameObject.SetActive(false);
            }
            else
            {
                DownBtn.gameObject.SetActive(true);
            }

            mChargeVipData = GetVipList(mNowUsePage);
            ScrollView.Init(mChargeVipData.Count, OnCreateScrollCell, OnSelectScrollCell);
            ScrollView.UpdateView(-1);
        }
    }

    private void OnUpBtnClick()
    {
        // Steps one level lower, never below page 1, refreshes both buttons and rebuilds the list
        // for the new page.
        if(mNowUsePage - 1 >= 1)
        {
            mNowUsePage--;

            if (mNowUsePage == 1)
            {
                UpBtn.gameObject.SetActive(false);
            }
            else
            {
                UpBtn.gameObject.SetActive(true);
            }

            if (mNowUsePage == 20)
            {
                DownBtn.gameObject.SetActive(false);
            }
            else
            {
                DownBtn.gameObject.SetActive(true);
            }

            mChargeVipData = GetVipList(mNowUsePage);
            ScrollView.Init(mChargeVipData.Count, OnCreateScrollCell, OnSelectScrollCell);
            ScrollView.UpdateView(-1);
        }
    }

    private void OnDownBtnClick()
    {
        // Steps one level higher, up to page 20. A player below VIP 15 loses the down button on
        // page 15, so stepping stops there.
        if (mNowUsePage +1  < MAX_VIP_LEVEL)
        {
            mNowUsePage++;

            if (mNowUsePage == 1)
            {
                UpBtn.gameObject.SetActive(false);
            }
            else
            {
                UpBtn.gameObject.SetActive(true);
            }

            if (mNowUsePage == 20)
            {
                DownBtn.gameObject.SetActive(false);
            }
            else if(mNowUsePage == 15 && mVip.VipLevel < 15)
            {
                DownBtn.gameObject.SetActive(false);
            }
            else 
            {
                DownBtn.gameObject.SetActive(true);
            }

            mChargeVipData = GetVipList(mNowUsePage);
            ScrollView.Init(mChargeVipData.Count, OnCreateScrollCell, OnSelectScrollCell);
            ScrollView.UpdateView(-1);
        }
    }


    public List<ChargeVipData> GetVipList(int vipLevel)
    {
        if (mVip == null)
        {
            return null;
        }
        List<ChargeVipData> chargeVipData = new List<ChargeVipData>();
        List<UIDataVip> listVipData = UIDataUtil.GetLstVip();
        // Levels beyond the VIP data list have no rows, and null is returned, just as when VipInfo
        // is missing.
        if (listVipData.Count <= vipLevel)
        {
            return null;
        }

        // Rows stop at 15 or at the first privilege with an empty name. privilegeInfos must
        // therefore hold 15 entries, or an empty name earlier.
        int maxCount = 15;      // 最大列数目
        for (int i = 0;i < maxCount; ++i)
        {
            if (string.IsNullOrEmpty(listVipData[vipLevel].privilegeInfos[i].privilege_name))
            {
                break;
            }
            ChargeVipData itemData = new ChargeVipData();

            if (vipLevel > 0)
            {
                itemData.open = true;
            }
            else
            {
                itemData.open = false;
            }

            // Pages more than one level above the player get isGray false, which the cell turns
            // into a grayed background. Example: at VIP 3, pages 0 to 4 keep the normal background
            // and page 5 is grayed.
            if (vipLevel > mVip.VipLevel +1)
            {
                itemData.isGray = false;
            }
            else
            {
                itemData.isGray = true;
            }

            // A row counts as reached when the player's level is at least the page level.
            if (mVip.VipLevel < vipLevel)
            {
                itemData.isReached = false;
            }
            else
            {
                itemData.isReached = true;
            }
            // Every row on a page shares the page's gift state, but the cell uses it only on row
            // 0.
            itemData.isBought = CheckBoughtByLevel(vipLevel);
            itemData.vipLevel = listVipData[vipLevel].privilegeInfos[i].privilege_level;
            itemData.vipPriName = listVipData[vipLevel].privilegeInfos[i].privilege_name;
            itemData.vipPriDesc = listVipData[vipLevel].privilegeInfos[i].privilege_desc;
            itemData.icoRecommand = listVipData[vipLevel].privilegeInfos[i].privilege_ico;
            itemData.linkID = listVipData[vipLevel].privilegeInfos[i].privilege_linkid;
            itemData.isRecommand = listVipData[vipLevel].privilegeInfos[i].privilege_isrecommand;

            chargeVipData.Add(itemData);
        }
        return chargeVipData;
    }

    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        DlgChargeVIPCell cmp = item.GetComponent<DlgChargeVIPCell>();
        if (cmp != null)
        {
            cmp.Init(mChargeVipData[index], index);
        }
    }

    public void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        // Only rows with a positive link ID react to selection.
        if (mChargeVipData[index] != null && mChargeVipData[index].linkID > 0)
        {
            if (UEGlobal.GetLinkOperateMan() != null)
            {
                UEGlobal.GetLinkOperateMan().LinkOperate(mChargeVipData[index].linkID);
            }
            return;
        }
    }

    public bool CheckBoughtByLevel(int level)
    {
        bool isGot = false;
        if (UEGlobal.GetHostUser() == null)
        {
            return false;
        }
        // VipInfo is re-read from the host user on each call and replaces mVip.
        mVip = UEGlobal.GetHostUser().VipInfo;

        if (mVip == null)
        {
            return false;
        }
        // Bit n of VipGiftReceived marks level n's gift as claimed, and bit 0 is never read.
        // Example: with VipGiftReceived 10, levels 1 (mask 2) and 3 (mask 8) are claimed and level
        // 2 (mask 4) is not. Levels above the player's level always count as unclaimed.
        if (level <= mVip.VipLevel && level > 0)
        {
            isGot = (mVip.VipGiftReceived & (1 << level)) > 0 ? true : false;
        }
        return isGot;
    }

    public override void OnShow()
    {
        base.OnShow();
        // Rebuilds the current page each time the panel is shown, so gift claims made in the
        // meantime appear. A null list leaves the scroll view as it was.
        mChargeVipData = GetVipList(mNowUsePage);
        if (ScrollView != null && mChargeVipData != null)
        {
            ScrollView.Init(mChargeVipData.Count, OnCreateScrollCell, OnSelectScrollCell);
            ScrollView.UpdateView(-1);
        }
    }

    public int GetIndexForBuy()
    {
        // Returns the lowest level from 1 to 20 whose gift is unclaimed, or -1 when all are
        // claimed. Because CheckBoughtByLevel is false above the player's level, the result is at
        // most level+1.
        int max = 21;
        int index = -1;
        for (int i=1;i<max;i++)
        {
            if(!CheckBoughtByLevel(i))
            {
                return i;
            }
        }
        return index;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mChargeVipData = null;
    }
}

/// <summary>
/// Renders one ChargeVipData row. The open flag picks between the no-VIP layout and the VIP layout.
/// </summary>
public class DlgChargeVIPCell : DlgGridCell
{
    public GameObject RootObj0;
    public GameObject RootObj;
    public GameObject HaveGotObj;
    public GameObject HaventGotObj;

    public GameObject GiftObj;
    public GameObject OtherObj;
    public GameObject HaveBoughtObj;
    public GameObject HaventBoughtObj;

    public UISprite BgSprite;

    public UISprite LevelLabel0;
    public UILabel PriDescLabel0;
    public UILabel PriNameLabel0;
    public GameObject IcoRecommand0;

    public UILabel PriDescLabel;
    public UILabel PriNameLabel;
    public GameObject IcoRecommand;

    public UISprite LevelLabelOther;

    public UILabel PriNameLabelNtGot;
    public UISprite LevelLabelNtGot;
    public UILabel PriDescLabelNtGot;

    public void Init(DlgChargeVIP.ChargeVipData data, int index)
    {
        if (RootObj0 == null || RootObj == null)
        {
            return;
        }

        // VIP pages use RootObj. Within it, a reached page shows the got view, and an unreached
        // page shows the not-got view with name, level icon and description.
        if (data.open)
        {
            RootObj0.SetActive(false);
            RootObj.SetActive(true);

            if (PriDescLabel != null)
            {
                PriDescLabel.text = data.vipPriDesc;
            }

            if (PriNameLabel != null)
            {
                PriNameLabel.text = data.vipPriName;
            }

            if (IcoRecommand != null)
            {
                IcoRecommand.SetActive((data.isRecommand > 0) ? true : false);
            }

            if (HaveGotObj != null && HaventGotObj != null)
            {
                if (data.isReached)
                {
                    HaveGotObj.SetActive(true);
                    HaventGotObj.SetActive(false);

                    // On a reached page the first row carries the level gift and shows it as
                    // claimed or unclaimed. Later rows show a level icon instead.
                    if (index == 0)
                    {
                        GiftObj.SetActive(true);
                        OtherObj.SetActive(false);
                        if (data.isBought)
                        {
                            HaveBoughtObj.SetActive(true);
                            HaventBoughtObj.SetActive(false);
                        }
                        else
                        {
                            HaveBoughtObj.SetActive(false);
                            HaventBoughtObj.SetActive(true);
                        }
                    }
                    else
                    {
                        GiftObj.SetActive(false);
                        OtherObj.SetActive(true);

                        if (LevelLabelOther != null)
                        {
                            UEUITools.SetSpriteName(LevelLabelOther, UIUtility.GetIconName((uint)data.vipLevel));
                        }
                    }
                }
                else
                {
                    HaveGotObj.SetActive(false);
                    HaventGotObj.SetActive(true);

                    if (PriNameLabelNtGot != null)
                    {
                        PriNameLabelNtGot.text = data.vipPriName;
                    }

                    if (LevelLabelNtGot != null)
                    {
                        UEUITools.SetSpriteName(LevelLabelNtGot, UIUtility.GetIconName((uint)data.vipLevel));
                    }

                    if(PriDescLabelNtGot != null)
                    {
                        PriDescLabelNtGot.text = data.vipPriDesc;
                    }
                }
            }
        }
        else
        {
            RootObj0.SetActive(true);
            RootObj.SetActive(false);

            if (LevelLabel0 != null)
            {
                UEUITools.SetSpriteName(LevelLabel0, UIUtility.GetIconName((uint)data.vipLevel));
            }

            if (PriDescLabel0 != null)
            {
                PriDescLabel0.text = data.vipPriDesc;
            }

            if (PriNameLabel0 != null)
            {
                PriNameLabel0.text = data.vipPriName;
            }

            if (IcoRecommand0 != null)
            {
                IcoRecommand0.SetActive((data.isRecommand > 0) ? true : false);
            }
        }

        // The background sprite name comes from icoRecommand. It is grayed when isGray is false,
        // that is, on pages more than one level above the player's level.
        if (BgSprite != null)
        {
            UEUITools.SetSpriteName(BgSprite, data.icoRecommand);
            if (!data.isGray)
            {
                BgSprite.SetGray(true);
            }
            else
            {
                BgSprite.SetGray(false);
            }
        }
    }
}
