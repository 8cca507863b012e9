using UnityEngine;

/// <summary>
/// Attaching this script to a widget will allow you to tween its color.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
public class AnimatedColor : MonoBehaviour
{
	UIWidget mWidget;
	public Color color = Color.white;

	/// <summary>
	/// RequireComponent keeps a widget present, so no null check; the call applies the colour at
	/// once.
	/// </summary>
	void OnEnable () { mWidget = GetComponent<UIWidget>(); LateUpdate(); }

	/// <summary>
	/// Update the color of the widget.
	/// </summary>

	void LateUpdate () { mWidget.color = color; }
}
