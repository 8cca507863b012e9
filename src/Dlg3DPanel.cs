/*
 * Makes layer resets put this panel on the UI_3D camera layer.
 */
using UnityEngine;

public class Dlg3DPanel : DlgPanel 
{    
    public override void ResetLayer()
    {
        SetLayer(DlgCamLayer.UI_3D);
    }
}
