using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Role creation: pick a profession and gender, type or draw a random name, and send CreateRole;
/// the server's CreateRole_Re selects the new role (UEPrtclLogin).
/// </summary>
public class DlgCreateRole : DlgPanel
{
    public const int GENDER_MALE = 0;
    public const int GENDER_FEMALE = 1;

    public UIInput _nameInput;
    public UILabel _profName;
    public DlgButton _createBtn;
    public DlgButton _randomNameBtn;
    public DlgButton _backBtn;
    public DlgButton _maleBtn;
    public DlgButton _femaleBtn;
    /// <summary>
    /// One button per profession, in PROFESSION_TYPE order (the first is profession 1).
    /// </summary>
    public DlgButton[] _profBtns;

    private int mProf = (int)PROFESSION_TYPE.PT_WARRIOR;
    private int mGender = GENDER_MALE;

    public override void OnInit()
    {
        base.OnInit();
        if (_createBtn != null)
        {
            _createBtn.SetOnClickCallback(OnCreateClick);
        }
        if (_randomNameBtn != null)
        {
            _randomNameBtn.SetOnClickCallback(OnRandomNameClick);
        }
        if (_backBtn != null)
        {
            _backBtn.SetOnClickCallback(OnBackClick);
        }
        if (_maleBtn != null)
        {
            _maleBtn.SetOnClickCallback(() => SelectRole(mProf, GENDER_MALE));
        }
        if (_femaleBtn != null)
        {
            _femaleBtn.SetOnClickCallback(() => SelectRole(mProf, GENDER_FEMALE));
        }
        if (_profBtns != null)
        {
            for (int i = 0; i < _profBtns.Length; i++)
            {
                int prof = i + 1;
                if (_profBtns[i] != null)
                {
                    _profBtns[i].SetOnClickCallback(() => SelectRole(prof, mGender));
                    _profBtns[i].SetEnable(IsOpen(prof, GENDER_MALE) || IsOpen(prof, GENDER_FEMALE), true);
                }
            }
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // Starts on the first profession open to creation.
        foreach (PROFESSION_TYPE p in System.Enum.GetValues(typeof(PROFESSION_TYPE)))
        {
            if (IsOpen((int)p, GENDER_MALE))
            {
                SelectRole((int)p, GENDER_MALE);
                return;
            }
            if (IsOpen((int)p, GENDER_FEMALE))
            {
                SelectRole((int)p, GENDER_FEMALE);
                return;
            }
        }
    }

    /// <summary>
    /// Whether the login config lets the profession and gender be created; a pair the config does
    /// not list is not restricted.
    /// </summary>
    public static bool IsOpen(int prof, int gender)
    {
        UELoginRoleConf conf = UELogin.Get().LoginConf;
        UELoginRoleConf.CreateRoleInfo info = conf != null ? conf.GetCreateRoleInfo(prof, gender) : null;
        return info == null || info.open == UELoginRoleConf.ROLE_OPEN.OPEN;
    }

    public bool SelectRole(int prof, int gender)
    {
        if (!IsOpen(prof, gender))
        {
            return false;
        }
        mProf = prof;
        mGender = gender;
        if (_profName != null)
        {
            _profName.text = ((PROFESSION_TYPE)prof).ToString();
        }
        return true;
    }

    public string GetInputName()
    {
        return _nameInput != null ? UEUITools.RemoveNewLine(_nameInput.value) : string.Empty;
    }

    /// <summary>
    /// A name from the random-name generator: at login the local one makes it.
    /// </summary>
    private void OnRandomNameClick()
    {
        SetName(UIRandomname.GetRandomName());
    }

    private void SetName(string name)
    {
        if (_nameInput != null)
        {
            _nameInput.value = name;
        }
    }

    /// <summary>
    /// Checks the name as the rename dialog does, then sends CreateRole.
    /// </summary>
    private void OnCreateClick()
    {
        string name = GetInputName();
        if (string.IsNullOrEmpty(name))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EMPTY_NAME"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (name.Length <= 1)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TOLITTLE_NAME"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (name.Length > UEDistrictConf.GetMaxNameLen())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TOLONG_NAME"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (!UEGlobal.CheckNameBadWords(name))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("INVALID_NAME"), DlgTipMan.MessageType.ERROR);
            return;
        }
        GNET.Rpcdata.CreateRoleInfo info = new GNET.Rpcdata.CreateRoleInfo();
        info.name = new Octets(name);
        info.gender = (byte)mGender;
        info.prof = (byte)mProf;
        UEC2SDlv.CreateRole(info);
    }

    /// <summary>
    /// Back to the role list, or to the login screen when the account has no role.
    /// </summary>
    private void OnBackClick()
    {
        List<GNET.Rpcdata.NetRoleInfo> roles = UELogin.Get().GetRoleInfos();
        if (roles != null && roles.Count > 0)
        {
            UELogin.Get().SetLoginState(UELogin.LOG_STATE.LOGIN_SELECTROLE);
        }
        else
        {
            UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
        }
    }
}
