using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battlefield window: whether the host waits in its queue (register or cancel).
/// </summary>
public class DlgBattle : DlgPanel
{
    // shown while the host waits in the battle's queue
    public GameObject _registerObj;
    public DlgButton _registerBtn;
    public DlgButton _cancelBtn;

    public override void OnShow()
    {
        base.OnShow();
        RefreshRegisterState();
    }

    public void RefreshRegisterState()
    {
        UEBattleMan man = UEGlobal.GetBattleMan();
        bool registered = man != null && man.RegisterContain(man.GetInstanceId(UEBattleMan.BATTLE_ID));
        if (_registerObj != null) _registerObj.SetActive(registered);
        if (_registerBtn != null) _registerBtn.Show(!registered);
        if (_cancelBtn != null) _cancelBtn.Show(registered);
    }
}
