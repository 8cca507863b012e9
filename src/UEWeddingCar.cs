/*
 * Drives one wedding-car parade: Parade picks a wedding entry from the marriage config,
 * BeginParade loads the car model and binds the walker to the configured Bezier path, and Tick
 * moves the car along it. While walking, each tick repositions the car, binds groom and bride to
 * its "Rider" hangers once everything is loaded, and plays matching parade actions. When the
 * walker stops, end actions play, a delay counter and then a fade counter run, the host's camera
 * distance is restored, and EndParade removes the car and places both players at configured end
 * positions. Release and OnLeaveWorld tear down what remains.
 */
using UnityEngine;

using BelraVex;

public class UEWeddingCar:UEObject
{
	/// <summary>
	/// Car model entity; null before loading and after EndParade or Release.
	/// </summary>
	UEActorEntity mCarEntity;
	UEWeddingCarMan.WeddingParam mParam;
	public UEBezierWalker PathMoveWalker { get; private set; }
	
	//全服结婚游行
	public bool IsParade { get; private set; }
	float mParadeTime;
	/// <summary>
	/// Model id of the current car entity, compared with the wedding's facede to decide whether to
	/// rebuild it; starts at 0.
	/// </summary>
	uint mCurPathMoveModel;
	/// <summary>
	/// Set once the groom is attached to the car; SetPlayer clears it when his player or entity
	/// vanishes so he is attached again.
	/// </summary>
	bool mIsBindGroom;
	bool mIsBindBride;
	
	UEPlayer mPlayerGroom;
	UEPlayer mPlayerBride;
	
	/// <summary>
	/// Special-move flag for which each player's action was last played, so an action is replayed
	/// only when the flag changes.
	/// </summary>
	SPECIAL_MOVE mGroomMoveFlag;
	SPECIAL_MOVE mBirdeMoveFlag;
	
	/// <summary>
	/// Post-walk delay and fade timers, both fed RealTickTime in Tick.
	/// </summary>
	UECounter mDelayCounter = new UECounter();
	UECounter mFadeCounter = new UECounter();
	uint mDelayTime = 7000;
	uint mFadeOutTime = 500;
	bool mBeginCar;
	/// <summary>
	/// True from the moment the walker stops until EndParade, while the timers run.
	/// </summary>
	bool mIsEndDelay = false;
	/// <summary>
	/// Camera distance saved before zooming out for a host groom or bride; stays 0 otherwise, which
	/// skips the restore.
	/// </summary>
	float OriCamDestDis;
	int mWeddIndex;

    Vector3 mCarDir = new Vector3();
    public UEWeddingCar(UEWeddingCarMan.WeddingParam param) {
		mParam = param;
		PathMoveWalker = new UEBezierWalker();
		IsParade = false;
		
		mGroomMoveFlag = SPECIAL_MOVE.SPECIAL_PM_NONE;
		mBirdeMoveFlag = SPECIAL_MOVE.SPECIAL_PM_NONE;
		
		mIsBindGroom = false;
		mIsBindBride = false;
		
		mIsEndDelay = false;
		
		ObjTransform.gameObject.name = "weddingCar_" + param.GroomId + "_" + param.BrideId;
		// Counters are recreated here with their periods: 7000 for the delay and 500 for the fade.
		mDelayCounter = new UECounter();
		mDelayCounter.period = mDelayTime;
		
		mFadeCounter = new UECounter();
		mFadeCounter.period = mFadeOutTime;
	}
	
	public long GetBrideId(){
		return mParam != null ? mParam.BrideId : 0;
	}
	
	public long GetGroomId(){
		return mParam != null ? mParam.GroomId : 0;
	}
	
	public void Parade(uint time, int weddIndex)
	{
		if(mParam == null)
			return;
		
		// A second call while parading does nothing.
		if (!IsParade) {
			mWeddIndex = weddIndex;
			BeginParade();
			if (PathMoveWalker != null && !PathMoveWalker.Walking) {
				PathMoveWalker.StartWalk(false, true);
				// The new walk is advanced by the given time right away, the same way Tick
				// advances it by RealTickTime.
				PathMoveWalker.Tick(time);
				
				long hpId = UEGlobal.GetHostPlayerID();
				// Only the host's own wedding zooms the camera out to its maximum distance,
				// keeping yaw and pitch.
				if(mParam.GroomId == hpId || mParam.BrideId == hpId)
				{
					var camCtrl = UEGlobal.GetCamCtrlMan() != null ? UEGlobal.GetCamCtrlMan().GetCurCtrlAsGame() : null;
					if(camCtrl != null)
					{
						OriCamDestDis = camCtrl.GetDestDistance();
						camCtrl.SetGameCamParam(camCtrl.GetRealMaxDistance(), camCtrl.GetDestYaw(),camCtrl.GetDestPitch());
					}
				}
			}
		}
	}

