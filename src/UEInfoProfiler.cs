/*
 * Draws a two-column debug readout with Unity's immediate-mode GUI each time the profiler host
 * calls OnGUI. The first column stacks panels for screen metrics, camera and ground height, the
 * host player's movement and combat flags, the current target's client and server positions, and
 * resource level-load text. The second column, one column width to the right, lists per-layer
 * actions and animation states for the host and the target, then a buff summary. Each panel draws
 * a label at the shared cursor in UEProfiler and then moves that cursor down, so panels in a
 * column stack without overlapping.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UEPlatform;
using BelraVex;

public class UEInfoProfiler : UEProfilerBase
{
	/// <summary>
	/// Fixed line count used as the label height for the action and animation panels, whatever the
	/// real length of their text.
	/// </summary>
	const int msgCount = 10;	// 需要显示的最多行数

	public UEInfoProfiler()
	{
	}

	/// <summary>
	/// UEProfiler calls this only while Show is set, after resetting UEProfiler.mCurDispPosX/Y to
	/// the start position; this method reads and advances that shared cursor.
	/// </summary>
	public override void OnGUI()
	{
		int msgLineSum = 0;	// 提示窗口显示的行数记录器

		// A new style is built on every call, so switching it to white for the buff panel below
		// does not carry into the next frame.
		GUIStyle aniNameStyle =  new GUIStyle();
		aniNameStyle.fontSize = UEProfiler.GetFontSize();
		aniNameStyle.alignment = TextAnchor.UpperLeft;
		aniNameStyle.normal.textColor = Color.red;
		string msg = "ScreenInfo:\n";
		msg += "height: " + Screen.height + "\n";
		msg += "width: " + Screen.width + "\n";
		msg += "dpi: " + Screen.dpi + "\n";
		msg += "scale: " + UEMainFrame.Get().ScreenScale + "\n";
		// GetCurWorld can be null before a world is loaded; the ID then shows as null.
		UEWorld curWorld = UEGlobal.GetCurWorld();
		msg += "GetCurWorldInstanceID: " + (curWorld != null ? curWorld.InstanceID.ToString() : "null") + "\n";
		// Label height is line height times this count: six lines at 20 px gives a 120 px label.
		msgLineSum = 6;
		GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), msg, aniNameStyle);
		// The cursor moves one extra line past the label to leave a blank gap: six lines move it
		// down 7 * 20 = 140 px.
		UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (msgLineSum + 1);

		Camera uCamera = BelraVexRoot.UECamera.Camera;
		// The camera panel is skipped unless the camera, world and game all exist, because the
		// ground height comes from the world and the server time from the game.
		if (uCamera != null &&
			UEGlobal.GetCurWorld() != null &&
			UEGlobal.GetGame() != null)
		{
			Vector3 CamPos = uCamera.transform.position;
			float fGroundHeight = UEGlobal.GetCurWorld().GetGroundHeight(CamPos);
			msg = "CameraInfo:\n";
			// The f4 format prints each vector component with four decimals.
			msg += "campos: (" + CamPos.ToString("f4") + ")\n";
			msg += "groundheight: " + fGroundHeight.ToString("f4") + "\n";
			msg += "Server Time:" + UEGlobal.GetGame().GetServLocalTime().ToString() + "\n";
			msgLineSum = 4;
			GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), msg, aniNameStyle);
			UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (msgLineSum + 1);
		}

		UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
		if (hostPlayer != null)
		{
			msg = "HostInfo:\n";
			msg += "speed: " + hostPlayer.GetMoveSpeed() + "\n";	
			msg += "prepare fighting: " + hostPlayer.PrepareFighting + "\n";
			msg += "fighting: " + hostPlayer.Fighting + "\n";
			msg += "action:" + GetEntityActionInfo(hostPlayer.PlayerEntity) + "\n";
			msgLineSum = 5;
			// GetEntityActionInfo returns empty for a missing or unloaded mount, so a player
			// without a mount skips this line and the label stays one line shorter.
			string mountActionInfo = GetEntityActionInfo(hostPlayer.MountEntity);
			if (!string.IsNullOrEmpty(mountActionInfo))
			{
				msg += "mountaction:" + mountActionInfo + "\n";
				msgLineSum += 1;
			}
			GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), msg, aniNameStyle);
			UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (msgLineSum + 1);
		}

		UEObject target = UEGlobal.GetHostPlayerTarget();
		if (target != null)
		{
			msg = "CurTarget:\n";
			msg += "pos: " + target.GetPos() + "\n";	
			msg += "server pos: " + target.GetServerPos() + "\n";
			// Straight-line gap between the locally shown position and the server-reported
			// position.
			msg += "offset: " + Vector3.Distance(target.GetPos(), target.GetServerPos()) + "\n";
			msgLineSum = 6;

			// A target may be another player, an NPC or neither; each cast adds its own action and
			// speed lines, and any other target type shows only the position lines.
			UEElsePlayer targetElsePlayer = target as UEElsePlayer;
			if (targetElsePlayer != null)
			{
				msg += "action:" + GetEntityActionInfo(targetElsePlayer.PlayerEntity) + "\n";
                string mountActionInfo = GetEntityActionInfo(targetElsePlayer.MountEntity);
                if (!string.IsNullOrEmpty(mountActionInfo))
                {
                    msg += "mountaction:" + mountActionInfo + "\n";
                    msgLineSum += 1;
                }
                // The speed line is appended without a trailing newline.
                float fSpeed = targetElsePlayer.MoveInfo.Speed;
                msg += "speed:" + fSpeed.ToString("f2");
			}

			UENPC targetNPC = target as UENPC;
			if (targetNPC != null)
			{
                msg += "action:" + GetEntityActionInfo(targetNPC.GetActiveEntity(false)) + "\n";
                UENPCStateMove moveState = targetNPC.FSM.GetCurStateAs_Move();
                // NPC speed is read from the move state only while the FSM is in that state; any
                // other state reports 0.
                float fSpeed = moveState != null ? moveState.Speed : 0;
                msg += "speed:" + fSpeed.ToString("f2");
            }

			GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), msg, aniNameStyle);
			UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (msgLineSum + 1);
		}

		if (BelraVexRoot.ResMgr != null)
		{
			// The level-load text is drawn as a one-line label, whatever its content.
			msg = BelraVexRoot.ResMgr.GetDebugLoadLevelInfo();
			msgLineSum = 1;
			GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), msg, aniNameStyle);
			UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (msgLineSum + 1);
		}

		// Start the second column: shift right by one column width (300 px) and return Y to the
		// top (10 px).
		UEProfiler.mCurDispPosX += UEProfiler.GetDispColumWidth();
		UEProfiler.mCurDispPosY = UEProfiler.GetDispStartPosY();

		if (UEGlobal.GetHostPlayer() != null)
		{
			msg = "HostPlayer Action:\n";
			msg += GetActionInfo(UEGlobal.GetHostPlayer().PlayerEntity);		
			msg += GetAnimInfo(UEGlobal.GetHostPlayer().PlayerEntity);
			msgLineSum = msgCount;
			GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), msg, aniNameStyle);
			UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (msgLineSum + 1);
		}


		if (target != null)
		{
			// The player entity is used when the target is another player, otherwise the NPC's
			// active entity; for any other target type this stays null and the helpers print only
			// the AnimResInfo header.
			BelraVex.UEActorEntity targetEntity = null;

			// 选中的可能是玩家
			UEElsePlayer targetElsePlayer = target as UEElsePlayer;
			if (targetElsePlayer != null)
			{
				targetEntity = targetElsePlayer.PlayerEntity;
			}
			else 
			{
				// 选中的可能是npc
				UENPC targetNPC = target as UENPC;
				if(targetNPC != null)
				{
					targetEntity = targetNPC.GetActiveEntity(false);
				}
			}

			msg = "Target Action:\n";
			msg += GetActionInfo(targetEntity);		
			msg += GetAnimInfo(targetEntity);
			msgLineSum = msgCount;
			GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), msg, aniNameStyle);
			UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (msgLineSum + 1);
		}

		// The buff panel is drawn in white, unlike the red panels above it.
		aniNameStyle.normal.textColor = Color.white;
		if (UEGlobal.GetHostPlayer() != null)
		{
			List<BuffInfo> playerBuffs = UEGlobal.GetHostPlayer().LstBuffInfo;
			if (playerBuffs != null)
			{

				string bufflst = "buff:(show)";
				string bufflstnodisplay = "buff:(hide)";
				string debufflst = "debuff:(show)";
				string debufflstnodisplay = "debuff:(hide)";
				string conbufflst = "controlbuff:(show)";
				string conbufflstnodisplay = "controlbuff:(hide)";

				// Each buff id is sorted by type into a shown or hidden list according to
				// CanBuffDisplay, with a comma after each id; buff types outside the three cases
				// below are not listed.
				for(int ib = 0; ib < playerBuffs.Count; ib++)
				{
					switch(playerBuffs[ib].BuffType)
					{
					case BuffInfo.BUFF_TYPE.BUFF:
						if(playerBuffs[ib].CanBuffDisplay())
						{
							bufflst += playerBuffs[ib].id + ",";
						}
						else
						{
							bufflstnodisplay += playerBuffs[ib].id + ",";
						}
						break;
					case BuffInfo.BUFF_TYPE.DEBUFF:
						if(playerBuffs[ib].CanBuffDisplay())
						{
							debufflst += playerBuffs[ib].id + ",";
						}
						else
						{
							debufflstnodisplay += playerBuffs[ib].id + ",";
						}
						break;
					case BuffInfo.BUFF_TYPE.CONTROL:
						if(playerBuffs[ib].CanBuffDisplay())
						{
							conbufflst += playerBuffs[ib].id + ",";
						}
						else
						{
							conbufflstnodisplay += playerBuffs[ib].id + ",";
						}
						break;
					}
				}
				// Three lines, one per buff type, each giving the shown list and then the hidden
				// list, which matches msgLineSum = 3 below.
				msg = bufflst + "   " + bufflstnodisplay + "\n" + debufflst + "   " + debufflstnodisplay + "\n"
					+ conbufflst + "   " + conbufflstnodisplay;
			}
		}
		msgLineSum = 3;
		GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), msg, aniNameStyle);
	}
	
	/// <summary>
	/// Returns a header line followed by the current world's scene data MD5 text, or only the
	/// header when no world is loaded.
	/// </summary>
	protected string GetScnDataMd5()
	{
		string name = "scndatamd5: \n";
		
		UEWorld world = UEGlobal.GetCurWorld();
		if (world != null)
		{
			name += world.GetScnDataMd5();
		}
		
		return name;
	}

	/// <summary>
	/// Describes the entity's current active-channel action as layer name, a dash, the action name
	/// and its loop flag. It returns empty for a null or unloaded entity, a missing ActionMan or no
	/// current action. The layer name is looked up by the enum's name in
	/// UEActionDef.AnimationLayerType and left empty if that map has no entry.
	/// </summary>
	protected string GetEntityActionInfo(UEActorEntity entity)
	{
		string info = string.Empty;

		if (entity == null || entity.IsLoaded() == false)
		{
			return info;
		}

		if (entity != null && entity.ActionMan != null)
		{
			UEEntityAction curAction = entity.ActionMan.GetCurActiveChannelAction();
			if (curAction != null)
			{
				string layername = string.Empty;
				UEACTIONLAYER layerIndex = curAction.ActionLayer;
				if (UEActionDef.AnimationLayerType.ContainsKey(layerIndex.ToString()))
				{
					layername = UEActionDef.AnimationLayerType[layerIndex.ToString()];
				}
				string actName = curAction.ActName;
				info += layername + "-" + actName + " loop=" + curAction.IsLoop;
			}
		}

		return info;
	}

	/// <summary>
	/// Lists scene data for ScnDataType values 0 through 7: a count line per type, then each
	/// entry's key and data set, three entries to a row, so seven entries give rows of 3, 3 and 1.
	/// Returns empty when there is no scene.
	/// </summary>
	protected string GetSceneDataInfo()
	{
		if (BelraVexRoot.Scene == null)
		{
			return string.Empty;
		}
		string name = "scndata: \n";
		for (int type = 0; type < 8; type++)
		{
			int lineCount = 0;
			Dictionary<uint, UEScnData> scns = BelraVexRoot.Scene.GetScnDataDict((ScnDataType)type);
			name += ((ScnDataType)type).ToString() + " count: " + scns.Keys.Count + "\n";
			Dictionary<uint, UEScnData>.Enumerator iter = scns.GetEnumerator();
			while (iter.MoveNext())
			{
				if (lineCount >= 3)
				{
					name += "\n";
					lineCount = 0;
				}
				name += " data: " + iter.Current.Key + " dataset: " + iter.Current.Value.DatSet + ",";
				lineCount++;
			}
			name += "\n";
		}
		return name;
	}

	/// <summary>
	/// Reports sizes in whole megabytes by dividing bytes by 1024 twice with integer division, so
	/// 157,286,400 bytes prints 150M and fractions are dropped. GetTotalMemory(false) reads the GC
	/// figure without forcing a collection.
	/// </summary>
	protected string GetMemeryInfo()
	{
		string info = "memery: \n";
		info += "useHeapSize:" + UnityEngine.Profiling.Profiler.usedHeapSize / 1024 / 1024 + "M\n";
		info += "GetmonoHeapSize:" + UnityEngine.Profiling.Profiler.GetMonoHeapSize() / 1024 / 1024 + "M\n";
		info += "GetmonoUsedSize:" + UnityEngine.Profiling.Profiler.GetMonoUsedSize() / 1024 / 1024 + "M\n";
		info += "GCTotalMemory:" + GC.GetTotalMemory(false) / 1024 / 1024 + "M\n";
		return info;
	}

	/// <summary>
	/// Builds one line per action channel: the layer's display name from
	/// UEActionDef.ActionLayerType (empty if unmapped), the layer's numeric value, the active
	/// action if there is one, then each queued action in list order. Returns empty for a null or
	/// unloaded entity or one without an ActionMan.
	/// </summary>
	protected string GetActionInfo(UEActorEntity entity)
	{
		string info = string.Empty;

		if (entity == null || entity.IsLoaded() == false)
		{
			return info;
		}

		if (entity != null && entity.ActionMan != null)
		{
			Dictionary<UEACTIONLAYER, UEActionChannel> actionChannelMap = entity.ActionMan.GetActionChannelMap();
			Dictionary<UEACTIONLAYER, UEActionChannel>.Enumerator iter = actionChannelMap.GetEnumerator();
			while (iter.MoveNext())
			{
				string layername = string.Empty;
				if (UEActionDef.ActionLayerType.ContainsKey(iter.Current.Key.ToString()))
				{
					layername = UEActionDef.ActionLayerType[iter.Current.Key.ToString()];
				}
				info += "layer: " + layername + " " + (int)iter.Current.Key;

				UEEntityAction curAction = iter.Current.Value.ActiveAct;
				if (curAction != null)
				{
					info += "-cur action: " + curAction.ActName;
				}

				List<UEEntityAction> queuedActs = iter.Current.Value.QueuedActs;
				if (queuedActs != null && queuedActs.Count > 0)
				{
					for (int i = 0; i < queuedActs.Count; i++)
					{
						UEEntityAction queuedAction = queuedActs[i];
						info += " queue action: " + queuedAction.ActName;
					}
				}
				info += "\n";
			}
		}

		return info;
	}

	/// <summary>
	/// The AnimResInfo header is always returned, even for a null or unloaded entity. Otherwise one
	/// line is added per animation motion, giving its key, its state, and whether its Unity
	/// animation state is enabled (false when it has none).
	/// </summary>
	protected string GetAnimInfo(UEActorEntity entity)
	{
		string info = "AnimResInfo:\n";

		if (entity == null || entity.IsLoaded() == false)
		{
			return info;
		}

		UEEntityAnimationComponent animComponent = entity.GetComponent<UEEntityAnimationComponent>();
		if (animComponent != null)
		{
			Dictionary<string, UEAnimationMotion> animMotions = animComponent.AnimMotion;
			Dictionary<string, UEAnimationMotion>.Enumerator iter = animMotions.GetEnumerator();
			while (iter.MoveNext())
			{
				info += "anim: " + iter.Current.Key;
				UEAnimationMotion motion = iter.Current.Value;
				bool animStateEnabled = motion.GetAnimState() != null ? motion.GetAnimState().enabled : false;
				info += "-cur state: " + motion.GetState() + " animstate: " + animStateEnabled;
				info += "\n";
			}
		}

		return info;
	}
}
