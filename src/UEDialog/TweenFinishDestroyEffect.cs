/*
 * Tween that, when finished, destroys the UIEffectSetting found among its children and then
 * destroys all children of its object.
 */
using UnityEngine;

namespace UEDialog
{
	public class TweenFinishDestroyEffect : UITweener
	{
		public string effectPath = string.Empty;
		
		#region override methods
		protected override void OnUpdate (float factor, bool isFinished)
		{
			if (isFinished)
			{
				UIEffectSetting setting = UEMonoTools.GetComponentInChildren<UIEffectSetting>(base.gameObject, true, true);
				if (setting != null)
				{
					UEMonoTools.Destroy(setting, false);
				}

				UEMonoTools.DestroyAllChildren(base.gameObject);
			}
		}
		#endregion
	}
}
