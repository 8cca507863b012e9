/*
 * Holds four tab pages (player info, homeland, game settings, notices) and opens each page as its
 * own dialog when its tab is selected. OnPostInit sets up the optional photo and support buttons,
 * then builds the tab view and shows tab 0. childs keeps the opened page dialog for each tab
 * index. Selecting a tab therefore closes the other pages, and closing this window closes all of
 * them. Other code can switch tabs through TabSelect, or by passing a tab number as a string to
 * OperateCall.
 */
using UnityEngine;

public class DlgHostMain : DlgPanel
{
    public enum HostTabType
    {
        Player,            //｛玩家界面
        HomeLand,           //家园
        GameSetting,        //游戏设置界面
        GameNotic,          //游戏公告
    }

	public DlgTabView _tabView;

	public DlgButton TakePhoto;

    public DlgButton FAQView_Btn;
    public DlgButton FaceBook_Btn;
	
	DlgPanel[] childs = null;
    /// <summary>
    /// Sizes both the tab view and childs, and has to match the HostTabType count, since childs is
    /// indexed by those values.
    /// </summary>
    int TAB_MAX = 4;

    public override void OnPostInit()
    {
		base.OnPostInit();

        // The photo button is shown and wired only when the SDK reports that sharing is possible.
        if(TakePhoto != null)
		{
            if (SDKMan.GetInstance().CanShare())
            {
				TakePhoto.gameObject.SetActive(true);
				TakePhoto.SetOnClickCallback(OnTakePhotoClicked);
			}
			else 
			{
				TakePhoto.gameObject.SetActive(false);
			}
		}

        // Support buttons are wired only where the district config shows client support content;
        // elsewhere they are hidden.
        if (UEDistrictConf.IsShowClientSupportContent())
        {
            if (FaceBook_Btn != null)
            {
                FaceBook_Btn.SetOnClickCallback(OnFaceBookBtnClick);
            }
            if (FAQView_Btn != null)
            {
                FAQView_Btn.SetOnClickCallback(OnFAQViewBtnClick);
            }
        }
        else
        {
            if (FaceBook_Btn != null)
            {
                FaceBook_Btn.gameObject.SetActive(false);
            }
            if (FAQView_Btn != null)
            {
                FAQView_Btn.gameObject.SetActive(false);
            }
        }

        // childs is created before the tab view is initialised, so any selection callback raised
        // by it finds the array ready.
        childs = new DlgPanel[TAB_MAX];
        _tabView.Init(TAB_MAX, OnTabCellCreate, OnTabCellSelect);
        _tabView.UpdateView(0);
    }

    /// <summary>
    /// Tab titles come from the HOST_TAB1 to HOST_TAB4 strings; any other index leaves the cell
    /// uninitialised.
    /// </summary>
    void OnTabCellCreate(DlgGridCell item, int index)
    {
        DlgTabCell cell = item as DlgTabCell;
		if (cell != null)
		{
			switch (index)
			{
                case (int)HostTabType.Player:
                    cell.Init(UEGlobal.GetString("HOST_TAB1"));
					break;
                case (int)HostTabType.HomeLand:
                    cell.Init(UEGlobal.GetString("HOST_TAB2"));
					break;
                case (int)HostTabType.GameSetting:
                    cell.Init(UEGlobal.GetString("HOST_TAB3"));
					break;
                case (int)HostTabType.GameNotic:
                    cell.Init(UEGlobal.GetString("HOST_TAB4"));
					break;
			};
		}
	}

    public void TabSelect(int index)
    {
        if(_tabView != null)
        {
            _tabView.SelectCell(index, true);
        }
    }

    /// <summary>
    /// Closes every other page first, then opens the selected page and records it at its index; an
    /// index outside the enum opens nothing.
    /// </summary>
    void OnTabCellSelect(DlgGridCell item, int index)
    {
        for (int i = 0; i < childs.Length; ++i)
        {
            if (index != i)
            {
                if (childs[i] != null)
                {
                    childs[i].Close();
                }
            }
        }

        switch (index)
        {
            case (int)HostTabType.Player:
                {
                    childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgHostInfo>(false);
                    break;
                }
            case (int)HostTabType.HomeLand:
                {
                    childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgHomeInfo>(false);
                    break;
                }
            case (int)HostTabType.GameSetting:
                {
                    childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgGameSettingMain>(false);
                    break;
                }
            case(int)HostTabType.GameNotic:
                {
                    childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgGameNotice>(false);
                    break;
                }
        }
    }

    public override void Close()
    {
        base.Close();
        for (int i = 0; i < childs.Length; ++i)
        {
            if (childs[i] != null)
            {
                childs[i].Close();
            }
        }
    }

    public void OnTakePhotoClicked()
	{
		DlgSharePictures pictureScreen = UEGlobal.GetUIMan().OpenDialog<DlgSharePictures> (false);
		if (pictureScreen != null) 
		{
			pictureScreen.CaptureMainCamera ();
		}
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();
        childs = null;
    }

    /// <summary>
    /// A numeric string selects that tab, so "2" opens game settings; text that doesn't parse is
    /// ignored.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        int value = 0;
        if (int.TryParse(str, out value))
        {
            if (_tabView != null)
            {
                _tabView.SelectCell(value, true);
            }
        }
    }

    /// <summary>
    /// Checks the district setting again, and opens the configured URL only when it is non-empty.
    /// </summary>
    void OnFaceBookBtnClick()
    {
        if (UEDistrictConf.IsShowClientSupportContent())
        {
            UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
            if (conf != null)
            {
                string faceBookUrl = conf.FaceBook37Game_Url;
                if (!string.IsNullOrEmpty(faceBookUrl))
                {
                    UEUtility.OpenUrl(faceBookUrl);
                }
            }
        }
    }

    void OnFAQViewBtnClick()
    {
        if (UEDistrictConf.IsShowClientSupportContent())
        {
            SDKMan sdkMan = SDKMan.GetInstance();
            if (sdkMan != null)
            {
                sdkMan.FAQView();
            }
        }
    }
}
