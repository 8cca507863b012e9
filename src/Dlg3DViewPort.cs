/*
 * Marks out a screen rectangle for the 3D camera using two marker children, ViewPort/TopLeft and
 * ViewPort/BottomRight. It hands them to DlgRoot on init and again on every enable, so the
 * viewport is re-applied each time this object reappears.
 */
using UnityEngine;

public class Dlg3DViewPort : DlgChild
{
    public Transform _viewPortTopLeft = null;
    public Transform _viewPortBottomRight = null;
    public Transform _modelRoot = null;

    public override void OnInit()
    {
        base.OnInit();
        InitViewPort();
        // Runs after InitViewPort and replaces any value set in the inspector with the ModelRoot
        // child, or null if there is none.
        _modelRoot = transform.Find("ModelRoot");
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        InitViewPort();
    }

    public void InitViewPort()
    {
        if( _viewPortTopLeft == null )
        {
            _viewPortTopLeft = this.transform.Find("ViewPort/TopLeft");
        }
        if (_viewPortBottomRight == null)
        {
            _viewPortBottomRight = this.transform.Find("ViewPort/BottomRight");
        }
        // Called even when a lookup failed, so DlgRoot can receive null markers.
        DlgRoot.Instance.Set3DCameraViewPort(_viewPortTopLeft, _viewPortBottomRight);
    }

    public override void ResetLayer()
    {
        SetLayer(DlgCamLayer.UI_3D_Viewport);
    }
}
