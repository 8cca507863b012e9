/*
 * Shows a yellow point on the lottery entry when a free draw is available, either a free lucky
 * draw or a free mount draw. The lottery level gate from the first red-point config row applies
 * only when config rows exist and a host player is present. Buttons are the main open button and
 * the menu lottery button.
 */
using System.Collections.Generic;

public class UERedPointFreeLottery : UERedPointBase
{
    public UERedPointFreeLottery() : base() { }

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> red_data = UIDataUtil.GetLstRedPointLevel();
        if (red_data != null && red_data.Count > 0 &&
            UEGlobal.GetHostPlayer() != null &&
            UEGlobal.IsLimited(red_data[0].lottery_tip_limit))
        {
            return false;
        }

        if (UEGlobal.GetLottery() != null)
        {
            if (UEGlobal.GetLottery().CanFreeLuckyLottery())
            {
                return true;
            }

            if (UEGlobal.GetLottery().CanFreeLotteryMount())
            {
                return true;
            }
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null)
        {
            AddBtn(main._openMainButtons);
        }

        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            AddBtn(menu.ButtonLottery);
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
