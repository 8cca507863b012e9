using System.Text;
using UnityEngine;

/// <summary>
/// 好友聊天面板 - 玩家格子的基本信息
/// </summary>
public class DlgChatRoleCellBase : DlgScrollCell
{
    public GameObject FriendObj;
    public GameObject BlackObj;
    public GameObject TempFriendObj;
    public GameObject FoeObj;
    public GameObject OfflineFriendObj;
    public GameObject KakaoFriendObj;
    public UISprite GenderStr;  // 性别图标
    public UISprite ProfIcon;   // 职业图标
    public UILabel ProfStr;
    public UILabel LvStr;
    public UILabel LineStr;
    public UILabel CellName;
    public UILabel SystemTitle;
    public UILabel BlackTitle;
    public UILabel TempFriendTitle;
    public UILabel FoeTitle;
    public UILabel NewMsg;
    public UILabel OfflineFriendTitle;
    public UILabel KakaoFriendTitle;
    public GameObject OnLineObj;
    public GameObject OffLineObj;
    public GameObject LvObj;

    public UEFriendMan.ROLE_BASE RoleBase;

    /// <summary>
    /// 初始化Cell 显示内容
    /// </summary>
    /// <param name="roleBase"></param>
    public virtual void Init(UEFriendMan.ROLE_BASE roleBase)
    {
        RoleBase = roleBase;

        if (CellName != null)
        {
            CellName.text = roleBase.GetName();
        }

        // Non-game friends hide the profile, level and line widgets and always show as online and
        // not grayed.
        if (RoleBase.IsGameFriend())
        {
            ///设置性别
            UEUITools.SetSpriteName(GenderStr,
            UEPlayerUtil.GetGenderIconName(roleBase.gender), UEUITools.SpriteSetType.None);
            ///设置名字
            if (ProfStr != null)
            {
                ProfStr.text = UEPlayerUtil.GetProfessionName(roleBase.profession);
            }
            ///设置显示头像
            if (ProfIcon != null)
            {
                UEUITools.SetSpriteName(ProfIcon, UEPlayerUtil.GetHeadIcon(roleBase.profession,roleBase.gender), UEUITools.SpriteSetType.None);
            }
            if (LvObj != null)
                LvObj.SetActive(true);
            // LvStr is not null-checked in this branch, unlike the other widgets.
            LvStr.text = roleBase.level.ToString();
            if (RoleBase.isOnLine)
            {
                if (roleBase.isRobot)
                {
                    LineStr.text = UEGlobal.GetString("ROLE_ROBOT");
                }
                else
                {
                    // Line 0 means online with no specific line, so a generic online string is
                    // shown.
                    if (roleBase.line == 0)
                    {
                        LineStr.text = UEGlobal.GetString("ROLE_ONLINE");
                    }
                    else
                    {
                        LineStr.text = UEPlayerUtil.GetLineDesc(roleBase.line);
                    }
                }
				
            }
            else
            {
                LineStr.text = UEGlobal.GetString("ROLE_NOT_IN_LINE");
            }


            if (NewMsg != null)
            {
                // Pending unread text shows a preview and the red point; with none, both are
                // hidden so reused cells do not keep stale state.
                if (!string.IsNullOrEmpty(RoleBase.newMsg))
                {
                    NewMsg.gameObject.SetActive(true);
					NewMsg.text = UEChatMan.ChangeMsgToText(RoleBase.newMsg);
                    ShowRedPoint(true,DlgButton.RedPointType.Red);
                }
                else
                {
                    NewMsg.gameObject.SetActive(false);
                    ShowRedPoint(false, DlgButton.RedPointType.Red);
                }
            }

            // Offline game friends are grayed out.
            SetGray(!RoleBase.isOnLine);
            ///在线离线显示
            if (OnLineObj != null)
            {
                OnLineObj.SetActive(RoleBase.isOnLine);
            }
            if (OffLineObj != null)
            {
                OffLineObj.SetActive(!RoleBase.isOnLine);
            }

        }
        else
        {
            ///设置性别
            if(GenderStr != null)
            {
                GenderStr.gameObject.SetActive(false);
            }
            ///设置名字
            if (ProfStr != null)
            {
				ProfStr.gameObject.SetActive(false);
            }
            ///设置显示头像
            if (ProfIcon != null)
            {
				ProfIcon.gameObject.SetActive(false);
            }
            //设置等级
            if (LvStr != null)
            {
                LvStr.gameObject.SetActive(false);
            }
            //设置线路
            if (LineStr != null)
            {
                LineStr.gameObject.SetActive(false);
            }
            //设置新消息
            if (NewMsg != null)
            {
                NewMsg.gameObject.SetActive(false);
            }
            // Cleared here as well so a reused cell that showed a game friend's unread mark does
            // not keep it.
            ShowRedPoint(false, DlgButton.RedPointType.Red);
            //置灰设置
            SetGray(false);

            //在线离线显示
            if (OnLineObj != null)
            {
                OnLineObj.gameObject.SetActive(true);
            }
            if (OffLineObj != null)
            {
                OffLineObj.gameObject.SetActive(false);
            }
            //等级
            if (LvObj != null)
            {
                LvObj.SetActive(false);
            }
        }
    }



}
