using UnityEngine;

/// <summary>
/// Attaching this script to a widget will automatically adjust its dimensions.
/// </summary>

[ExecuteInEditMode]
public class AnimatedWidget : MonoBehaviour
{
	UIWidget mWidget;
	public float width = 1f;
	public float height = 1f;

	/// <summary>
	/// Applies the values at once, also in edit mode.
	/// </summary>
	void OnEnable () { mWidget = GetComponent<UIWidget>(); LateUpdate(); }

	/// <summary>
	/// Update the dimensions of the widget.
	/// </summary>

	void LateUpdate ()
	{
		if (mWidget != null)
		{
			// Rounded half to even: 10.5 gives 10, 11.5 gives 12.
			mWidget.width = Mathf.RoundToInt(width);
			mWidget.height = Mathf.RoundToInt(height);
		}
	}
}
