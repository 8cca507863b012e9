using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The attributes a stage adds (a break attribute of a mount, horcrux or cultivation): the stage
/// that opens them and their values, greyed while not open.
/// </summary>
public class DlgBreakAttributeCell : DlgGridCell
{
    public UILabel StageLabel;
    public UILabel PropLabel;
    public GameObject LockNode;

    public BreakAttribute Data;

    public void Init(BreakAttribute attribute)
    {
        Data = attribute;
        if (attribute == null)
        {
            return;
        }
        if (StageLabel != null)
        {
            StageLabel.text = attribute.GetStageDesc();
        }
        if (PropLabel != null)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; attribute.Addons != null && i < attribute.Addons.Count; i++)
            {
                if (attribute.Addons[i] == null)
                {
                    continue;
                }
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append(attribute.Addons[i].GetPropTypeDesc()).Append(" +").Append(attribute.Addons[i].GetValueToString());
            }
            PropLabel.text = sb.ToString();
        }
        if (LockNode != null)
        {
            LockNode.SetActive(!attribute.IsOpen());
        }
        SetGray(!attribute.IsOpen());
    }
}
