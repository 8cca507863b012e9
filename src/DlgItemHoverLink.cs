using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgItemHoverLink: the members the code calls on it.
/// </summary>
public class DlgItemHoverLink : DlgChild
{

    public void Init(UEIvtrItem item, UIDataIvtrItem itemData)
    {
        throw new NotImplementedException();
    }
}