	void BeginParade()
	{
		MARRIED_CONFIG cfg = UEDataUtil.GetMarryConfig();
		// An invalid config, parameter or index returns before IsParade is set.
		if(cfg == null || mParam == null || mWeddIndex < 0 || mWeddIndex >= cfg.weddings.Length)
			return;
		
		MARRIED_CONFIG.wedding wedd = cfg.weddings[mWeddIndex];
		UEWorld curWorld = UEGlobal.GetCurWorld();
		if (curWorld == null)
			return;
		
		IsParade = true;
		
		// A different model id discards the current car entity so a new one can be created below.
		if (mCurPathMoveModel != wedd.facede) 
		{
			if (mCarEntity != null) 
			{
				if(mCarEntity.IsLoaded())
				{
				}
				BelraVexRoot.Scene.DelEntity(mCarEntity);
				mCarEntity = null;
			}
			mCurPathMoveModel = (uint)wedd.facede;
		}

		// With facede 0 no car entity is created, but the path is still bound.
		if (mCarEntity == null && wedd.facede != 0) 
		{
			mCarEntity = BelraVexRoot.Scene.AddActor("WeddingCar");
			// The car is parented to this object only in OnWeddingCarLoaded, once loading reports
			// complete.
			mCarEntity.OnLoadResource = OnWeddingCarLoaded;
			mCarEntity.PathName = UEGlobal.GetDataMan().GetPathByID(mCurPathMoveModel);
			mCarEntity.Load();
		}
		
		// The path comes from the world's Bezier scene data under the config's path_id; without it
		// the walker has nothing to follow.
		UEScnDataBezier pathData = curWorld.GetScnData(ScnDataType.SDT_BEZIER, (uint)cfg.path_id) as UEScnDataBezier;
		if (pathData == null) 
			return;
		if (!PathMoveWalker.BindBezier(pathData))
	 		return;
	}
	
	/// <summary>
	/// Called on every walking tick with the car position; reconciles both riders and keeps them at
	/// that position.
	/// </summary>
	void SetPlayer(Vector3 pos)
	{
		if(mParam == null)
			return;
		
		// A player or entity that has gone is forgotten, clearing the bind and move flags so a
		// later tick binds and replays from scratch.
		if(mPlayerGroom == null || mPlayerGroom.PlayerEntity == null)
		{
			mIsBindGroom = false;
			mPlayerGroom = null;
			mGroomMoveFlag = SPECIAL_MOVE.SPECIAL_PM_NONE;
		}

		// Binding waits until the car has loaded and the player's entity is set.
		if(!mIsBindGroom && mCarEntity != null && mCarEntity.IsLoaded())
		{
			mPlayerGroom = UEGlobal.GetPlayer(mParam.GroomId);
			if(mPlayerGroom != null && mPlayerGroom.IsPlayerEntitySet)
			{
				BeforeBindPlayer(mPlayerGroom);
				mCarEntity.AddEntityAttacher("Rider", mPlayerGroom.PlayerEntity, "HH_GroomRide", "CC_Ride");
				mIsBindGroom = true;
			}
		}
		
		if(mPlayerBride == null || mPlayerBride.PlayerEntity == null)
		{
			mIsBindBride = false;
			mPlayerBride = null;
			mBirdeMoveFlag = SPECIAL_MOVE.SPECIAL_PM_NONE;
		}
		
		if(!mIsBindBride && mCarEntity != null && mCarEntity.IsLoaded())
		{
			mPlayerBride = UEGlobal.GetPlayer(mParam.BrideId);
			if(mPlayerBride != null && mPlayerBride.IsPlayerEntitySet)
			{
				BeforeBindPlayer(mPlayerBride);
				mCarEntity.AddEntityAttacher("Rider", mPlayerBride.PlayerEntity, "HH_BrideRide", "CC_Ride");
				mIsBindBride = true;
			}
		}

		// Both players are pushed into the wedding-parade state, then moved onto the car's
		// position.
		ChangePlayerState(mPlayerBride,STATE_ID.STATE_WEDDINGPARADE,EVENT_ID.EVENT_WEDDINGPARADE);
		ChangePlayerState(mPlayerGroom,STATE_ID.STATE_WEDDINGPARADE,EVENT_ID.EVENT_WEDDINGPARADE);

		if(mPlayerBride != null) mPlayerBride.SetPos(pos);
		if(mPlayerGroom != null) mPlayerGroom.SetPos(pos);
	}

