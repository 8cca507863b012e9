/// <summary>
/// Shows a point when the player is inside a home instance and the furniture upgrade manager
/// reports a piece that can be upgraded; a missing homeland or upgrade manager gives false. Besides
/// the push and shop buttons, it also marks the decoration store button.
/// </summary>
public class UERedPointHomeUpgrade : UERedPointBase
{
	public UERedPointHomeUpgrade() : base() { }

    public override bool CanShow()
    {
        UEHomeLandMan homeland = UEGlobal.GetHomelandMan();
        UEHomeFunitureUpgradeMan upgrademan = UEGlobal.GetHomeFunitureUpgradeMan();
        if (homeland != null &&
            upgrademan!=null && 
            homeland.IsInHomeInstance() &&
            upgrademan.isAnyOneCanUpgrade()
            )
        {
            return true;
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgHomeDecorationPush decorationPush = UEGlobal.GetUIMan().GetDialog<DlgHomeDecorationPush>();
        if (decorationPush != null)
        {
            AddBtn(decorationPush.decorationBtn);
        }

        DlgHomeDecoration decoration = UEGlobal.GetUIMan().GetDialog<DlgHomeDecoration>();
        if (decoration != null)
        {
            AddBtn(decoration.shopBtn);
            AddBtn(decoration.storeBtn);
        }
    }

}
