/*
 * Shows one battle-type activity. SetCurTaskData stores the activity and RefreshActivity fills the
 * panel: three task cells, PRIZE_COUNT prize icons with a hover on selection, the name, both
 * descriptions, and the background texture, which is loaded asynchronously through TextureLoaded
 * and released on destroy. Use id 0 is the main task, which drives the progress bar and progress
 * text. The register and cancel buttons act through a team-platform manager chosen by the
 * activity's open type. RefreshRegisterState shows register only while unregistered and cancel
 * otherwise.
 */
using UnityEngine;

public class DlgActivityBattle : DlgPanel
{
	public UILabel NameLabel;
	
	public UITexture BgTexture;

	public UILabel ActivityDes;
	public UILabel ActivityDes1;

	public UILabel StateName;
	public UILabel StateNum;
	public UIProgressBar StateBar;
	public DlgButton RegisterBtn;
    public DlgButton CancelBtn;

	public DlgScrollView TaskScrollView;
	public DlgGridView PrizeGridView;
	/// <summary>
	/// Number of prize cells; indexes 0 to 4 are passed to GetTaskPrize.
	/// </summary>
	public const int PRIZE_COUNT = 5;

	private UEActivity mActivity;

	public const int WIPE_OUT_TASK_ID = 1382;

	public override void OnInit()
	{
		base.OnInit();

		if(RegisterBtn != null)
		{
			RegisterBtn.SetOnClickCallback(RegisterOnClickHandler);
		}
		if(CancelBtn != null)
		{
			CancelBtn.SetOnClickCallback(CancelOnClickHandler);
		}
	}

	private void OnCreateTaskCell(DlgGridCell cell, int index)
	{
		// Task cells use ids starting at 1, because use id 0 is the main task shown in the
		// progress bar.
		uint useID = mActivity.GetNowUseID(index + 1);

		DlgActivityInfoCell activityInfoCell = cell as DlgActivityInfoCell;
		if (activityInfoCell != null)
		{
			activityInfoCell.Init(mActivity, useID);
		}
	}

	private void OnCreatePrizeItem(DlgGridCell cell, int index)
	{
		DlgInventoryItem InvIcon = cell.GetComponent<DlgInventoryItem>();
		if (InvIcon != null)
		{
			InvIcon.SetItem(mActivity.GetTaskPrize(index));
		}
	}

    /// <summary>
    /// Shows the hover for the selected prize item as coming from another source, with no equipment
    /// slot.
    /// </summary>
    public void OnSelectPrizeItem(DlgGridCell cell, int index)
    {
		DlgInventoryItem InvIcon = cell.GetComponent<DlgInventoryItem>();
        if(InvIcon != null)
        {
            UIUtility.ShowIvtrItemHover(InvIcon.IvtrItem, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID, -1);
        }
    }

    public void SetCurTaskData(UEActivity data)
	{
		mActivity = data;

        RefreshActivity();
	}

    public void RefreshActivity()
    {
	    for (int i = 0; i < 3; i++)
	    {
			TaskScrollView.Init(3, OnCreateTaskCell, null);
			TaskScrollView.UpdateView();
	    }

        if (PrizeGridView != null)
        {
            PrizeGridView.Init(PRIZE_COUNT, OnCreatePrizeItem, OnSelectPrizeItem);
            PrizeGridView.UpdateView();
        }
		
		UEHostTask taskMan = UEGlobal.GetHostTaskMan();
		// If either manager is missing, the grids have already been rebuilt, but the labels,
		// background, progress and register buttons keep their old values.
		if(taskMan == null)
		{
			return;
		}

        UEHostUser hostUser = UEGlobal.GetHostUser();
        if (hostUser == null)
            return;

        if (NameLabel != null)
		{
			NameLabel.text = mActivity.GetActivityName();
		}

		if (BgTexture != null)
		{
			UEGlobal.GetUIAsset(mActivity.GetBgSpriteName(), TextureLoaded, false);
		}

		//给右边的简介赋值
		if (ActivityDes1 != null)
		{
			ActivityDes1.text = mActivity.GetMainTaskDes1();
		}

		if (ActivityDes != null)
		{
			ActivityDes.text = mActivity.GetMainTaskDes();
		}

		uint maintask = mActivity.GetNowUseID(0);
		// A main task id of 0 leaves the progress bar and text untouched.
		if (maintask > 0)
		{
			if (StateBar != null)
			{
				StateBar.value = taskMan.GetTaskCompleteValue(maintask);
			}

			if (StateNum != null)
			{
				StateNum.text = taskMan.GetTaskCompleteDes(maintask);
			}
		}

        RefreshRegisterState();
    }

    public void RefreshRegisterState()
    {
        if (mActivity == null)
            return;

        UETeamPlatformBaseMan man = GetMan();
        if (man != null)
        {
            // Registration state is tracked per team dungeon id of the activity.
            UETeamPlatformBaseMan.TeamPlatform_STATE state = man.GetRegisterState(mActivity.GetTeamDungeonID());
            if(RegisterBtn != null)
            {
                // The register and cancel buttons are driven by the same condition, so exactly one
                // of the two is shown.
                RegisterBtn.Show(state == UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister);
            }
            if(CancelBtn != null)
            {
                CancelBtn.Show(state != UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister);
            }
        }
    }

    void RegisterOnClickHandler()
    {
        if (mActivity == null)
            return;
        UETeamPlatformBaseMan man = GetMan();
        if(man != null)
        {
            man.DoRegister(mActivity.GetTeamDungeonID());
        }
    }

    void CancelOnClickHandler()
    {
        if (mActivity == null)
            return;
        UETeamPlatformBaseMan man = GetMan();
        if(man != null)
        {
            man.DoRegisterCancel(mActivity.GetTeamDungeonID());
        }
    }

    /// <summary>
    /// Only ACTIVITY_BATTLE and ACTIVITY_CHAOS_BATTLE map to a manager. For any other open type
    /// this returns null, so the buttons do nothing and RefreshRegisterState changes nothing.
    /// </summary>
    UETeamPlatformBaseMan GetMan()
    {
        if (mActivity == null)
            return null;

        switch (mActivity.GetOpenType())
        {
            case ACTIVITY_TYPE.ACTIVITY_BATTLE:
                return UEGlobal.GetBattleMan();
            case ACTIVITY_TYPE.ACTIVITY_CHAOS_BATTLE:
                return UEGlobal.GetChaorsWarMan();
            default:
                return null;
        }
    }

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (BgTexture != null)
		{
			BgTexture.mainTexture = null;
		}
		if(mActivity != null)
		{
			// Releases the background by the same name and callback used to request it.
			UEUITools.ReleaseAsset(mActivity.GetBgSpriteName(), TextureLoaded, true);
		}	
	}

	private void TextureLoaded(string str, object obj)
	{
		// A failed load is ignored, so the texture shown before stays in place.
		if (obj == null)
		{
			return;
		}

		if (BgTexture != null)
		{
			BgTexture.mainTexture = obj as Texture;
		}
	}
}
