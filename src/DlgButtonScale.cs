/*
 * Plays a chain of scale tweens on a target while the button is pressed and snaps back to the
 * original scale on release. StatAnim starts at the first Process. Each tween's finish callback,
 * PlayNext, advances the index and plays the next Process until the list runs out. EndAnim sets a
 * stop flag, restores the saved scale and disables the tween, so a pending PlayNext cannot resume
 * the chain.
 */
using UnityEngine;

using System;

public class DlgButtonScale : MonoBehaviour
{
	#region public member
	public Transform tweenTarget;
	public Process[] processes;
	#endregion public member

	#region private member
    Vector3 mScale;
    bool mStarted = false;
    private TweenScale tweenScale;
    private int _curIndex;
    private bool _isStop = false;
    private Vector3 _oriScale;
	#endregion private member

	#region MonoBehaviour
	private void Start ()
	{
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			mScale = tweenTarget.localScale;
		}
        // This is taken on every Start call, unlike mScale, which is captured only once. OnPress
        // calls Start first if it has not run yet.
        _oriScale = this.tweenTarget.localScale;
	}
	
	private void OnDisable ()
	{
		if (mStarted && tweenTarget)
		{
			TweenScale ts = tweenTarget.GetComponent<TweenScale>();

			if (ts != null)
			{
				// Puts the tween's value back to the scale captured at the first Start, so a
				// disabled button is not left mid-tween.
				ts.value = mScale;
				ts.enabled = false;
			}
		}
	}
	#endregion MonoBehaviour
	
	#region Interaction target events
	private void OnPress (bool isPressed)
	{
            
        if (enabled)
        {
            if (!mStarted) Start();

            if (isPressed)
            {
                StatAnim();
            }
            else
            {
                EndAnim();
            }
        }
	}

	#endregion
    public void StatAnim()
    {
        this._isStop = false;
        if (processes != null && processes.Length > 0)
        {
            this._curIndex = 0;
            this.PlayProcess(this._curIndex);
        }
    }

    public void EndAnim()
    {
        this._isStop = true;
        this.tweenTarget.localScale = _oriScale;
        if (this.tweenScale != null)
        {
            this.tweenScale.enabled = false;
        }
        _curIndex = -1;
    }

    private void PlayProcess(int index)
    {
        if (this._isStop)
        {
            return;
        }
        // Running past the last Process ends the chain with the target at the last tween's scale.
        if (index < processes.Length)
        {
            this.PlayProcess(this.processes[index]);
        }
    }

    private void PlayProcess(Process process)
    {
        SetScaleAnim(this.tweenTarget.gameObject, process.toScale, process.time);
    }

    public void SetScaleAnim(GameObject go, float toScale, float playTime)
    {
        this.tweenScale = UEMonoTools.GetOrAddComponent<TweenScale>(go);
        this.tweenScale.tweenGroup = -1;
        tweenScale.enabled = true;
        tweenScale.method = UITweener.Method.EaseOut;
        tweenScale.from = go.transform.localScale;
        // Scale factors are relative to the original scale, not chained: with an original scale of
        // (2,2,2) and toScale 0.9, the target is (1.8,1.8,1.8).
        tweenScale.to = this._oriScale * toScale;
        tweenScale.delay = 0;
        tweenScale.duration = playTime;
        tweenScale.eventReceiver = this.gameObject;
        tweenScale.SetOnFinished(PlayNext);
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        
    }

    public void PlayNext()
    {
        _curIndex++;
        this.PlayProcess(_curIndex);
    }

    [System.Serializable]
    public class Process
    {
        public float toScale;
        public float time;
    }

}