	void BeforeBindPlayer(UEPlayer player)
	{
		// A mounted player is dismounted first; for the host player the host mount manager's
		// RequestMount is also called with 0 and MountID.
		if(player.MountID > 0)
		{
			player.MountPet(0, false);
			if(player is UEHostPlayer)
			{
				var hostMount = UEGlobal.GetHostMount();
				if(hostMount != null)
				{
					hostMount.RequestMount(0, (int)player.MountID);
				}
			}
		}
	}
	
	void ChangePlayerState(UEPlayer player, STATE_ID sateId, EVENT_ID eventId)
	{
		if(player != null)
		{
			if(player is UEElsePlayer)
			{
				UEElsePlayer elsePlayer = player as UEElsePlayer;
				// Only changes state when it differs, since SetPlayer calls this on every walking
				// tick.
				if((elsePlayer.FSM.curState == null) || (elsePlayer.FSM.curState.idState != sateId))
				{
					elsePlayer.FSM.ChangeCurState(sateId, eventId);
				}
			}
			if(player is UEHostPlayer)
			{
				UEHostPlayer hostPlayer = player as UEHostPlayer;
				if((hostPlayer.FSM.curState == null) || (hostPlayer.FSM.curState.idState != sateId))
				{
					hostPlayer.FSM.ChangeCurState(sateId, eventId);
				}
			}
		}
	}
	
	void OnWeddingCarLoaded(UEEntityMessageParam param) 
	{
		// Partial loads and non-entity load messages are ignored.
		if (param.LoadType != UEMODEL_TYPE.ENTITY || !param.IsAllLoaded)
			return;
		
		// Parenting makes the car move with this object's transform.
		mCarEntity.Parent = ObjTransform.transform;
	}
	
