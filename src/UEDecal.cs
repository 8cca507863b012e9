/*
 * A MonoBehaviour on each decal prefab that holds the decal's labels and tweens. Awake hides all
 * three labels. Each content setter later shows one label with the text: the main label, or one of
 * the two buff labels. Play randomises the start and end points of the position tween within the
 * inspector ranges, registers _onPlayFinish as the only finish callback, and starts the tweens. It
 * also starts an extra tween group chosen by debuff. SetScale only stores the scale on the
 * controller.
 */
using System;
using UnityEngine;

public class UEDecal : MonoBehaviour
{
	/// <summary>
	/// _minX/_maxX and _minY/_maxY bound the random drift added to the start point. The integer
	/// Random.Range excludes its upper bound, so the defaults give a y drift of 30 to 49.
	/// </summary>
	public int _maxX = 100;

	public int _minY = 30;

	public int _maxY = 50;

	public UILabel _label;

	public UILabel DeBuffLabel1;

	public UILabel DeBuffLabel2;

	public UI3DController _controller;

	public EventDelegate.Callback _onPlayFinish;

	public UIPlayTween _playTween;

	public TweenPosition _posTween;

	/// <summary>
	/// Start-point ranges. They default to 0, so the tween starts at 0,0 unless the prefab sets
	/// them.
	/// </summary>
	public int fromMinX;

	public int fromMaxX;

	public int fromMinY;

	public int fromMaxY;

	public int _minX;

	/// <summary>
	/// UEBubbleDecalList uses these only when at least three are present, indexed by the buff slot
	/// 0 to 2.
	/// </summary>
	public Vector3[] Offsets;

	/// <summary>
	/// Stays -1 until SetDeBuffContent sets it, and the SetContent methods never reset it. A reused
	/// decal that once showed a buff keeps that slot's drift direction and extra tween.
	/// </summary>
	public int debuff = -1;

	private void Awake()
	{
		if (this._label != null)
		{
			this._label.gameObject.SetActive(false);
		}
		if (this.DeBuffLabel1 != null)
		{
			this.DeBuffLabel1.gameObject.SetActive(false);
		}
		if (this.DeBuffLabel2 != null)
		{
			this.DeBuffLabel2.gameObject.SetActive(false);
		}
		// Makes each Play restart the tweens from the beginning, which a pooled decal needs when
		// it is reused mid-animation.
		this._playTween.resetOnPlay = true;
	}

	/// <summary>
	/// Flag 0 shows the main label, 1 shows DeBuffLabel1 and 2 shows DeBuffLabel2, hiding the
	/// others. Any other flag is stored but changes no label.
	/// </summary>
	public void SetDeBuffContent(string content, int flag)
	{
		this.debuff = flag;
		if (flag == 0)
		{
			if (this._label != null)
			{
				this._label.gameObject.SetActive(true);
				this._label.text = content;
			}
			if (this.DeBuffLabel1 != null)
			{
				this.DeBuffLabel1.gameObject.SetActive(false);
			}
			if (this.DeBuffLabel2 != null)
			{
				this.DeBuffLabel2.gameObject.SetActive(false);
			}
		}
		if (flag == 1)
		{
			if (this._label != null)
			{
				this._label.gameObject.SetActive(false);
			}
			if (this.DeBuffLabel1 != null)
			{
				this.DeBuffLabel1.gameObject.SetActive(true);
				this.DeBuffLabel1.text = content;
			}
			if (this.DeBuffLabel2 != null)
			{
				this.DeBuffLabel2.gameObject.SetActive(false);
			}
		}
		if (flag == 2)
		{
			if (this._label != null)
			{
				this._label.gameObject.SetActive(false);
			}
			if (this.DeBuffLabel1 != null)
			{
				this.DeBuffLabel1.gameObject.SetActive(false);
			}
			if (this.DeBuffLabel2 != null)
			{
				this.DeBuffLabel2.gameObject.SetActive(true);
				this.DeBuffLabel2.text = content;
			}
		}
	}

	public void SetContent(string content)
	{
		if (this.DeBuffLabel1 != null)
		{
			this.DeBuffLabel1.gameObject.SetActive(false);
		}
		if (this.DeBuffLabel2 != null)
		{
			this.DeBuffLabel2.gameObject.SetActive(false);
		}
		if (this._label != null)
		{
			this._label.gameObject.SetActive(true);
			this._label.text = content;
		}
	}

	public void SetContent(string content, Color _color)
	{
		if (this.DeBuffLabel1 != null)
		{
			this.DeBuffLabel1.gameObject.SetActive(false);
		}
		if (this.DeBuffLabel2 != null)
		{
			this.DeBuffLabel2.gameObject.SetActive(false);
		}
		if (this._label != null)
		{
			this._label.gameObject.SetActive(true);
			this._label.text = content;
			this._label.color = _color;
		}
	}

	/// <summary>
	/// Only stored here. The controller applies it, and UEBubbleDecal.Play runs the controller once
	/// before playing.
	/// </summary>
	public void SetScale(float scale)
	{
		this._controller._scale = scale;
	}

	public virtual void Play()
	{
		// Example: fromX 10 and driftX 40 give to.x = -30 when debuff is 0 (drifting left) and 50
		// otherwise. y always drifts upward by driftY.
		int fromX = UnityEngine.Random.Range(this.fromMinX, this.fromMaxX);
		int fromY = UnityEngine.Random.Range(this.fromMinY, this.fromMaxY);
		int driftX = UnityEngine.Random.Range(this._minX, this._maxX);
		int driftY = UnityEngine.Random.Range(this._minY, this._maxY);
		if (this._posTween != null)
		{
			this._posTween.from.x = (float)fromX;
			this._posTween.from.y = (float)fromY;
			if (this.debuff == 0)
			{
				this._posTween.to.x = (float)(fromX - driftX);
			}
			else
			{
				this._posTween.to.x = (float)(fromX + driftX);
			}
			this._posTween.to.y = (float)(fromY + driftY);
		}
		// Clearing first keeps exactly one finish callback, even though a pooled decal is played
		// many times.
		this._playTween.onFinished.Clear();
		EventDelegate @delegate = new EventDelegate(this._onPlayFinish);
		this._playTween.onFinished.Add(@delegate);
		this._playTween.Play(true, false, false);
		// Buff slots 0, 1 and 2 start the extra tween group 1, 2 or 3. Debuff -1 starts none.
		if (this.debuff == 0)
		{
			UEUITools.PlayTween(base.gameObject, 1, true, false);
		}
		else if (this.debuff == 1)
		{
			UEUITools.PlayTween(base.gameObject, 2, true, false);
		}
		else if (this.debuff == 2)
		{
			UEUITools.PlayTween(base.gameObject, 3, true, false);
		}
	}

	public void Destroy()
	{
		UEMonoTools.Destroy(base.gameObject, false);
	}

	/// <summary>
	/// Returns the label's viewport-space position from UEGlobal.GetCamera(), not a world-space
	/// position.
	/// </summary>
	public Vector3 GetLabelWorldPostion()
	{
		return UEGlobal.GetCamera().WorldToViewportPoint(this._label.transform.position);
	}

	public float GetLabelWidth()
	{
		return (float)this._label.width;
	}

	public float GetLabelHeight()
	{
		return (float)this._label.height;
	}
}
