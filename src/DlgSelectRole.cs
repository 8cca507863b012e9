/*
 * Lists the account's roles from UELogin in a scroll view and keeps the chosen row in mSelected,
 * which drives the name and level labels and decides which of the enter, delete and undo buttons
 * show. RefreshRoles runs on every show and picks the starting row from the static msActedRoleId
 * while that role still exists, else from the id saved in PlayerPrefs. Entering the game saves the
 * role id, clears msActedRoleId and sends the select request. Delete, after a yes/no box, and undo
 * record the role id before sending their requests.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Rpcdata;

/// <summary>
/// The role list: pick a role and enter the game (SelectRole), create another role, or delete /
/// undo the deletion of the selected one.
/// </summary>
public class DlgSelectRole : DlgPanel
{
    /// <summary>
    /// The PlayerPrefs key under which OnEnterGameClick stores the entered role's id as a decimal
    /// string; RefreshRoles compares it with each role id's ToString.
    /// </summary>
    public const string SELECTED_ROLE_KEY = "selectedRoleId";

    public DlgScrollView _roleList;
    public UILabel _roleName;
    public UILabel _roleLevel;
    public DlgButton _enterGame;
    public DlgButton _createRole;
    public DlgButton _deleteRole;
    public DlgButton _undoDelete;
    public DlgButton _backBtn;

    /// <summary>
    /// Rebuilt on each refresh; list cell indexes and mSelected both index into it.
    /// </summary>
    private List<NetRoleInfo> mRoles = new List<NetRoleInfo>();
    /// <summary>
    /// -1 means no role; GetSelectedRole returns null for it and for any index outside mRoles.
    /// </summary>
    private int mSelected = -1;
    // the role a delete or undo was last sent for, until a role enters the game
    private static long msActedRoleId = 0;

    public override void OnInit()
    {
        base.OnInit();
        if (_enterGame != null)
        {
            _enterGame.SetOnClickCallback(OnEnterGameClick);
        }
        if (_createRole != null)
        {
            _createRole.SetOnClickCallback(OnCreateRoleClick);
        }
        if (_deleteRole != null)
        {
            _deleteRole.SetOnClickCallback(OnDeleteRoleClick);
        }
        if (_undoDelete != null)
        {
            _undoDelete.SetOnClickCallback(OnUndoDeleteClick);
        }
        if (_backBtn != null)
        {
            _backBtn.SetOnClickCallback(OnBackClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshRoles();
    }

    /// <summary>
    /// Lists the account's roles and selects the one a delete or undo was sent for, else the one
    /// last played (else the first).
    /// </summary>
    public void RefreshRoles()
    {
        // A new list is built, so mRoles does not share the collection UELogin returns.
        mRoles = new List<NetRoleInfo>(UELogin.Get().GetRoleInfos());
        int sel = 0;
        string saved = PlayerPrefs.GetString(SELECTED_ROLE_KEY, string.Empty);
        // The acted-on role wins over the saved id only while UELogin still returns a role for
        // that id; otherwise the last played id is used.
        if (UELogin.Get().GetRoleInfo(msActedRoleId) != null)
        {
            saved = msActedRoleId.ToString();
        }
        // Example: with role ids 7, 12 and 30 and saved "12", sel becomes 1; a saved id that
        // matches none leaves sel at 0, the first role.
        for (int i = 0; i < mRoles.Count; i++)
        {
            if (mRoles[i].id.ToString() == saved)
            {
                sel = i;
                break;
            }
        }
        if (_roleList != null)
        {
            _roleList.Init(mRoles.Count, OnCreateRoleCell, OnSelectRoleCell);
            // With no roles, -1 is passed so no cell is selected; SelectRole(-1) then blanks both
            // labels and hides enter, delete and undo.
            _roleList.UpdateView(mRoles.Count > 0 ? sel : -1);
        }
        SelectRole(mRoles.Count > 0 ? sel : -1);
        // an account holds at most MAX_ROLE_NUM roles
        if (_createRole != null)
        {
            // Example: with a maximum of 3, an account holding 2 roles sees the create button and
            // one holding 3 does not.
            _createRole.Show(mRoles.Count < UEUtility.MAX_ROLE_NUM);
        }
    }

    public NetRoleInfo GetSelectedRole()
    {
        return mSelected >= 0 && mSelected < mRoles.Count ? mRoles[mSelected] : null;
    }

    public static string GetRoleText(NetRoleInfo role)
    {
        return UEDataUtil.UnmarshalString(role.name) + " " + UIUtility.GetLevelText(role.level);
    }

    private void OnCreateRoleCell(DlgGridCell cell, int index)
    {
        // Component 0 is tried first; if it is not a label, the cell's children are searched.
        UILabel label = cell.GetCellComponent<UILabel>(0);
        if (label == null)
        {
            label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        }
        if (label != null && index >= 0 && index < mRoles.Count)
        {
            label.text = GetRoleText(mRoles[index]);
        }
    }

    private void OnSelectRoleCell(DlgGridCell cell, int index)
    {
        SelectRole(index);
    }

    /// <summary>
    /// Shows the role; a role waiting for deletion cannot enter and offers the undo.
    /// </summary>
    public void SelectRole(int index)
    {
        mSelected = index;
        NetRoleInfo role = GetSelectedRole();
        // A delete_time above zero marks a role that is waiting for deletion.
        bool deleting = role != null && role.delete_time > 0;
        if (_roleName != null)
        {
            _roleName.text = role != null ? UEDataUtil.UnmarshalString(role.name) : string.Empty;
        }
        if (_roleLevel != null)
        {
            _roleLevel.text = role != null ? UIUtility.GetLevelText(role.level) : string.Empty;
        }
        if (_enterGame != null)
        {
            // Enter and delete hide together for a role waiting for deletion, and undo shows only
            // then; with no role, all three hide.
            _enterGame.Show(role != null && !deleting);
        }
        if (_deleteRole != null)
        {
            _deleteRole.Show(role != null && !deleting);
        }
        if (_undoDelete != null)
        {
            _undoDelete.Show(deleting);
        }
    }

    /// <summary>
    /// Enters the game with the selected role; the button hides until SelectRole_Re answers.
    /// </summary>
    private void OnEnterGameClick()
    {
        NetRoleInfo role = GetSelectedRole();
        // The same rule SelectRole applies to the buttons is checked again here before any request
        // goes out.
        if (role == null || role.delete_time > 0)
        {
            return;
        }
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        if (gameRun != null)
        {
            gameRun.SelRoleInfo = role;
        }
        // Saved so the next RefreshRoles selects this role again.
        PlayerPrefs.SetString(SELECTED_ROLE_KEY, role.id.ToString());
        // Cleared so a later refresh follows the saved id instead of an earlier delete or undo.
        msActedRoleId = 0;
        if (_enterGame != null)
        {
            _enterGame.Hide();
        }
        UEC2SDlv.SelectRole(role.id, 0);
    }

    private void OnCreateRoleClick()
    {
        UELogin.Get().SetLoginState(UELogin.LOG_STATE.LOGIN_CREATEROLE);
    }

    private void OnDeleteRoleClick()
    {
        NetRoleInfo role = GetSelectedRole();
        if (role == null)
        {
            return;
        }
        // role.id goes in as the box's extra data and comes back boxed as roleId in
        // OnDeleteConfirm.
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, UEDataUtil.UnmarshalString(role.name), string.Empty, OnDeleteConfirm, role.id);
    }

    private void OnDeleteConfirm(DlgMsgBox.MB_BUTTON btn, object roleId, object info2, object info3)
    {
        // Only OK confirms; the is-long test guards the cast, since the id arrives as an object.
        if (btn == DlgMsgBox.MB_BUTTON.OK && roleId is long)
        {
            msActedRoleId = (long)roleId;
            UEC2SDlv.DeleteRole((long)roleId);
        }
    }

    private void OnUndoDeleteClick()
    {
        NetRoleInfo role = GetSelectedRole();
        if (role != null && role.delete_time > 0)
        {
            // Recorded so that the next refresh selects this role again.
            msActedRoleId = role.id;
            UEC2SDlv.UndoDeleteRole(role.id);
        }
    }

    private void OnBackClick()
    {
        UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
    }
}
