/*
 * Shows one activity as a grid cell. SetActivity fills the labels and starts loading the
 * background, then calls Refresh and UpdateTime. Refresh caches the open state, toggles the lock,
 * open and finish nodes, grays the cell unless it is open, and shows the state task's completion
 * text. UpdateTime, called once a second from Tick, finds the next open time and shows the
 * remaining time. It first takes the earliest open time from the state tasks' delivery conditions;
 * camp battle, 3v3 arena and chaos battle fall back to their own managers. DlgActivityBase reads
 * the cached state through GetTempOpenState when a cell is selected.
 */
using UnityEngine;

public class DlgActivityCell : DlgGridCell
{
	public UILabel OpenLevelLabel;

	public UILabel ActivityName;

	public UILabel CompleteNumLabel;

	public UITexture BgTexture;
	
	public UILabel OpenDescLabel;

	public UILabel PrizeDescLabel;

	public GameObject LockNode;
	public GameObject OpenNode;
	public GameObject FinishNode;
	
	public UILabel CountdownLabel;

	private UEActivity mActivity;

	/// <summary>
	/// Open state from the last Refresh; UpdateTime and DlgActivityBase read it between refreshes.
	/// </summary>
	private ACTIVITY_OPEN_STATE TempOpenState;

    private UECounter mCounter;

	/// <summary>
	/// True while mNextOpenTime holds a target that the countdown counts down to.
	/// </summary>
	private bool mHasGetNextOpenTime;

	private System.DateTime mNextOpenTime = new System.DateTime();

	/// <summary>
	/// Turns false when a lookup finds no open time, which stops later lookups; the three special
	/// activity types set it back to true so they are looked up again each second.
	/// </summary>
	private bool mCanGetNextOpenTime = true;

    public UEActivity GetActivity()
    {
        return mActivity;
    }

	public void SetActivity(UEActivity activity)
	{
		mActivity = activity;
		if (mActivity == null)
		{
			return;
		}

		if (BgTexture != null)
		{
			UEGlobal.GetUIAsset(mActivity.GetBgSpriteName(), TextureLoaded, false);
		}

		if (OpenLevelLabel != null)
		{
			OpenLevelLabel.text = string.Format(UEGlobal.GetString("ACTIVITY_OPENLEVEL"), mActivity.GetOpenLevel());
		}

		if (ActivityName != null)
		{
			ActivityName.text = mActivity.GetActivityName();
		}

		if (OpenDescLabel != null)
		{
			OpenDescLabel.text = mActivity.GetOpenDes();
		}

		if (PrizeDescLabel != null)
		{
			PrizeDescLabel.text = mActivity.GetPrizeDes();
		}

		Refresh();
		UpdateTime();
	}

	protected override void Tick()
	{
		base.Tick();

		// The counter is created on the first Tick, so the countdown is first updated by
		// SetActivity.
		if(mCounter == null)
		{
			mCounter = new UECounter();
			mCounter.period = DlgTiemr.ONE_THOUSAND_MSEC;
		}

		uint deltaTime = (uint)(Time.deltaTime * 1000);

		if (mCounter.IncCounter(deltaTime))
		{
			mCounter.Reset();

			UpdateTime();
		}
	}

