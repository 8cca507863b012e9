/*
 * Shows the roles bound for the return welfare. OnInit reads RoleBoundInfo from the welfare
 * manager. A null or empty list shows the unbound node. Otherwise the bound node is shown, and a
 * grid gets one cell per role, filled by BoundCellCreate.
 */
using System;
using UnityEngine;
using GNET.Rpcdata;

public class DlgWelfareReturnBoundInfo : DlgPanel
{
    public GameObject UnBoundNode = null;
    public GameObject BoundNode = null;

    public DlgGridView BoundView = null;

    private UEWelfareMan mWelfareMan = null;

    public override void OnInit()
    {
        base.OnInit();

        mWelfareMan = UEGlobal.GetWelfareMan();
        // Without a welfare manager, neither node is toggled and the grid stays empty.
        if (mWelfareMan == null) { return; }

        if (mWelfareMan.RoleBoundInfo == null ||
            mWelfareMan.RoleBoundInfo.Count == 0)
        {
            // 未绑定状态
            if (UnBoundNode != null)
            {
                UnBoundNode.SetActive(true);
            }

            if (BoundNode != null)
            {
                BoundNode.SetActive(false);
            }
        }
        else
        {
            // 已绑定状态
            if (UnBoundNode != null)
            {
                UnBoundNode.SetActive(false);
            }

            if (BoundNode != null)
            {
                BoundNode.SetActive(true);
            }

            if (BoundView != null)
            {
                BoundView.Init(mWelfareMan.RoleBoundInfo.Count,
                               BoundCellCreate, null);
                BoundView.UpdateView();
            }
        }
    }

    /// <summary>
    /// Reads cell component slots 0 to 3 in turn: the index label, head sprite, server label and
    /// role name.
    /// </summary>
    private void BoundCellCreate(DlgGridCell cell, int index)
    {
        // 序号
        UILabel labelIndex = cell.GetCellComponent<UILabel>(0);
        if (labelIndex != null)
        {
            // The number shown starts at 1, so cell 0 formats BOUND_INFO_INDEX with 1.
            labelIndex.text = string.Format(UEGlobal.GetString("BOUND_INFO_INDEX"), index + 1);
        }

        // 角色信息
        RoleBindDetail roleInfo = mWelfareMan.RoleBoundInfo[index];

        // 头像
        UISprite head = cell.GetCellComponent<UISprite>(1);
        if (head != null)
        {
            UEUITools.SetSpriteName( head,
                UEPlayerUtil.GetHeadIcon(roleInfo.prof, roleInfo.gender) );
        }
        
        // 服务器名
        UILabel labelServer = cell.GetCellComponent<UILabel>(2);
        if (labelServer != null)
        {
            // The server name is looked up from the role id, not taken from the bind record.
            string serverName = UEGlobal.GetServerNameByPlayerID(roleInfo.roleid);
            labelServer.text = serverName;
        }

        // 角色名
        UILabel labelRole = cell.GetCellComponent<UILabel>(3);
        if (labelRole != null)
        {
            // The name becomes text through getString with the "UNICODE" encoding name.
            labelRole.text = roleInfo.name.getString("UNICODE");
        }
    }
}
