/*
 * Scale tween that also sets repositionNow on the nearest DlgGridFitContent parent on every
 * update. The parent is looked up once; if none is found, the search stops for good.
 */
using UnityEngine;

namespace UEDialog
{
	public class TweenScaleForFitContent : TweenScale
	{
		private DlgGridFitContent mFitContent = null;
		private bool mIsUpdateFitContentGrid = true;
		#region override
		protected override void OnUpdate (float factor, bool isFinished)
		{
			base.OnUpdate (factor, isFinished);

			if(mIsUpdateFitContentGrid)
			{
				if(mFitContent == null)
				{
					mFitContent = NGUITools.FindInParents<DlgGridFitContent>(base.gameObject);
					
					// 没有组件就跳出去吧
					if(mFitContent == null)
					{
						mIsUpdateFitContentGrid = false;
						return;
					}
				}
				
				// 已经找到组件
				mFitContent.repositionNow = true;
			}
		}
		#endregion override
	}
}
