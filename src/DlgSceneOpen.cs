/*
 * Shows a scene-entry panel: on show it hides the main UI, fills in the instance names for the
 * current world and plays the opening tween. Each frame it refreshes the owner league label and
 * counts elapsed time. After _ShowUITime seconds it shows the main UI again once. The panel closes
 * itself only after that has happened and the tween's finish callback has set mTweenFinish.
 */
using UnityEngine;

internal class DlgSceneOpen : DlgPanel
{
	//打开界面的TWEEN
	public UIPlayTween _OpenPlayTween;
	//动画多长时间后显示界面
	public float _ShowUITime;
	
	//副本名字
	public UILabel NameLabelCn;
	public UILabel NameLabelEn;
	public GameObject OwnerLeagueObj;
	public UILabel OwnerLeagueLabel;
	
	private float mPlayTime = 0;
	private bool mTweenFinish = false;
	private bool mIsShowUI = false;
	private string mLeagueName;
	
	protected override void Awake()
	{
		if (_OpenPlayTween != null && _OpenPlayTween.onFinished != null)
		{
			// Awake adds the callback only when the list exists, so Replay then finds it non-empty
			// and does not register it twice.
			_OpenPlayTween.resetOnPlay = true;
			//执行回调
			EventDelegate e1 = new EventDelegate(this, "OnFinish");
			_OpenPlayTween.onFinished.Add(e1);
			//执行动画
			Replay();
		}
	}
	
	public void Replay()
	{
		// Resetting these flags makes a replay restart the show-UI delay and wait for a fresh
		// tween finish.
		mPlayTime = 0;
		mTweenFinish = false;
		mIsShowUI = false;
		if (UEGlobal.GetInsanceConf() != null && UEGlobal.GetCurWorld() != null)
		{
			InstanceInfo	instance = UEGlobal.GetInsanceConf().GetInstanceInfo(UEGlobal.GetCurWorld().InstanceID);
			if(NameLabelCn != null && instance != null)
			{
				NameLabelCn.text = instance.Name;
			}
			if(NameLabelEn != null && instance != null)
			{
				NameLabelEn.text = instance.NameEn;
			}
		}
		if (_OpenPlayTween != null)
		{
			// OnFinish clears the list after each run, so this re-adds the callback on later
			// replays without duplicating it.
			if (_OpenPlayTween.onFinished != null && _OpenPlayTween.onFinished.Count == 0)
			{
				_OpenPlayTween.onFinished.Add(new EventDelegate(this, "OnFinish"));
			}
			_OpenPlayTween.Play(true);
		}
	}
	
	void OnFinish()
	{
		if (_OpenPlayTween != null && _OpenPlayTween.onFinished != null)
		{
			_OpenPlayTween.onFinished.Clear();
		}
		mTweenFinish = true;
	}
	
	protected override void Tick()
	{
		base.Tick();
		if (OwnerLeagueLabel != null && UEGlobal.GetSceneInfoMan() != null && UEGlobal.GetLeagueMan() != null)
		{
			mLeagueName = UEGlobal.GetLeagueMan().GetLeagueName(UEGlobal.GetSceneInfoMan().OwnerLeagueID);
			OwnerLeagueLabel.text = string.Format(UEGlobal.GetString("LEAGUE_SCENE_OWNER"), mLeagueName);
			if (OwnerLeagueObj != null)
			{
				// The owner row is hidden whenever the league name comes back null or empty.
				OwnerLeagueObj.SetActive(!string.IsNullOrEmpty(mLeagueName));
			}
		}
		mPlayTime += Time.deltaTime;
		// With _ShowUITime at 1.5 and 60 frames per second, this fires after about 90 frames, and
		// only once per play.
		if (mPlayTime >= _ShowUITime && !mIsShowUI)
		{
			mIsShowUI = true;
			UIUtility.ShowOrHideMainUI(true);
		}
		if (mIsShowUI && mTweenFinish)
		{
			// Both conditions must hold, so closing waits for whichever of the delay or the tween
			// ends later.
			UEGlobal.GetUIMan().CloseDialog<DlgSceneOpen>();
		}
	}
	
	public override void OnShow()
	{
		base.OnShow();	
		UIUtility.ShowOrHideMainUI(false);
	}
	
	public bool CanShowMainUI()
	{
		return mIsShowUI;
	}

}
