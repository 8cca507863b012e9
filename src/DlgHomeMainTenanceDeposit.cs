using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The house's maintenance money: the amount typed is saved as the money paid each time (the reply
/// shows it on the home tab).
/// </summary>
public class DlgHomeMainTenanceDeposit : DlgPanel
{
    public UIInput MoneyInput;
    public DlgButton SaveBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (SaveBtn != null)
        {
            SaveBtn.SetOnClickCallback(OnSaveClick);
        }
    }

    private void OnSaveClick()
    {
        int money;
        if (MoneyInput == null || !int.TryParse(MoneyInput.value, out money) || money < 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("HOME_MAINTAIN_SAVE_FAIL"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.MainTainMoneyChange(money);
        Close();
    }
}
