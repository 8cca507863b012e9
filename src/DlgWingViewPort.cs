using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 3D view of a wing: the shown wing and the scale and height its table row gives the model
/// root.
/// </summary>
public class DlgWingViewPort : DlgObject
{
    public Transform ModelRoot;

    public int WingID { get; private set; }

    public void SetWingID(int curSelWingID, float scale, float yOffset)
    {
        WingID = curSelWingID;
        if (ModelRoot != null)
        {
            ModelRoot.localScale = Vector3.one * scale;
            ModelRoot.localPosition = new Vector3(ModelRoot.localPosition.x, yOffset, ModelRoot.localPosition.z);
        }
    }
}
