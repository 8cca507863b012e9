/*
 * Welfare page for the bound side. It shows the host player's CID as a code that can be copied,
 * the rewards from the system mail named by the activity's first parameter, and the number of
 * entries in the welfare manager's RoleBoundInfo. Each time the page is shown it asks the server
 * for bind info. RefreshCallBackNum re-reads the count on init, on activity changes and through
 * RefreshBoundInfo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GNET;

public class DlgWelfareReturnBound : DlgWelfareBase {

    public UILabel KeyLabel;
    public UILabel CallBackLabel;
    public DlgGridView AwardView;
    public DlgButton CopyBtn;
    public DlgButton BoundInfoBtn;
    public UITexture Texture;
    public string TexturePath;

    List<UECommonAward> mAwardLst;

    protected override void OnInitActivity()
    {
        base.OnInitActivity();
        if (CopyBtn != null)
        {
            CopyBtn.SetOnClickCallback(CopyOnClick);
        }
        UEHostPlayer PlayerInfo = UEGlobal.GetHostPlayer();
        if (PlayerInfo != null)
        {
            if (KeyLabel != null)
            {
                // The CID fills the BOUND_CODE format string; if there is no host player, the
                // label keeps its text.
                KeyLabel.text = string.Format(UEGlobal.GetString("BOUND_CODE"), PlayerInfo.CID);
            }
        }
        if (CopyBtn != null)
        {
            CopyBtn.SetOnClickCallback(CopyOnClick);
        }
        if (BoundInfoBtn != null)
        {
            BoundInfoBtn.SetOnClickCallback(BoundInfoOnClick);
        }
        if (mActivity != null)
        {
            uint mailid = (uint)mActivity.GetParam1();
            mAwardLst = UEMailMan.GetSystemMailAward(mailid);
            if (mAwardLst != null && AwardView != null)
            {
                AwardView.Init(mAwardLst.Count, PrizeViewCellCreate);
                AwardView.UpdateView();
            }
            // Refreshed here only when an activity is set. Without one, the label keeps its
            // previous text until the activity info changes or RefreshBoundInfo is called.
            RefreshCallBackNum();
        }
        if (Texture != null)
        {
            UEGlobal.GetUIAsset(TexturePath, TextureLoaded, false);
        }
    }

    private void TextureLoaded(string str, System.Object obj)
    {
        if (obj == null)
        {
            return;
        }
        if (Texture != null)
        {
            Texture.mainTexture = obj as UnityEngine.Texture;
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // Requests bind info for the host player every time the page is shown, not only on the
        // first show.
        UEC2SDlv.GetRoleBindInfo(UEGlobal.GetHostPlayerID());
    }

    protected override void OnActivityInfoChanged()
    {
        base.OnActivityInfoChanged();
        RefreshCallBackNum();
    }

    void RefreshCallBackNum()
    {
        int count = 0;
        UEWelfareMan manWelfare = UEGlobal.GetWelfareMan();
        if (manWelfare != null && manWelfare.RoleBoundInfo != null)
        {
            // Shows 0 when the manager or its list is missing.
            count = manWelfare.RoleBoundInfo.Count;
        }
        if (CallBackLabel != null)
        {
            CallBackLabel.text = string.Format(UEGlobal.GetString("BOUND_CALLBACK_NUM"), count);
        }
    }

    void PrizeViewCellCreate(DlgGridCell cell, int index)
    {
        DlgAwardCell awardcell = cell as DlgAwardCell;
        if (awardcell != null)
        {
            awardcell.InitAward(mAwardLst[index].AwardType, mAwardLst[index].AwardNum, (uint)mAwardLst[index].AwardId);
        }
    }

    void CopyOnClick()
    {
        UEHostPlayer PlayerInfo = UEGlobal.GetHostPlayer();
        if (PlayerInfo == null)
        {
            return;
        }
        // Copies the bare CID, not the formatted label text.
        UEUITools.CopyText(PlayerInfo.CID.ToString());
    }

    void BoundInfoOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgWelfareReturnBoundInfo>();
    }

    public void RefreshBoundInfo()
    {
        RefreshCallBackNum();
    } 
}
