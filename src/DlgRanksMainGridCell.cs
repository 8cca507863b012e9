/*
 * Grid entry that shows a ranking entry's name; its index parameter is not read.
 */
using UnityEngine;

public class DlgRanksMainGridCell : DlgGridCell
{
    public UILabel NameLabel;

    public void Init(int index, UIDataRank data)
    {
        if (NameLabel != null)
            NameLabel.text = data.name;
    }
}
