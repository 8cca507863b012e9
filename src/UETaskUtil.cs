using System;
using System.Collections.Generic;
using UnityEngine;

public static class UETaskUtil
{
    public static void HandleTaskHelpOperation(uint a0, bool a1)
    {
        throw new NotImplementedException();
    }

    public static void HandleTaskTargetHelpOperation(UETaskDef.UETask.TaskTarget a0)
    {
        throw new NotImplementedException();
    }

    public static bool IsTaskHaveHelpOperation(uint a0)
    {
        throw new NotImplementedException();
    }

    public static bool IsTaskTargetHelpOperation(UETaskDef.UETask.TaskTarget a0)
    {
        throw new NotImplementedException();
    }
}
