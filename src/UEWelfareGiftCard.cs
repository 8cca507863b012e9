/*
 * Gift card welfare entry that is shown as OutofDate when the gift card function switch is off or
 * the district disables gift cards, and otherwise uses the base state.
 */
using UnityEngine;
using UEWelfare;

public class UEWelfareGiftCard : UEWelfareBase
{
    public UEWelfareGiftCard(UIDataWelfare uidata)
        : base(uidata)
    {
    }

    public override ActivityState GetState()
    {
        if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_GIFT_CARD)
            || UEDistrictConf.IsDisableGiftCard())
        {
            return ActivityState.OutofDate;
        }

        return base.GetState();
    }
}  
