/*
 * Player model version of the viewport object. It counts as loaded only when the equips array is
 * non-empty, the attach resource is ready (if the first equip is non-zero), and the entity and
 * skin resources are ready. Enabling restarts the stand action, a cached player is reparented
 * under the demo-player manager's object, and the shown object is the player's own transform.
 */
using UnityEngine;
using BelraVex;

//玩家形象
public class DlgDemoPlayer : DlgDemoObject
{
    protected UEDemoPlayer mDemoPlayer;

	protected override bool IsObjectLoaded()
	{
		if (mDemoPlayer == null)
			return false;

		if (mDemoPlayer.Equips == null || mDemoPlayer.Equips.Length <= 0)
			return false;

		// A zero first equip means no attach resource is needed.
		if (mDemoPlayer.Equips[0] != 0 && !mDemoPlayer.IsResReady(UEMODEL_TYPE.ATTACH))
			return false;

		if (!mDemoPlayer.IsResReady(UEMODEL_TYPE.ENTITY))
			return false;

		if (!mDemoPlayer.IsResReady(UEMODEL_TYPE.SKIN))
			return false;

		return true;
	}

	protected override void PlayDefaultAction()
	{
		base.PlayDefaultAction();

		if (mDemoPlayer != null)
		{
			mDemoPlayer.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_STAND, false, true, 0f, 1f);
		}
	}

	protected override void OnCacheEntity()
	{
		if (mDemoPlayer != null && UEGlobal.GetDemoPlayerMan() != null && UEGlobal.GetDemoPlayerMan().ManObj != null)
		{
			mDemoPlayer.SetParent(UEGlobal.GetDemoPlayerMan().ManObj.transform);
		}
	}

	protected override GameObject GetGameObject()
	{
		if (mDemoPlayer != null && mDemoPlayer.ObjTransform != null)
		{
			return mDemoPlayer.ObjTransform.gameObject;
		}

		return null;
	}
}