	private void UpdateTime()
	{
        if (UEGlobal.GetGame() == null)
        {
            return;
        }

		if(mActivity == null)
		{
			if (CountdownLabel != null)
			{
				CountdownLabel.text = string.Empty;
			}
			return;
		}

		// While the cell shows OPEN and any state task id is positive, no countdown is shown, and
		// the cached time is cleared so it is searched again later.
		if(TempOpenState == ACTIVITY_OPEN_STATE.OPEN)
		{
			for(int i = 0; i < mActivity.StateTasks.Count; ++i)
			{
				if(mActivity.StateTasks[i] > 0)
				{
					if (CountdownLabel != null)
					{
						CountdownLabel.text = string.Empty;
					}

					mNextOpenTime = new System.DateTime();
					mHasGetNextOpenTime = false;
					return;
				}
			}
		}

		System.DateTime curTime = UEGlobal.GetGame().GetServLocalTime();

		// 没有取得下次开启时间的话，就进行获取
		if(!mHasGetNextOpenTime && mCanGetNextOpenTime)
		{
			UETaskDef.UETask taskTemp = null;
			bool getTimeInit = false;
			for(int i = 0; i < mActivity.StateTasks.Count; ++i)
			{
				// Negative state task ids are skipped.
				if(mActivity.StateTasks[i] < 0)
				{
					continue;
				}

				taskTemp = UEGlobal.GetTaskMan().GetTaskTempByID(mActivity.StateTasks[i]);
				if (taskTemp == null)
				{
					continue;
				}
				if(taskTemp.taskDeliverConds.Count == 0)
				{
					continue;
				}

				for(int j = 0; j < taskTemp.taskDeliverConds.Count; ++j)
				{
					if(taskTemp.taskDeliverConds[j].openTimeParam != null)
					{
						System.DateTime nextOpenTime;
						bool canGetNextOpenTime = taskTemp.taskDeliverConds[j].openTimeParam.GetNextOpenTime(out nextOpenTime);
						if(canGetNextOpenTime)
						{
							// Keeps the earliest time across all tasks and conditions; candidates
							// in 2 hours and in 30 minutes leave the 30-minute one.
							if(!getTimeInit || mNextOpenTime > nextOpenTime)
							{
								mNextOpenTime = nextOpenTime;
								getTimeInit = true;
								mHasGetNextOpenTime = true;
							}
						}
					}
				}
			}

			// If no task gave a time, further lookups stop unless one of the special types below
			// turns them back on.
			mCanGetNextOpenTime = mHasGetNextOpenTime;

			if(!mHasGetNextOpenTime)
			{
					ACTIVITY_TYPE otype = mActivity.GetOpenType ();
					if (otype == ACTIVITY_TYPE.CAMP_BATTLE)
					{
						UECampBattleMan campbattleMan = UEGlobal.GetCampBattleMan ();
						// A time from the camp battle manager is used only while the battle is
						// outside its open time.
						if (campbattleMan != null && !campbattleMan.IsInOpenTime ())
						{
							mNextOpenTime = campbattleMan.GetNextOpenTime ();
							mHasGetNextOpenTime = true;
						}
						mCanGetNextOpenTime = true;
					}
                    else if(otype == ACTIVITY_TYPE.ARENA_3V3)
                    {
                        UEArenaMan man = UEGlobal.GetArenaMan();
                        if(man != null && !man.ArenaTimeOpen(false))
                        {
                            mNextOpenTime = man.GetNextOpenTime();
                            mHasGetNextOpenTime = true;
                        }
                        mCanGetNextOpenTime = true;
                    }
					else if (otype == ACTIVITY_TYPE.CHAOS_BATTLE)
					{
						UEChaorsWarMan man = UEGlobal.GetChaorsWarMan();
						if(man != null)
						{
							DYNAMIC_INSTANCE_CONFIG curConfig = man.GetChaorsWarInstanceConfig(7248);
							int timeToOpen = 0;
							// When the instance config exists and the current time is outside its
							// open times, the next open time is now plus timeToOpen seconds; 3600
							// gives one hour from now.
							if (curConfig != null && !UETimeUtil.InOpenTime (curTime, curConfig.openTimes, ref timeToOpen)) 
							{
								mNextOpenTime = curTime.AddSeconds (timeToOpen);
								mHasGetNextOpenTime = true;
							}
						}
						mCanGetNextOpenTime = true;
					}
			}
		}

		if (mHasGetNextOpenTime)
		{
			// Remaining time is measured against a fresh server-local time, not the curTime read
			// earlier.
			System.TimeSpan offTime = mNextOpenTime - UEGlobal.GetGame().GetServLocalTime();

			// Once the target is reached, the countdown clears and the cached time resets, so the
			// next tick searches again if lookups are still allowed.
			if (offTime.TotalSeconds <= 0)
			{
				if (CountdownLabel != null)
				{
					CountdownLabel.text = string.Empty;
				}
				mHasGetNextOpenTime = false;
				mNextOpenTime = new System.DateTime();
			}
			else if (CountdownLabel != null)
			{
					// Seconds are truncated to an int before formatting: 90.7 shows as 90.
					CountdownLabel.text = string.Format(UEGlobal.GetString("ACTIVITY_COUNTDOWN"), UIUtility.TimeLengthToString((int)offTime.TotalSeconds));
			}
		}
		else if (CountdownLabel != null)
		{
			CountdownLabel.text = string.Empty;
		}
	}

