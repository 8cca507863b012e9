using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One bar of shortcuts, by button index (0 the normal attack, then the skill buttons).
/// </summary>
public class UEShortcutSet
{
    private Dictionary<int, UEShortcutBase> mShortcuts = new Dictionary<int, UEShortcutBase>();

    public void SetShortcut(int index, UEShortcutBase shortcut)
    {
        mShortcuts[index] = shortcut;
    }

    /// <summary>
    /// The shortcut on a button; with create, a skill shortcut is made for an empty button.
    /// </summary>
    public UEShortcutBase GetShortcut(int a0, bool a1 = false)
    {
        UEShortcutBase shortcut;
        if (!mShortcuts.TryGetValue(a0, out shortcut) && a1)
        {
            shortcut = new UEShortcutSkill(a0);
            mShortcuts[a0] = shortcut;
        }
        return shortcut;
    }
}
