/*
 * Child dialog that moves itself to the 2D top layer whenever shown.
 */
using System.Runtime.CompilerServices;

public class DlgChild2DTop : DlgChild
{
    public override void OnShow()
    {
        base.OnShow();
        SetLayer(DlgCamLayer.UI_2D_Top);
    }
}