	public void Refresh()
	{
		UEHostTask taskMan = UEGlobal.GetHostTaskMan();
		if(taskMan == null)
		{
			return;
		}

		if(CompleteNumLabel != null)
		{
			// Reads mActivity directly; SetActivity returns on null before calling Refresh.
			uint showTaskId = mActivity.GetUseStateTaskID();
			string finishText = string.Empty;
			if (showTaskId > 0)
			{
				UETaskMan tman = UEGlobal.GetTaskMan();
				if (tman != null)
				{
					UETaskDef.UETask taskTemp = tman.GetTaskTempByID(showTaskId);
					// A template with a max finish count of 0 shows empty text; a missing template
					// also shows empty text and logs an error.
					if (taskTemp != null && taskTemp.maxFinishCount > 0)
					{
						finishText = taskMan.GetTaskCompleteDes(showTaskId);
					}
					else if (taskTemp == null)
					{
						BelraVex.UELogMan.LogError(string.Format("{0} is not a valid task template ID.", showTaskId), BelraVex.LoggerFile.LF_DEFAULT);
					}
				}
			}
			CompleteNumLabel.text = finishText;
		}
		
		// 开放状况
		TempOpenState = mActivity.GetActivityOpenState(false);
		if (LockNode != null)
		{
			LockNode.SetActive(TempOpenState == ACTIVITY_OPEN_STATE.LOCK);
		}
		
		if (FinishNode != null)
		{
			FinishNode.SetActive(TempOpenState == ACTIVITY_OPEN_STATE.FINISH);
		}

		if (OpenNode != null)
		{
			OpenNode.SetActive(TempOpenState == ACTIVITY_OPEN_STATE.OPEN);
		}	

		// Graying follows the open state: a reused cell is gray only while it is not open.
		if (BgTexture != null)
		{
			UEUITools.SetGameObjectGray(gameObject, TempOpenState != ACTIVITY_OPEN_STATE.OPEN);
		}
	}

	public ACTIVITY_OPEN_STATE GetTempOpenState()
	{
		return TempOpenState;
	}

	private void TextureLoaded(string str, object obj)
	{
		if (obj == null)
		{
			return;
		}
		// Called when the asynchronous background load completes; a null result leaves the current
		// texture in place.
		BgTexture.mainTexture = obj as Texture;
	}

	public int GetActivityId()
	{
		if (mActivity != null)
		{
			return mActivity.ActivityID;
		}
		// A cell without an activity reports -1.
		return -1;
	}

	public ACTIVITY_TYPE GetActivityOpenType()
	{
		if (mActivity != null)
		{
			return mActivity.GetOpenType();
		}
		// A cell without an activity reports NONE.
		return ACTIVITY_TYPE.NONE;
	}

	protected override void OnDestroy()
	{
        base.OnDestroy();

		if(mActivity != null)
		{
			// Releases the background by the same name and callback used in SetActivity.
			UEUITools.ReleaseAsset(mActivity.GetBgSpriteName(), TextureLoaded, true);
		}		
	}
}
