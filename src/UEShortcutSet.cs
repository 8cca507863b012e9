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
    public UEShortcutBase GetShortcut(int index, bool create = false)
    {
        UEShortcutBase shortcut;
        if (!mShortcuts.TryGetValue(index, out shortcut) && create)
        {
            shortcut = new UEShortcutSkill(index);
            mShortcuts[index] = shortcut;
        }
        return shortcut;
    }
}
