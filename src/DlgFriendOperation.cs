/*
 * Drives the operation menu shown for another player in chat. Init stores the target role ID and
 * name, shows the OperTypeRoots container whose index equals the OperType value, and returns to
 * the main button page. OnInit wires each button array to a handler, and most handlers first check
 * for a positive role ID and then send a request through UEC2SDlv or a manager. MoreBtn and
 * BackToMainBtn switch between the MainObj and MoreObj pages. Several handlers close DlgChatNormal
 * and open DlgChatFriend afterwards.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class DlgFriendOperation : DlgChild
{
    public enum OperType
    {
        /// <summary>
        /// None is -1, so it matches no OperTypeRoots index. The other values index the roots in
        /// declaration order: Friend 0, TempFriend 1, Normal 2.
        /// </summary>
        None = -1,
        Friend,
        TempFriend,
        Normal,
    }

    /// <summary>
    /// The fields are arrays so the same label or action can appear on several layouts. Every
    /// button in an array gets the same callback.
    /// </summary>
    public UILabel[] FriendName; 
    public DlgButton[] AddBlackBtn;
    public DlgButton[] DeleteFriendBtn;
    public DlgButton[] ViewFriendBtn;
    public DlgButton[] InviteTeamBtn;
    public DlgButton[] AddFriendBtn;
    public DlgButton[] InviteLeagueBtn;
    public DlgButton[] PrivateChatBtn;
    public DlgButton[] BackBtn;
    public DlgButton[] SendMailBtn;

    public DlgButton[] MoreBtn;
    public DlgButton[] BackToMainBtn;
    public DlgButton[] ReportBtn;
    public GameObject[] MainObj;
    public GameObject[] MoreObj;
    public int MainBtnTweenGroupID = 1;
    public int MoreBtnTweenGroupID = 2;
    public DlgContainer[] OperTypeRoots;

    private long mRoleID;
    private string mPlayerName;
    private OperType mOperType = OperType.None;

    public override void OnInit()
    {
        base.OnInit();

        UEUITools.SetBtnsOnClickCallback(AddBlackBtn, AddBlackBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(DeleteFriendBtn, DeleteFriendBtnBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(ViewFriendBtn, ViewFriendBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(InviteTeamBtn, InviteTeamBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(AddFriendBtn, AddFriendBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(BackBtn, BackBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(InviteLeagueBtn, InviteLeagueBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(SendMailBtn, SendMailBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(MoreBtn, MoreBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(BackToMainBtn, BackToMainBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(ReportBtn, ReportBtnOnClick);
        UEUITools.SetBtnsOnClickCallback(PrivateChatBtn, PrivateChatBtnOnClick);

        // Starts with every root hidden, since None selects no index.
        SetOperType(OperType.None);
    }

    private void ReportBtnOnClick()
    {
        if (mRoleID > 0)
        {
            UEC2SDlv.WorldChatReport(mRoleID);
        }
    }

    private void PrivateChatBtnOnClick()
    {
        if (mRoleID > 0)
        {
            //如果不是好友，先加然后跳转
            if (UEGlobal.GetFriendMan() != null && UEGlobal.GetFriendMan().GetFriendByID(mRoleID) != null)
            {
                DlgChatMain.ChatWithFriend(mRoleID);
            }
            else
            {
                UEC2SDlv.AddFriend(mRoleID);

                if (UEGlobal.GetChatMan() != null)
                {
                    UEGlobal.GetChatMan().WaitToPrivateChatRoleID = mRoleID;
                }
            }
        }
    }

    private void BackToMainBtnOnClick()
    {
        ShowMoreBtns(false);
    }

    private void MoreBtnOnClick()
    {
        ShowMoreBtns(true);
    }

    public long GetRoleID()
    {
        return mRoleID;
    }

    public OperType GetOperType()
    {
        return mOperType;
    }

    private void SetOperType(OperType type)
    {
        mOperType = type;

        if (OperTypeRoots != null)
        {
            for (int i = 0; i < OperTypeRoots.Length; i++)
            {
                if (OperTypeRoots[i] != null)
                {
                    // Every root is hidden first, so a type switch never leaves two visible. An
                    // out-of-range id, such as -1 for None, leaves all of them hidden.
                    OperTypeRoots[i].Show(false);
                }
            }

            int id = (int)type;
            if (id >= 0 && id < OperTypeRoots.Length)
            {
                if (OperTypeRoots[id] != null)
                {
                    OperTypeRoots[id].Show(true);
                }
            }
        }

        // Every type change returns the menu to its main page.
        ShowMoreBtns(false);
    }

    private void ShowMoreBtns(bool isShow)
    {
        if (MainObj != null)
        {
            for (int i = 0; i < MainObj.Length; i++)
            {
                if (MainObj[i] != null)
                {
                    MainObj[i].SetActive(!isShow);
                }
            }
        }

        if (MoreObj != null)
        {
            for (int i = 0; i < MoreObj.Length; i++)
            {
                if (MoreObj[i] != null)
                {
                    MoreObj[i].SetActive(isShow);
                }
            }
        }


        // Both tween groups on this object play on every toggle, in either direction.
        UEUITools.PlayTween(gameObject, MainBtnTweenGroupID);
        UEUITools.PlayTween(gameObject, MoreBtnTweenGroupID);
    }

    private void SetContent(string name)
    {
        if (FriendName != null)
        {
            for (int i = 0; i < FriendName.Length; i++)
            {
                if (FriendName[i] != null)
                {
                    FriendName[i].text = name;
                }
            }
        }
    }

    private void AddBlackBtnOnClick()
    {
        if (mRoleID > 0)
        {
            UEC2SDlv.AddToBlackList(mRoleID);

            //关掉自己，打开好友
            UEGlobal.GetUIMan().CloseDialog<DlgChatNormal>();
            UEGlobal.GetUIMan().OpenDialog<DlgChatFriend>();
        }
    }

    private void DeleteFriendBtnBtnOnClick()
    {
        if (mRoleID > 0)
        {
            // Temporary friends are removed with a separate delete request.
            if (mOperType == OperType.TempFriend)
            {
                UEC2SDlv.DeleteTempFriend(mRoleID);
            }
            else
            {
                UEC2SDlv.DeleteFriend(mRoleID);
            }

            //关掉自己，打开好友
            UEGlobal.GetUIMan().CloseDialog<DlgChatNormal>();
            UEGlobal.GetUIMan().OpenDialog<DlgChatFriend>();
        }
    }

    private void AddFriendBtnOnClick()
    {
        if (mRoleID > 0)
        {
            UEC2SDlv.AddFriend(mRoleID);
        }
    }

    private void ViewFriendBtnOnClick()
    {
        if (mRoleID > 0)
        {
            // The observe target's name and ID are set on UEObserveMan before the equipment detail
            // request is sent.
            UEObserveMan.Get().Name = mPlayerName; 
            UEObserveMan.Get().ObservePlayerId = mRoleID;
            UEC2SCmd.CmdPlayerEquipDetail(mRoleID);
        }
    } 

    private void InviteTeamBtnOnClick()
    {
        if (mRoleID > 0)
        {
            // Team invites are refused with an error notice on the central server and inside the
            // chaos maze map, and no request is sent in either case.
            if (UEGlobal.IsServerCentral())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
                return;
            }

            if (UEPlayerUtil.IsHostInChaosMazeMap())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
                return;
            }

            UEC2SDlv.TeamInvite(mRoleID);
        }
    }

    private void BackBtnOnClick()
    {
        //关掉自己，打开好友
        UEGlobal.GetUIMan().CloseDialog<DlgChatNormal>();
        UEGlobal.GetUIMan().OpenDialog<DlgChatFriend>();
    }

    private void InviteLeagueBtnOnClick()
    {
        if (UEGlobal.GetLeagueMan() != null)
        {
            UEGlobal.GetLeagueMan().RequestLeagueInvite(mRoleID);  
        }
    }

    private void SendMailBtnOnClick()
    {
        DlgMailEdit dlg = UEGlobal.GetUIMan().OpenDialog<DlgMailEdit>();
        if (null != dlg)
        {
            // The receiver is filled in only when OpenDialog returns a dialog.
            dlg.SetReceiver(mRoleID, mPlayerName);
        }
    }

    public void Init(OperType type, long playerID, string playerName)
    {
        // The previous target is captured before it is overwritten, so a change of player can be
        // detected below.
        long lastRoleID = mRoleID;
        // SetOperType shows this type's root and resets to the main page before the new ID and
        // name are stored.
        SetOperType(type);
        mRoleID = playerID;
        mPlayerName = playerName;
        SetContent(playerName);

        // The root's tween group 1 replays only for a Normal menu opened on a different player
        // than last time. Reopening it on the same player, for example ID 42 twice, does not
        // replay it.
        if (lastRoleID != playerID && type == OperType.Normal)
        {
            int id = (int)type;
            if (id >= 0 && id < OperTypeRoots.Length)
            {
                if (OperTypeRoots[id] != null)
                {
                    UEUITools.PlayTween(OperTypeRoots[id].gameObject, 1);
                }
            }
        }
    }
}
