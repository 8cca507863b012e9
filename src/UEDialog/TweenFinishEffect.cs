/*
 * Tween that clears its children when sampled at factor 0 and, on finish, adds the effectPath
 * effect under itself. A replay that samples factor 0 therefore removes the previous effect first.
 */
using UnityEngine;

namespace UEDialog
{
	public class TweenFinishEffect : UITweener
	{
		public string effectPath = string.Empty;
		
		#region override methods
		protected override void OnUpdate (float factor, bool isFinished)
		{
			if (factor == 0f)
			{
				ClearEffect();
			}
			if (isFinished && !string.IsNullOrEmpty(effectPath))
			{
				UIManager.Instance.AddEffect(effectPath, base.gameObject.transform);
			}
		}
		#endregion
		
		private void ClearEffect()
		{
			UEMonoTools.DestroyAllChildren(base.gameObject);
		}
	}
}
