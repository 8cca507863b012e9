/*
 * Welfare page for binding to a partner by code. RefreshBindInfo shows the rewards from the system
 * mail named by the activity's first parameter, and switches between an entry form and the bound
 * partner's details. The click handler parses the typed code as a 64-bit id and sends a bind
 * request with the activity id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GNET;
using GNET.Rpcdata;

public class DlgWelfareReturnBind : DlgWelfareBase {

    public GameObject UnBindNode;
    public UIInput CodeInput;
    public DlgButton GetPrizeBtn;
    public DlgGridView PrizeView;      
    public GameObject BindNode;
    public UISprite Icon;
    public UILabel ServerLabel;
    public UILabel RoleNameLabel;

    List<UECommonAward> mAwardLst;

    protected override void OnInitActivity()
    {
        base.OnInitActivity();
        RefreshBindInfo();      
    }

    public void RefreshBindInfo()
    {
        // Starts in the unbound layout and switches only once a bind record is found below.
        if (UnBindNode != null)
        {
            UnBindNode.SetActive(true);
        }
        if (BindNode != null)
        {
            BindNode.SetActive(false);
        }
        if (GetPrizeBtn != null)
        {
            GetPrizeBtn.SetOnClickCallback(PrizeBtnOnClick);
        }
        if (mActivity != null)        
        {
            uint mailid = (uint)mActivity.GetParam1();
            mAwardLst = UEMailMan.GetSystemMailAward(mailid);
            if (mAwardLst != null && PrizeView != null)
            {
                PrizeView.Init(mAwardLst.Count, PrizeViewCellCreate);
                PrizeView.UpdateView();
            }
        }

        UEWelfareMan manWelfare = UEGlobal.GetWelfareMan();
        RoleBindDetail RoleBind = null;
        if (manWelfare != null && manWelfare.RoleBindInfo != null)
        {
            // Only the first bind record is shown; an empty or missing list keeps the entry form.
            if (manWelfare.RoleBindInfo.Count > 0)
            {
                RoleBind = manWelfare.RoleBindInfo[0];
            }
        }
        
        if (RoleBind == null)
        {
            if (UnBindNode != null)
            {
                UnBindNode.SetActive(true);
            }
            if (BindNode != null)
            {
                BindNode.SetActive(false);
            }
        }
        else
        {
            if (BindNode != null)
            {
                BindNode.SetActive(true);
            }
            if (UnBindNode != null)
            {
                UnBindNode.SetActive(false);
            }
                
            if (Icon != null)
            {
                UEUITools.SetSpriteName(Icon, UEPlayerUtil.GetHeadIcon(RoleBind.prof,RoleBind.gender));
            }

            if (ServerLabel != null)
            {
                string serverName = UEGlobal.GetServerNameByPlayerID(RoleBind.roleid);
                ServerLabel.text = serverName;
            }

            if (RoleNameLabel != null)
            {
                // The role name is decoded as Unicode text before display.
                RoleNameLabel.text = RoleBind.name.getString("UNICODE");
            }
        }
    }

    void PrizeViewCellCreate(DlgGridCell cell, int index)
    {
        DlgAwardCell awardcell = cell as DlgAwardCell;
        if (awardcell != null)
        {
            // index comes from the grid, which was sized from mAwardLst.Count, so it stays in
            // range for that list.
            awardcell.InitAward(mAwardLst[index].AwardType, mAwardLst[index].AwardNum, (uint)mAwardLst[index].AwardId);
        }
    }

    void PrizeBtnOnClick()
    {
        if (CodeInput != null)
        {
            // Empty input is ignored without a message. Text that is not a whole number in Int64
            // range, such as "12a", shows BIND_CODE_ERR, while "12345" sends partner id 12345.
            if (string.IsNullOrEmpty(CodeInput.value))
            {
                return;
            }
            Int64 partnerid = 0;     
            if (Int64.TryParse(CodeInput.value, out partnerid))
            {
                UEC2SCmd.BindPartner(partnerid, mActivity.GetID());
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("BIND_CODE_ERR"), DlgTipMan.MessageType.ERROR);
            }
        }
    }
}