    public override void Tick(uint deltime)
	{
		base.Tick(deltime);
		if (!IsParade)
			return;		
		// Timers and walker use the game's RealTickTime rather than deltime.
		uint realTickTime = UEGlobal.GetGame().RealTickTime;

		if(!mIsEndDelay)
		{
			if (PathMoveWalker != null) 
			{
				PathMoveWalker.Tick(realTickTime);
			}

			// Walking: car and riders follow the walker's position and direction.
			if (PathMoveWalker != null && PathMoveWalker.Walking) 
			{
				Vector3 pos = PathMoveWalker.GetPos();
				mCarDir = PathMoveWalker.GetDir();
				SetDestDir(mCarDir, 100);
 				SetPos(pos);
 				
 				SetPlayer(pos);
 				
 				// Defaults of 0 for the groom and 1 for the bride apply while a player is unknown.
 				int groomGender = 0;
 				int brideGender = 1;
 				
 				if(mPlayerGroom != null)
 				{
 					groomGender = mPlayerGroom.Gender;
 				}
 				
 				if(mPlayerBride != null)
 				{
 					brideGender = mPlayerBride.Gender;
 				}
 				
 				SPECIAL_MOVE specialMoveFlag = PathMoveWalker != null ? PathMoveWalker.GetSpecialMoveFlag(false) : SPECIAL_MOVE.SPECIAL_PM_NONE;
 				// Each action takes the player's own gender first and the partner's second; the
 				// car plays the mount version of the groom's action.
 				UEPlayerDef.PLAYER_ACTION groomAction = UEGlobal.GetActionNames().GetParadeAction(specialMoveFlag, true, groomGender, brideGender);
 				UEPlayerDef.PLAYER_ACTION brideAction = UEGlobal.GetActionNames().GetParadeAction(specialMoveFlag, false, brideGender, groomGender);

 				if(mCarEntity != null && mCarEntity.IsLoaded())
 				{
 					UENPCDef.NPC_ACTION carAction = UEGlobal.GetActionNames().GetPlayerToMountAtcion(groomAction);
 					string carActionName = (carAction != UENPCDef.NPC_ACTION.ACT_INVALID) ? UEGlobal.GetActionNames().GetNPCActionName(carAction) : null;
					if(!string.IsNullOrEmpty(carActionName))
					{
						UEActionParam param = new UEActionParam(carActionName);
						param.playTime = 0;
						param.restart  = false;
						param.clipTime = 0;
						param.playSpeed = 1.0f;
						param.showeffect = true;
						UEObjectUtil.EntityPlayQueueAction(mCarEntity, param);
					}
				}

				// Without the flag check the same action would restart every tick.
				if(mBirdeMoveFlag != specialMoveFlag && mPlayerBride != null && mPlayerBride.PlayerEntity != null && mPlayerBride.PlayerEntity.IsLoaded())
				{
					mPlayerBride.PlayAction(brideAction, false);
					mBirdeMoveFlag = specialMoveFlag;
				}
				
				if(mGroomMoveFlag != specialMoveFlag && mPlayerGroom != null && mPlayerGroom.PlayerEntity != null && mPlayerGroom.PlayerEntity.IsLoaded())
				{
					mPlayerGroom.PlayAction(groomAction, false);
					mGroomMoveFlag = specialMoveFlag;
				}
			}
			else
			{
				// This branch runs once per parade, because mIsEndDelay is set at its start and
				// sends later ticks to the timer branch.
				mIsEndDelay = true;
				
				mDelayCounter.Reset(false);
				
				mFadeCounter.Reset(false);
				
				int groomGender = 0;
				int brideGender = 1;
				
				if(mPlayerGroom != null)
				{
					groomGender = mPlayerGroom.Gender;
				}
				
				if(mPlayerBride != null)
				{
					brideGender = mPlayerBride.Gender;
				}
				
				// true asks the walker for the end-of-path flag instead of the in-motion one.
				SPECIAL_MOVE specialMoveFlag = PathMoveWalker != null ? PathMoveWalker.GetSpecialMoveFlag(true) : SPECIAL_MOVE.SPECIAL_PM_NONE;
 				UEPlayerDef.PLAYER_ACTION groomAction = UEGlobal.GetActionNames().GetParadeAction(specialMoveFlag, true, groomGender, brideGender);
 				UEPlayerDef.PLAYER_ACTION brideAction = UEGlobal.GetActionNames().GetParadeAction(specialMoveFlag, false, brideGender, groomGender);

 				if(mCarEntity != null && mCarEntity.IsLoaded())
 				{
 					UENPCDef.NPC_ACTION carAction = UEGlobal.GetActionNames().GetPlayerToMountAtcion(groomAction);
 					string carActionName = (carAction != UENPCDef.NPC_ACTION.ACT_INVALID) ? UEGlobal.GetActionNames().GetNPCActionName(carAction) : null;
					if(!string.IsNullOrEmpty(carActionName))
					{
						UEActionParam param = new UEActionParam(carActionName);
						param.playTime = 0;
						param.restart  = false;
						param.clipTime = 0.0f;
						param.playSpeed = 1.0f;
						param.showeffect = true;
						UEObjectUtil.EntityPlayQueueAction(mCarEntity, param);
					}
 				}
				
				if(mBirdeMoveFlag != specialMoveFlag && mPlayerBride != null && mPlayerBride.PlayerEntity != null && mPlayerBride.PlayerEntity.IsLoaded())
				{
					// The move-layer action is stopped before the end action plays.
					mPlayerBride.PlayerEntity.StopChannelAction(UEACTIONLAYER.MOVE_LAYER);
					mPlayerBride.PlayAction(brideAction, false);
					mBirdeMoveFlag = specialMoveFlag;
				}
				
				if(mGroomMoveFlag != specialMoveFlag && mPlayerGroom != null && mPlayerGroom.PlayerEntity != null && mPlayerGroom.PlayerEntity.IsLoaded())
				{
					mPlayerGroom.PlayerEntity.StopChannelAction(UEACTIONLAYER.MOVE_LAYER);
					mPlayerGroom.PlayAction(groomAction, false);
					mGroomMoveFlag = specialMoveFlag;
				}
			}
		}
		else
		{
			// The fade counter only advances on ticks where the delay counter reports elapsed; the
			// car fade uses mFadeOutTime, the fade counter's period.
			if(mDelayCounter.IncCounter(realTickTime))
			{
				if(mCarEntity != null)
				{
					mCarEntity.Fade(mFadeOutTime, false, false, false);
				}

				if(OriCamDestDis > 0)
				{
					var camCtrl = UEGlobal.GetCamCtrlMan() != null ? UEGlobal.GetCamCtrlMan().GetCurCtrlAsGame() : null;
					if(camCtrl != null)
					{
						// Restores the saved distance with yaw and pitch arguments of 0.
						camCtrl.SetGameCamParam(OriCamDestDis, 0, 0);
					}
				}

				if(mFadeCounter.IncCounter(realTickTime))
				{
					mIsEndDelay = false;
					EndParade();
				}
			}
		}
	}
	
