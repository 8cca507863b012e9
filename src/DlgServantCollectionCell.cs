using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A servant in the summon list (DlgServantSummon): the servant cell with a mark while it can be
/// summoned.
/// </summary>
public class DlgServantCollectionCell : DlgServantCell
{
    public GameObject CanSummonNode;

    public void ShowCanSummon()
    {
        if (CanSummonNode != null)
        {
            CanSummonNode.SetActive(CanSummon());
        }
    }

    /// <summary>
    /// An active servant that is not summoned yet.
    /// </summary>
    public bool CanSummon()
    {
        return Item != null && !IsLocked && Item.Actived && !Item.IsSummoned();
    }

    public override void Init(UEHostServant.ServantItem item, bool isLocked)
    {
        base.Init(item, isLocked);
        SetShowGray(item == null || !item.Actived);
    }
}
