/// <summary>
/// Shows a point on the decoration push button and the decoration shop button when the player is
/// inside a home instance and the homeland manager reports an item that can be composed. Outside a
/// home instance it is always false.
/// </summary>
public class UERedPointHomeCompose : UERedPointBase
{
	public UERedPointHomeCompose() : base() { }

    public override bool CanShow()
    {
        UEHomeLandMan homeland = UEGlobal.GetHomelandMan();
        if (homeland != null && 
            homeland.IsInHomeInstance() &&
            homeland.isAnyOneCanCompose()
            )
        {
            return true;
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgHomeDecorationPush decorationPush = UEGlobal.GetUIMan().GetDialog<DlgHomeDecorationPush>();
        if (decorationPush!=null) {
            AddBtn(decorationPush.decorationBtn);
        }

        DlgHomeDecoration decoration = UEGlobal.GetUIMan().GetDialog<DlgHomeDecoration>();
        if (decoration != null)
        {
            AddBtn(decoration.shopBtn);
        }
    }

}
