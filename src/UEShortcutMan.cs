using System;
using System.Collections.Generic;
using UnityEngine;

public class UEShortcutMan
{
    static UEShortcutMan sInstance;

    public static UEShortcutMan Get()
    {
        if (sInstance == null)
        {
            sInstance = new UEShortcutMan();
        }
        return sInstance;
    }

    public UEShortcutSet GetNormalSCSet()
    {
        throw new NotImplementedException();
    }

    public UEShortcutSet GetChangedSCSet()
    {
        throw new NotImplementedException();
    }

    public UEShortcutSkill GetServantShortCut()
    {
        throw new NotImplementedException();
    }

    public void CreateNormalSkillShortcut(int index)
    {
        throw new NotImplementedException();
    }
}
