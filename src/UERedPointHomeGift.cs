/// <summary>
/// Shows the gift point when the homeland manager says the host has a gift. This holds only outside
/// any home instance, or inside the host's own home, where the house owner id equals the host
/// player id. The point goes on the host profile, host tab cell 1 and the home info message button.
/// </summary>
public class UERedPointHomeGift : UERedPointBase
{
    public UERedPointHomeGift() : base() { }

    public override bool CanShow()
    {
        UEHomeLandMan homeland = UEGlobal.GetHomelandMan();
        if (homeland != null && 
            (!homeland.IsInHomeInstance() || homeland.CurrentHouseOwnerId == UEGlobal.GetHostPlayerID()) //自己家中
            )
        {
            return homeland.IsHostHaveGift();
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        //角色和好友的红点设置
        DlgHostPlayer hostPlayer = UEGlobal.GetUIMan().GetDialog<DlgHostPlayer>();
        if (hostPlayer != null)
        {
            AddBtn(hostPlayer._prof);
        }

        DlgHostMain hostMain = UEGlobal.GetUIMan().GetDialog<DlgHostMain>();
        if (hostMain!=null) {
            AddBtn(hostMain._tabView.GetCell(1));
        }

        //家园详情的红点设置
        DlgHomeInfo homeInfo = UEGlobal.GetUIMan().GetDialog<DlgHomeInfo>();
        if (homeInfo != null)
        {
            AddBtn(homeInfo.msgBtn);
        }
    }
}
