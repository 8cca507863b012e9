/*
 * A progress bar over a head that fills or drains over a given time. The constructor gets a slider
 * from the head dialog manager and records its starting alpha and local position. Init sets
 * direction and timing, and Tick advances time each frame and hides the bar when time runs out.
 * Interrput replays the alpha and position tweens from the start. When the alpha tween finishes,
 * both tweens are disabled and reset and the bar is hidden. Show restores the recorded alpha and
 * position, so a bar faded by an interrupt looks normal when shown again.
 */
using UnityEngine;

public class UEHeadDlgSkill : UEHeadDlgBase
{
	private UISlider mSlider;

	private float mTotalTime;

	private float mCurTime;

	private TweenAlpha mTweenAlpha;

	private TweenPosition mTweenPosition;

	private bool mIsForword;

	private float mDefaultAlpha;

	private Vector3 mDefaultPostion;

	public UEHeadDlgSkill(UEHeadDlgMan lableMan) : base(lableMan)
	{
		this.mSlider = lableMan.CreateDlgSkillProgress();
		this.mDlgObj = this.mSlider.gameObject;
		this.mTweenAlpha = this.mDlgObj.GetComponent<TweenAlpha>();
		this.mTweenPosition = this.mDlgObj.GetComponent<TweenPosition>();
		EventDelegate @delegate = new EventDelegate(new EventDelegate.Callback(this.TweenOver));
		this.mTweenAlpha.onFinished.Add(@delegate);
		this.mDefaultAlpha = this.mSlider.alpha;
		this.mDefaultPostion = this.mSlider.transform.localPosition;
	}

	public void Init(bool forword, float totalTime, float curTime)
	{
		this.mIsForword = forword;
		this.mTotalTime = totalTime;
		this.mCurTime = curTime;
	}

	public override void Tick()
	{
		base.Tick();
		// With total 2 and current 0.5, a forward bar shows 0.25 and a backward bar 0.75. Once
		// current reaches total, the value is set to 1 in either direction and the bar is hidden.
		// A total of 0 hides it on the first tick.
		this.mCurTime += Time.deltaTime;
		if (this.mCurTime >= this.mTotalTime)
		{
			this.mSlider.value = 1f;
			this.mDlgObj.SetActive(false);
		}
		else if (this.mIsForword)
		{
			this.mSlider.value = this.mCurTime / this.mTotalTime;
		}
		else
		{
			this.mSlider.value = 1f - this.mCurTime / this.mTotalTime;
		}
	}

	public override void Show(bool isShow)
	{
		if (isShow)
		{
			this.mDlgObj.SetActive(true);
			this.mSlider.alpha = this.mDefaultAlpha;
			this.mSlider.transform.localPosition = this.mDefaultPostion;
		}
		else
		{
			this.mDlgObj.SetActive(false);
		}
	}

	/// <summary>
	/// Restarting both tweens from their beginnings makes a second interrupt replay the fade
	/// instead of continuing the first.
	/// </summary>
	public void Interrput()
	{
		this.mTweenAlpha.ResetToBeginning();
		this.mTweenPosition.ResetToBeginning();
		this.mTweenAlpha.Play(true);
		this.mTweenPosition.Play(true);
	}

	public override float GetHeight()
	{
		return 0f;
	}

	private void TweenReSet()
	{
		this.mTweenAlpha.enabled = false;
		this.mTweenPosition.enabled = false;
		this.mTweenAlpha.ResetToBeginning();
		this.mTweenPosition.ResetToBeginning();
	}

	private void TweenOver()
	{
		this.TweenReSet();
		this.mDlgObj.gameObject.SetActive(false);
	}
}
