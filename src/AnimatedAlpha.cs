using UnityEngine;

/// <summary>
/// Attaching this script to a widget or panel will automatically adjust its alpha.
/// </summary>

[ExecuteInEditMode]
public class AnimatedAlpha : MonoBehaviour
{
	UIWidget mWidget;
	UIPanel mPanel;
	[Range(0f, 1f)]
	public float alpha = 1f;

	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		mPanel = GetComponent<UIPanel>();
		LateUpdate();
	}

	/// <summary>
	/// Update the alpha of the widget and panel.
	/// </summary>

	void LateUpdate ()
	{
		// With both a widget and a panel present, both get this alpha; with neither, nothing
		// changes.
		if (mWidget != null) mWidget.alpha = alpha;
		if (mPanel != null) mPanel.alpha = alpha;
	}
}
