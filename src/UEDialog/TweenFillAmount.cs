/*
 * Tweens the fill amount of the sprite on the same object, lerping from "from" to "to" by the
 * tween factor. value reads and writes the sprite's fillAmount directly.
 */
using UnityEngine;
using FillMethod = UISprite.FillMethod;

namespace UEDialog
{
[AddComponentMenu("NGUI/Tween/Tween Fill Amount")]
public class TweenFillAmount : UITweener {
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

	UIBasicSprite mSprite;

	/// <summary>
	/// Cached version of 'mSprite'.
	/// </summary>

	public UIBasicSprite cachedSprite { get { if (mSprite == null) mSprite = GetComponent<UIBasicSprite>(); return mSprite; } }

	/// <summary>
	/// Tween's current value.
	/// </summary>
    [System.Obsolete("Use 'value' instead")]
    public float fillAmount { get { return this.value; } set { this.value = value; } }

    /// <summary>
    /// Reading or writing value needs a UIBasicSprite on this object, which cachedSprite finds on
    /// first use.
    /// </summary>
    public float value { get { return this.cachedSprite.fillAmount; } set { this.cachedSprite.fillAmount = value; } }

	/// <summary>
	/// Tween the value.
	/// </summary>

    protected override void OnUpdate(float factor, bool isFinished) { this.value = Mathf.Lerp(this.from, this.to, factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

    static public TweenFillAmount Begin(GameObject go, float duration, float fillAmount)
    {
        TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
        // The tween starts from the sprite's current fill, so going from 0.25 to 1 gives 0.625 at
        // factor 0.5.
        comp.from = comp.value;
        comp.to = fillAmount;

        // A zero or negative duration jumps straight to the end value and stops the tween.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

	public override void SetStartToCurrentValue () { from = value; }
	public override void SetEndToCurrentValue () { to = value; }
}
}
