/*
 * Tween that ignores its progress and plays soundName through UIManager once it finishes.
 */
using UnityEngine;

public class TweenFinishSound : UITweener
{
	public string soundName = "dlg_show_default";
	
	#region override methods
	protected override void OnUpdate (float factor, bool isFinished)
	{
		if (isFinished)
			UIManager.Instance.PlaySound (soundName);
	}
	#endregion
}
