/*
 * Lets the player sign up for the festival battle or cancel that sign-up through the battle
 * manager, showing only one of the two buttons at a time, chosen by the current registration
 * state. OnInit wires the clicks and OnShow reads the state. The click handlers only send the
 * request, so the buttons change only when RefreshRegisterState runs again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The festival battle: sign-up for its battlefield (UEBattleMan, the festival battle config)
/// and its cancel, one button shown as the registration stands.
/// </summary>
public class DlgActivityFestivalBattle : DlgPanel
{
    public DlgButton RegisterBtn;
    public DlgButton CancelBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (RegisterBtn != null)
        {
            RegisterBtn.SetOnClickCallback(OnRegisterClick);
        }
        if (CancelBtn != null)
        {
            CancelBtn.SetOnClickCallback(OnCancelClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshRegisterState();
    }

    public void RefreshRegisterState()
    {
        UEBattleMan man = UEGlobal.GetBattleMan();
        if (man == null)
            return;
        // Any state other than UnRegister counts as registered, so the cancel button shows for
        // every later stage of the sign-up.
        bool registered = man.GetRegisterState(man.GetInstanceId(UEBattleMan.FESTIVAL_BATTLE_ID)) != UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister;
        if (RegisterBtn != null) RegisterBtn.Show(!registered);
        if (CancelBtn != null) CancelBtn.Show(registered);
    }

    private void OnRegisterClick()
    {
        UEBattleMan man = UEGlobal.GetBattleMan();
        if (man != null)
        {
            man.DoRegister(man.GetInstanceId(UEBattleMan.FESTIVAL_BATTLE_ID));
        }
    }

    private void OnCancelClick()
    {
        UEBattleMan man = UEGlobal.GetBattleMan();
        if (man != null)
        {
            man.DoRegisterCancel(man.GetInstanceId(UEBattleMan.FESTIVAL_BATTLE_ID));
        }
    }
}
