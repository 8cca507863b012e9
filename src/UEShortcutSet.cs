using System;
using System.Collections.Generic;
using UnityEngine;

public class UEShortcutSet
{
    public UEShortcutBase GetShortcut(int a0, bool a1 = false)
    {
        throw new NotImplementedException();
    }
}
