/*
 * A list cell holding the task id that DlgMainTask.OnCreateCell sets for its row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgMainTaskCell : DlgGridCell
{
    public uint _taskID;
}
