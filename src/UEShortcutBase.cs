using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shortcut as the shortcut sets hand it out; UEShortcut holds its behaviour.
/// </summary>
public class UEShortcutBase : UEShortcut
{
}
