/*
 * Shows a servant or NPC model inside the 3D viewport. SetServantId looks up a SERVANT_CONFIG,
 * applies scale and vertical offset, and loads the model by its path id. LoadDemoNpc keeps the
 * current entity if the path matches, and otherwise releases it, creates a hidden actor and hands
 * it to Init so the base Tick reveals it once loaded. The default action plays when the resource
 * load callback fires and again each time the viewport is enabled.
 */
using BelraVex;
using UnityEngine;

//怪物形象
public class DlgDemoNPC : DlgDemoObject
{
	/// <summary>
	/// Stays at fight stand until SetDefaultAction changes it; the change takes effect on the next
	/// load callback or enable.
	/// </summary>
	protected UENPCDef.NPC_ACTION mDefaultAction = UENPCDef.NPC_ACTION.ACT_FIGHT_STAND;
	
	protected override bool IsObjectLoaded()
	{
		return mEntity != null && mEntity.IsLoaded();
	}

	public void SetServantId(int tid, float scale, float yOffset)
	{
		DATA_TYPE dt;
		SERVANT_CONFIG cfg = UEGlobal.GetDataMan().GetData((uint)tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as SERVANT_CONFIG;
		// An unknown id, or data of another type, leaves scale, offset and model unchanged.
		if (cfg == null)
			return;

		SetScale(scale);
		SetOffset(new Vector3(0f, yOffset, 0f));

		LoadDemoNpc(cfg.model_path);
	}

	public void LoadDemoNpc(uint modePath)
	{
		if (mEntity != null)
		{
			if(mEntity.PathName == UEGlobal.GetDataMan().GetPathByID(modePath))
				return;

			Release();
		}

		mEntity = (UEActorEntity)BelraVexRoot.Scene.AddActor("DlgDemoNpc");
		mEntity.OnLoadResource = OnServantLoaded;
		mEntity.PathName = UEGlobal.GetDataMan().GetPathByID(modePath);
		mEntity.Load();
		// Stays hidden until the base Tick sees IsObjectLoaded and attaches and shows it.
		mEntity.Visible = false;

		Init(mEntity);
	}

	protected virtual void OnServantLoaded(UEEntityMessageParam obj)
	{
		PlayAction(mDefaultAction);
	}

	public void SetDefaultAction(UENPCDef.NPC_ACTION action)
	{
		mDefaultAction = action;
	}

	private void PlayAction(UENPCDef.NPC_ACTION act, bool queue = false, bool restart = false, float clipsec = 0, float speedratio = 1)
	{
		if (mEntity == null)
			return;
		string actname = UEGlobal.GetActionNames().GetNPCActionName(act);
		if (!string.IsNullOrEmpty(actname))
		{
			// When the action is already playing and no restart is asked for, only its speed is
			// reset.
			if (!restart && mEntity.IsActionPlaying(actname))
			{
				mEntity.ResetActionAnimSpeed(actname, speedratio);
				return;
			}
			UEActionParam param = new UEActionParam(actname);
			param.playTime = 0;
			param.restart = restart;
			param.clipTime = clipsec;
			param.playSpeed = speedratio;
			UEObjectUtil.EntityPlayQueueAction(mEntity, param, queue);
		}
	}

	protected override void PlayDefaultAction()
	{
		base.PlayDefaultAction();
		// restart is true so the action starts over each time the viewport is enabled.
		PlayAction(mDefaultAction, false, true);
	}
}
