/*
 * Hosts two tabbed child panels, the adventure title list and a common cultivate panel for titles.
 * Selecting a tab closes the other children and opens the chosen one, and closing this panel
 * closes every child.
 */
using UnityEngine;

public class DlgAdventureNameSecondPage : DlgPanel
{
    public DlgTabView _tabView;
    
    public enum ChildPanelEnum 
    {
        ADVENTURENAME,    //冒险称号
        COMMON_CULTIVATE_ADVENTURENAME,
        COUNT,
    }
    
    private DlgPanel[] childs;

	 public override void OnPostInit()
	{
		base.OnPostInit();
		string[] nameStrs = new string[(int)ChildPanelEnum.COUNT];
		for (int i = 0; i < nameStrs.Length; i++ )
		{
			// Tab captions come from the keys ADVENTURE_SECOND_TITLE0 and ADVENTURE_SECOND_TITLE1,
			// one for each enum entry before COUNT.
			nameStrs[i] = UEGlobal.GetString("ADVENTURE_SECOND_TITLE" + i);
		}
		childs = new DlgPanel[(int)ChildPanelEnum.COUNT];
		if (_tabView != null)
		{
			_tabView.Init(nameStrs, OnTabCellSelect);
			_tabView.UpdateView(0);
		}
	}

	public void TabSelect(int index)
	{
		if (_tabView != null)
		{
			_tabView.SelectCell(index);
		}
	}


	void OnTabCellSelect(DlgGridCell item, int index)
	{
		// Only the other children are closed, so reselecting the current tab does not close its
		// own panel first.
		for (int i = 0; i < childs.Length; ++i )
		{
			if (index != i && childs[i] != null )
			{
				childs[i].Close();
			}
		}
		switch (index)
		{
			case (int)ChildPanelEnum.ADVENTURENAME:
				childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgAdventureName>(false); 
				break;
			case (int)ChildPanelEnum.COMMON_CULTIVATE_ADVENTURENAME:
				DlgCommonCultivate furPanel = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false); 
				furPanel.Init(UECommonCultivateDef.CultivateStorageType.TITLE, 0);
				childs[index] = furPanel;
				break;
		}
	}

	public override void Close()
	{
		base.Close();
		for (int i = 0; i < childs.Length; i++)
		{
			if (childs[i] != null)
			{
				childs[i].Close();
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		childs = null;
	}

	public override void OperateCall(string str)
	{
		base.OperateCall(str);
		// int.Parse throws on a non-numeric string, and out-of-range indexes are ignored without
		// changing the tab.
		int index = int.Parse(str);
		if (index < 0 || index >= (int)ChildPanelEnum.COUNT)
		{
			return;
		}
		if (_tabView != null)
		{
			_tabView.SelectCell(index);
		}
	}

	public DlgGridCell GetTabCell(ChildPanelEnum type)
	{
		if (_tabView != null)
		{
			return _tabView.GetCell((int)type);
		}
		return null;
	}
}
