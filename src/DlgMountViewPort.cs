using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 3D view of a mount: the shown mount and the scale and height its table row gives the model
/// root.
/// </summary>
public class DlgMountViewPort : DlgChild
{
    public Transform ModelRoot;

    public int MountID { get; private set; }

    public void SetMountID(int curSelMountID, float scale, float yOffset)
    {
        MountID = curSelMountID;
        if (ModelRoot != null)
        {
            ModelRoot.localScale = Vector3.one * scale;
            ModelRoot.localPosition = new Vector3(ModelRoot.localPosition.x, yOffset, ModelRoot.localPosition.z);
        }
    }
}