	void EndParade()
	{
		MARRIED_CONFIG cfg = UEDataUtil.GetMarryConfig();
		if (mCarEntity != null) 
		{
			// Riders are detached before the car entity is deleted.
			mCarEntity.DettachEntityHanger("Rider");
			mCarEntity.Parent = ObjTransform;
			BelraVexRoot.Scene.DelEntity(mCarEntity);
			mCarEntity = null;
		}
		
		IsParade = false;
		mIsBindGroom = false;
		mIsBindBride = false;
		
		if(cfg != null)
		{
			// End positions are three-element x, y, z arrays from the marriage config.
			Vector3 brideEndPos = new Vector3(cfg.female_path_end_pos[0], cfg.female_path_end_pos[1], cfg.female_path_end_pos[2]);
			Vector3 groomEndPos = new Vector3(cfg.male_path_end_pos[0], cfg.male_path_end_pos[1], cfg.male_path_end_pos[2]);
			if(mPlayerGroom != null && mPlayerGroom.PlayerEntity != null)
			{
				mPlayerGroom.SetPos(groomEndPos);
				// Each player's entity is parented back to that player's own transform.
				mPlayerGroom.PlayerEntity.Parent = mPlayerGroom.ObjTransform;
			}
			
			if(mPlayerBride != null && mPlayerBride.PlayerEntity != null)
			{
				mPlayerBride.SetPos(brideEndPos);
				mPlayerBride.PlayerEntity.Parent = mPlayerBride.ObjTransform;
			}
			SetPlayerEndState(mPlayerBride, brideEndPos);
			SetPlayerEndState(mPlayerGroom, groomEndPos);
		}
	}
	
	/// <summary>
	/// Ends the parade state for whichever player type currently holds one; other states are left
	/// as they are.
	/// </summary>
	void SetPlayerEndState(UEPlayer player, Vector3 pos)
	{
		if(player is UEElsePlayer)
		{
			var elsePlayer = player as UEElsePlayer;
			var state = elsePlayer.FSM.GetCurStateAs_WeddingParade();
			if(state != null)
			{
				state.EndParade();
			}
		}
		
		if(player is UEHostPlayer)
		{
			var hostPlayer = player as UEHostPlayer;
			var state = hostPlayer.FSM.GetCurStateAs_WeddingParade();
			if(state != null)
			{
				state.EndParade();
			}
		}
	}
	
	public void OnLeaveWorld()
	{
		if(mCarEntity != null)
		{
			mCarEntity.DettachEntityHanger("Rider");
		}
		
		// Only a host-player groom or bride is restored to standing here.
		UEHostPlayer hostPlayer = null;
		if(mPlayerGroom is UEHostPlayer)
		{
			hostPlayer = mPlayerGroom as UEHostPlayer;
		}
		if(mPlayerBride is UEHostPlayer)
		{
			hostPlayer = mPlayerBride as UEHostPlayer;
		}
		
		if(hostPlayer != null)
		{
			if(hostPlayer.PlayerEntity != null && hostPlayer.ObjTransform != null)
			{
				hostPlayer.PlayerEntity.Parent = hostPlayer.ObjTransform;
				hostPlayer.PlayerEntity.StopChannelAction(UEACTIONLAYER.MOVE_LAYER);
				hostPlayer.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_STAND, false);
			
				if(hostPlayer.FSM != null)
				{
					hostPlayer.FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
				}
			}
		}
	}
	
	public override void Release()
	{
		base.Release();
		
		if (mCarEntity != null) 
		{
			BelraVexRoot.Scene.DelEntity(mCarEntity);
			mCarEntity = null;
		}
		
		// The walker is paused and dropped; Tick's null checks cover its absence.
		if(PathMoveWalker != null)
		{
			PathMoveWalker.Pause(true);
			PathMoveWalker = null;
		}
	}
}
