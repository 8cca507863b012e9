/*
 * Tweens the brightness (HSV value) of a widget, sprite renderer, renderer material or light,
 * keeping hue and saturation. The first use of value runs Cache, which picks one target and stores
 * its color in mColor. Every later get and set works from that stored color, not the target's live
 * color. OnUpdate drives value each frame with the tween factor.
 */
using UnityEngine;

/// <summary>
/// Tween the game object's brightness. Works with both UIWidget-based widgets as well as renderers.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Brightness")]
public class TweenBrightness : UITweener
{
	bool mCached = false;

	UIWidget mWidget;
	Material mMat;
	Light mLight;
	SpriteRenderer mSr;
    Color mColor;

	[Range(0f, 1f)]
	public float from = 1f;
	[Range(0f, 1f)]
	public float to = 1f;

	/// <summary>
	/// Tween's current value.
	/// </summary>

	[System.Obsolete("Use 'value' instead")]
	public float brightness { get { return this.value; } set { this.value = value; } }

	/// <summary>
	/// Cache the values we'll be working with.
	/// </summary>


	void Cache ()
	{
		// Set first so Cache runs only once, even if no target is found.
		mCached = true;
		mWidget = GetComponent<UIWidget>();

		// Targets are tried in order: own widget, sprite renderer, renderer material, light, then
		// a widget on a child.
		if (mWidget != null)
		{
            mColor = mWidget.color;
		}
		else
		{
            mSr = GetComponent<SpriteRenderer>();

			if ( mSr != null )
			{
				mColor = mSr.color;
			}
			else
			{
				Renderer ren = GetComponent<Renderer>();

				if (ren != null)
				{
					mMat = ren.material;
                    mColor = mMat.color;
				}
				else
				{
					mLight = GetComponent<Light>();

					if (mLight == null)
					{
						mWidget = GetComponentInChildren<UIWidget>();
                        mColor = mWidget.color;
					}
					else
					{
						mColor = mLight.color;
					}
				}
			}
		}
	}

	public float value
	{
		get
		{
			if (!mCached) Cache();
			// Reads the brightness of the stored color, so it does not reflect values set since
			// caching.
			return GetBrightness (mColor);
		}
		set
		{
			if (!mCached) Cache();

			if (mWidget != null)
			{
				mWidget.color = SetBrightness(mColor, value);
			}
			else if (mMat != null)
			{
				mMat.color = SetBrightness(mColor, value);
			}
			else if (mSr != null)
			{
				mSr.color = SetBrightness (mColor, value);

			}
            else if (mLight != null)
            {
                mLight.color = SetBrightness(mColor, value);
				// Turns the light off once its summed RGB falls to 0.01 or below, e.g. at
				// brightness 0.
				mLight.enabled = mLight.color.r + mLight.color.g + mLight.color.b > 0.01f;
            }
		}
	}

	float GetBrightness ( Color rgb_color )
	{
		float h, s, v;

		Color.RGBToHSV( rgb_color, out h, out s, out v );

		return v;
	}

	Color SetBrightness ( Color rgb_color, float brightness )
	{
		// Clamps to 0..1 before rebuilding; e.g. color (1, 0.5, 0) with brightness 0.5 becomes
		// (0.5, 0.25, 0), and 1.3 acts as 1.
		brightness = brightness <= 1 ? brightness : 1;
		brightness = brightness >= 0 ? brightness : 0;

		float h, s, v;

		Color.RGBToHSV( rgb_color, out h, out s, out v );

		return Color.HSVToRGB ( h, s, brightness );
	}
	
	/// <summary>
	/// Tween the value.
	/// </summary>

	override protected void OnUpdate (float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenBrightness Begin (GameObject go, float duration, float brightness)
	{
		TweenBrightness comp = UITweener.Begin<TweenBrightness>(go, duration);
		comp.from = comp.value;
		comp.to = brightness;

		// A zero or negative duration applies the end value at once and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	override public void SetStartToCurrentValue () { from = value; }
	override public void SetEndToCurrentValue () { to = value; }
}
