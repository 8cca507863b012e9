/*
 * Base for red points: subclasses decide visibility in CanShow and name their buttons through
 * AddBtn. Callers collect those buttons with GetRedPointBtns. The default type is Red.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class UERedPointBase
{
    List<DlgButton> mRelatedBtns;


    public abstract bool CanShow();
    protected abstract void SetRedPointBtns();

    public UERedPointBase()
    {
        mRelatedBtns = new List<DlgButton>();
    }

    public List<DlgButton> GetRedPointBtns()
    {
        // One list instance is cleared and refilled per call, so an earlier returned list changes
        // too.
        mRelatedBtns.Clear();
        SetRedPointBtns();
        return mRelatedBtns;
    }

    protected void AddBtn(DlgButton btn)
    {
        // Null buttons and buttons whose IsShowInHierarchy is false are dropped.
        if (mRelatedBtns != null && btn != null && btn.IsShowInHierarchy())
        {
            mRelatedBtns.Add(btn);
        }
    }

    public virtual DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
}
