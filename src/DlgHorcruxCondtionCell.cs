using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One unlock condition of a horcrux: its text, the progress toward it and a mark once met.
/// </summary>
public class DlgHorcruxCondtionCell : DlgGridCell
{
    public UILabel DescLabel;
    public UILabel ProgressLabel;
    public GameObject MetNode;

    public UnLockCondition Data;

    public void SetInfo(object condition)
    {
        Data = condition as UnLockCondition;
        if (Data == null)
        {
            return;
        }
        int cur = 0;
        int max = 0;
        Data.GetProgress(ref cur, ref max);
        if (DescLabel != null)
        {
            DescLabel.text = Data.GetHorcruxDesc();
        }
        if (ProgressLabel != null)
        {
            ProgressLabel.text = max > 0 ? Math.Min(cur, max) + "/" + max : string.Empty;
        }
        if (MetNode != null)
        {
            MetNode.SetActive(Data.CanActive());
        }
    }
}
