/*
 * Tabbed container switching among four forge child dialogs: compose, decompose, polish and
 * inherit. Selecting a tab closes every other stored child and opens the one for that tab, storing
 * it in mChilds at the tab's index. Hide and Close are forwarded to every stored child.
 * ShowDecompose and OperateCall change the tab from code, and ShowDecompose can also pre-tick one
 * item in the decompose child.
 */
using UnityEngine;

public class DlgEquipForge : DlgPanel
{
    /// <summary>
    /// Each value is both a tab index and a slot in mChilds; NUM sizes that array.
    /// </summary>
    public enum FORGE_CHILD
    {
        COMPOSE=0,
        DECOMPOSE=1,
        BAPTIZE=2,
        INHERIT=3,
        NUM=4
    }
    public DlgSimpleTabView _tab;
    private DlgChild[] mChilds;
    public override void OnPostInit()
    {
		base.OnPostInit();
		// mChilds must exist before any tab selection reaches TabSelect, which indexes into it.
		mChilds = new DlgChild[(int)FORGE_CHILD.NUM];

        if (_tab != null)
        {
            _tab.Init(TabSelect);
            _tab.UpdateView((int)FORGE_CHILD.COMPOSE);
        }
	}	

    /// <summary>
    /// Closed children keep their entries in mChilds. An index matching no case closes every child
    /// and opens none.
    /// </summary>
    private void TabSelect(DlgGridCell cell, int index)
    {
        for(int i=0;i<mChilds.Length;i++)
        {
            if (i == index)
                continue;
            if(mChilds[i]!=null)
            {
                mChilds[i].Close();
            }
        }

        switch(index)
        {
            case (int)FORGE_CHILD.COMPOSE:
                mChilds[index]=UEGlobal.GetUIMan().OpenDialog<DlgEquipCompose>(false);
                break;
            case (int)FORGE_CHILD.DECOMPOSE:
                mChilds[index]=UEGlobal.GetUIMan().OpenDialog<DlgEquipDecompose>(false);
                    break;
            case (int)FORGE_CHILD.BAPTIZE:
                mChilds[index]=UEGlobal.GetUIMan().OpenDialog<DlgEquipPolish>(false);
                    break;
            case (int)FORGE_CHILD.INHERIT:
                mChilds[index] = UEGlobal.GetUIMan().OpenDialog<DlgEquipInherit>(false);
                break;
        }

    }

    public override void Hide()
    {
        base.Hide();
        for (int i = 0; i < mChilds.Length; i++)
        {
            if (mChilds[i] != null)
            {
                mChilds[i].Hide();
            }
        }
    }

    public override void Close()
    {
        base.Close();
        for (int i = 0; i < mChilds.Length; i++)
        {
            if (mChilds[i] != null)
            {
                mChilds[i].Close();
            }
        }
    }

    public void ShowCompose()
    {
        _tab.UpdateView((int)FORGE_CHILD.COMPOSE);
    }

    /// <summary>
    /// Switches to the decompose tab and, if that child is stored, ticks selectEquip in it; with
    /// the default null only the tab changes.
    /// </summary>
    public void ShowDecompose(UEIvtrEquip selectEquip=null)
    {
        _tab.UpdateView((int)FORGE_CHILD.DECOMPOSE);        
        if(mChilds.Length>(int)FORGE_CHILD.DECOMPOSE && mChilds[(int)FORGE_CHILD.DECOMPOSE]!=null)
        {
            DlgEquipDecompose dlg = mChilds[(int)FORGE_CHILD.DECOMPOSE] as DlgEquipDecompose;
            if(selectEquip!=null && dlg!=null)
            {
                dlg.SelectEquip(selectEquip);
            }
        }
    }

    /// <summary>
    /// str is parsed as a tab index, so a non-numeric string makes int.Parse throw. For example,
    /// "1" opens decompose without a preselected item, and an unmatched number does nothing.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        int index = int.Parse(str);
        if(index == (int)FORGE_CHILD.COMPOSE)
        {
            ShowCompose();
        }
        else if(index==(int)FORGE_CHILD.DECOMPOSE)
        {
            ShowDecompose();
        }
        else if(index==(int)FORGE_CHILD.BAPTIZE)
        {
            _tab.UpdateView((int)FORGE_CHILD.BAPTIZE);
        }
        else if(index==(int)FORGE_CHILD.INHERIT)
        {
            _tab.UpdateView((int)FORGE_CHILD.INHERIT);
        }
    }
    /// <summary>
    /// Returns null when no tab view is assigned.
    /// </summary>
    public DlgGridCell GetTabCell(int index)
    {
        if(_tab!=null)
        {
            return _tab.GetCell(index);
        }
        return null;
    }
}
