/*
 * Init fills the name label, then shows each way label whose get-way text is present, in order,
 * hiding the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The part of an item's hover that tells where the item is got (its UI data's get ways).
/// </summary>
public class DlgItemHoverLink : DlgChild
{
    public UILabel _nameLabel;
    public UILabel[] _wayLabels;

    public void Init(UEIvtrItem item, UIDataIvtrItem itemData)
    {
        if (_nameLabel != null)
        {
            _nameLabel.text = item != null ? item.Name : string.Empty;
        }
        // There are four get-way texts at most; with no UI data the array is empty, so every way
        // label is hidden.
        string[] ways = itemData != null
            ? new string[] { itemData.getWayDesc1, itemData.getWayDesc2, itemData.getWayDesc3, itemData.getWayDesc4 }
            : new string[0];
        if (_wayLabels == null)
        {
            return;
        }
        for (int i = 0; i < _wayLabels.Length; i++)
        {
            if (_wayLabels[i] == null)
            {
                continue;
            }
            // With five labels, the fifth is past the four texts and is hidden; a null or empty
            // text also hides and clears its label.
            bool show = i < ways.Length && !string.IsNullOrEmpty(ways[i]);
            _wayLabels[i].gameObject.SetActive(show);
            _wayLabels[i].text = show ? ways[i] : string.Empty;
        }
    }
}
