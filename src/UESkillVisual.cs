/*
 * Drives a creature's skill presentation: facing for each process, camera adjustment for the host
 * player, skill action playback and scripted movement. ShowSkillVisual stops any earlier
 * presentation, fills playInfo, starts its process counter and may pass a MoveParam to
 * PlayMoveParam, which makes it the active moveInfo. Tick must run every frame. TickProcessTime
 * ends the presentation through StopSkill once the counter expires. TickMove advances moveInfo
 * along the ground, adding jump or carried-over height, until its own counter expires.
 * playInfo.isInitOver and isFinished together mark a presentation as live, and lastHeight carries
 * the height of a move that was replaced into the next one.
 */
using UnityEngine;
using BelraVex;
using GNETSKILL;
using SkillExpTypes;

/// <summary>
/// 技能表现辅助类
/// </summary>
public class UESkillVisual
{
    /// <summary>
    /// Values are cast from proc.move_style. TickMove handles LINEAR, JUMP and TELEPORT per tick;
    /// any other value does nothing until the move counter runs out and the creature is placed at
    /// toPos.
    /// </summary>
    public enum MoveType
    {
        LINEAR = 0,
        TELEPORT = 1,
        JUMP = 2,
        NONE = 3,
    }

    /// <summary>
    /// NONE on moveInfo means no move is active; TickMove, StopSkillMove, IsMoving and
    /// PlayMoveParam all test for it.
    /// </summary>
    public enum MoveSourceType
    {
        NONE = 0,
        SKILL = 1,	// skill
        CONTROLLED = 2,	// move command
    }

    public enum MoveDir
    {
        forward = 0,
        backward = 1,
    }

    /// <summary>
    /// Times are in seconds from the start of the move, while moveCnt counts milliseconds up to its
    /// period. lastRealPos holds the ground position without the added height, so height is never
    /// fed back into the ground trace.
    /// </summary>
    public class MoveParam
    {
        public MoveSourceType moveSrcType;
        public MoveDir moveDir;
        public bool isPlayedOnGround;
        public MoveType moveType;
        public Vector3 fromPos;
        public Vector3 toPos;
        public Vector3 moveDirH;
        public Vector3 lastRealPos;
        public float speedH;
        public float speedVStart;
        public float upTime;
        public float floatTime;
        public float downTime;
        public float gravityUp;
        public float gravityDown;
        public float maxHeight;
        public float curHeight;

        public UECounter moveCnt = new UECounter();
    }

    public class CurSkillInfo
    {
        public int idSkill;
        public bool isLastProcess;
        // visual config
        public bool isCtrlCameraFace;
        public SkillCameraFaceAdjustType curSkillCamAdjType;
        public float cam_modify_pitch;
        public float cam_modify_yaw;
        public float cam_modify_distance;
        public float cam_modify_pitch_speed;
        public float cam_modify_yaw_speed;
        public float cam_modify_distance_speed;
        /// <summary>
        /// The camera's destination distance, pitch and yaw at skill start; StopSkill restores them
        /// for the distance modes and RESERVED.
        /// </summary>
        public float saved_cam_dis;
        public float saved_cam_yaw;
        public float saved_cam_pitch;
        public bool isInitOver;
        public bool isFinished;    // 已经表现结束 但是skill表现过程中未必结束

        /// <summary>
        /// Runs for param.dwDuration; when it expires, TickProcessTime ends the presentation.
        /// </summary>
        public UECounter _processCounter = new UECounter();
    }

    private CurSkillInfo playInfo = null;
    private MoveParam moveInfo = null;
    private UEObject creature = null;	// owner
    /// <summary>
    /// -1 means no carried-over height. A positive value is the height a move had when a new move
    /// replaced it, so the new move blends from that height instead of snapping to the ground.
    /// </summary>
    private float lastHeight;

    public UESkillVisual(UEObject creature)
    {
        this.creature = creature;
        playInfo = new CurSkillInfo();
        moveInfo = new MoveParam();
        lastHeight = -1;
    }

    // 当前技能是否有效（即是否正在表现，未结束）
    public bool IsCurSkillValid()
    {
        if (playInfo.isInitOver && !playInfo.isFinished)
            return true;
        return false;
    }

    public bool IsControlCamFace()
    {
        if (!IsCurSkillValid())
            return false;
        return playInfo.isCtrlCameraFace;
    }

    public void ShowSkillVisual(EventParamPerform param)
    {
        if (param == null)
            return;
        // StopSkill only acts while the previous presentation is still live, so it runs before any
        // playInfo field is overwritten. isInitOver stays false until setup completes, so the new
        // presentation is not live during setup.
        StopSkill();	// 停止上一次的表现
        playInfo.isFinished = false;

        SkillExpTypes.SKILL_ESSENCE skill_ess = param.skill.GetEssence();
        SkillExpTypes.SKILL_PROCESS proc = param.skill.GetProcessByIndex(param.nPerform);
        // Returning here leaves isInitOver false, so IsCurSkillValid reports false and
        // TickProcessTime ignores this presentation.
        if( skill_ess == null || proc == null)
            return;
        playInfo.idSkill = param.skill.GetSkillID();
        // True only for the final entry of process_id; with 3 processes, nPerform 2 is last.
        // StopSkill stops the action layer and the camera animation only for the last process or a
        // forced stop.
        playInfo.isLastProcess = param.nPerform == skill_ess.process_id.Length - 1;

        // face adjust
        if (proc.player_dir_adjust == 1)	// 玩家面朝方向不调整
        {
            creature.LockFaceTo(0);
            if (param.movePos != UEGlobal.INVALID_POS)
            {
                Vector3 dir = param.movePos - creature.GetPos();
                dir.y = 0;
                // The 0.01 threshold avoids turning toward a near-zero direction when the creature
                // already stands at movePos.
                if (dir.magnitude > 0.01f)
                {

                    if (creature.IsPlayer())
                        creature.SetDestDir(dir);
                    else	// NPC face change will postpone	, because of move interpolation
                        creature.SetDestDir(dir, 100);
                }
            }
            else if (param.skill.GetSelectType() == GNETSKILL.SKILL_SELECT_TYPE.SELECT_TARGET_BEGIN &&
                param.nPerform == 0)	// begin action
            {
                Vector3 dir = creature.GetDir();
                creature.GetHDirToSelTarget(ref dir);
                if (creature.IsPlayer())
                    creature.SetDestDir(dir);
                else	// NPC face change will postpone , because of move interpolation
                    creature.SetDestDir(dir, 100);
            }
        }
        else	// player dir adjust by skill config
        {
            // begin action
            if( param.nPerform == 0 && param.skill.GetSelectType() == 0)
            {
                uint faceTime = 10000;		// 如果最后一步动作没结束 导致 防止面朝方向最后没被unlock
                creature.LockFaceTo(param.idTarget,faceTime);
                if (creature.IsPlayer())
                {
                    Vector3 dir = creature.GetDir();
                    creature.GetHDirToSelTarget(ref dir);
                    creature.SetDestDir(dir);
                }
            }
        }

        // camera
        if(creature.IsHostPlayer())
        {
            // The adjust type and the saved camera values are refreshed only when the setting is
            // on; otherwise curSkillCamAdjType and isCtrlCameraFace keep the values from the
            // earlier presentation.
            if (UEGlobal.GetConfig().GameSet.modifyCamWhenCastSkill)
            {
                playInfo.curSkillCamAdjType = (SkillCameraFaceAdjustType)proc.camera_adjust;
                if (playInfo.curSkillCamAdjType != SkillCameraFaceAdjustType.NONE &&
                    playInfo.curSkillCamAdjType != SkillCameraFaceAdjustType.RESERVED)
                {
                    playInfo.isCtrlCameraFace = true;
                    SyraTixCamCtrl gameCam = UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
                    if (gameCam != null)
                    {
                        playInfo.saved_cam_dis = gameCam.GetDestDistance();
                        playInfo.saved_cam_pitch = gameCam.GetDestPitch();
                        playInfo.saved_cam_yaw = gameCam.GetDestYaw();
                    }
                }
                else
                    playInfo.isCtrlCameraFace = false;
            }

            // Only CAM_ANIMATION acts here, playing the process name as a camera animation; the
            // distance modes are applied later through SetCamDist.
            switch (playInfo.curSkillCamAdjType)
            {
                case SkillCameraFaceAdjustType.CAM_ANIMATION:
                    {
                        string animName = proc.GetName();
                        if (!string.IsNullOrEmpty(animName))
                        {
                            UEGlobal.GetGameRun().CamCtrlMan.PlayCamAnimation(
                                new System.Collections.Generic.List<string>() { animName }, UEGlobal.GetHostPlayer());
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        // begin skill cur process counter
        playInfo._processCounter.Reset(false);
        playInfo._processCounter.period = param.dwDuration;

        #region play action
        string actName = param.skill.GetActName(param.nPerform);
        if (!string.IsNullOrEmpty(actName))
        {
            BelraVex.UEEntity targetEntity = null;
            UEPlayer targetPlayer = null;
            // UENetDef classifies the target id as an NPC or a player; only player targets also
            // get their Servant and Following actions played.
            if (param.idTarget > 0)
            {
                if (UENetDef.IsNPCID(param.idTarget))
                {
                    UENPC targetNpc = UEGlobal.GetNPC(param.idTarget);
                    if (targetNpc != null)
                        targetEntity = targetNpc.GetActiveEntity();
                }
                else if (UENetDef.IsPlayerID(param.idTarget))		// player
                {
                    targetPlayer = UEGlobal.GetPlayer(param.idTarget);
                    if (targetPlayer != null)
                        targetEntity = targetPlayer.PlayerEntity;
                }
            }
            SkillATTParam att = new SkillATTParam(targetEntity, param.castPos);

            creature.PlaySkillAction(actName, true, param.skill.GetActTime(param.nPerform), att);

            if (targetPlayer != null)
            {
                SkillATTParam serverAtt = new SkillATTParam(targetEntity, param.castPos);
                if (targetPlayer.Servant != null)
                    targetPlayer.Servant.PlaySkillAction(param.skill.GetServantActName(param.nPerform), true, param.skill.GetServantActTime(-1), serverAtt);
                SkillATTParam followingAtt = new SkillATTParam(targetEntity, param.castPos);
                if (targetPlayer.Following != null)
                    targetPlayer.Following.PlaySkillAction(param.skill.GetFollowingActName(param.nPerform), true, param.skill.GetFollowingActTime(-1), followingAtt);
            }
        }
        #endregion

        #region skill move
        // Movement starts only when the process has a nonzero move_type and movePos is valid.
        if (proc.move_type != 0 && param.movePos != UEGlobal.INVALID_POS)
        {
            MoveParam moveParam = new MoveParam();
            moveParam.moveSrcType = MoveSourceType.SKILL;
            moveParam.moveType = (MoveType)proc.move_style;
            moveParam.moveCnt.period = param.dwDuration;

            // Converts milliseconds to seconds; 1500 ms gives 1.5 s.
            float timeSec = (float)param.dwDuration * 0.001f;

            moveParam.fromPos = creature.GetPos();
            moveParam.toPos = param.movePos;
            moveParam.lastRealPos = moveParam.fromPos;
            moveParam.moveDirH = moveParam.toPos - moveParam.fromPos;
            moveParam.moveDirH.y = 0;
            // Speed is taken from the horizontal length before Normalize; 6 units over 2 s gives 3
            // units per second.
            moveParam.speedH = moveParam.moveDirH.magnitude / timeSec;
            moveParam.moveDirH.Normalize();

            if (moveParam.moveType == MoveType.JUMP)
            {
                // With timeSec 1.0: upTime is 0.7 and the fall lasts 0.15. gravityUp = 2h/0.49 and
                // speedVStart = gravityUp*0.7. So v*t - g*t*t/2 at t = 0.7 equals 2h - h = h,
                // exactly maxHeight.
                moveParam.upTime = timeSec * 0.7f;
                float downTime = timeSec * 0.15f;
                moveParam.maxHeight = proc.move_param;
                moveParam.gravityUp = moveParam.maxHeight * 2 / (moveParam.upTime * moveParam.upTime);
                moveParam.speedVStart = moveParam.gravityUp * moveParam.upTime;

                // The local downTime is the fall length, while moveParam.downTime holds the time
                // the fall ends, because TickMove's fall branch needs moveTime <= downTime.
                moveParam.downTime = timeSec;
                // With timeSec 1.0, floatTime is 0.85, so the creature hovers from 0.7 to 0.85. A
                // gravityDown of 2h/0.0225 then drops exactly maxHeight over the 0.15 s fall,
                // reaching 0 at 1.0.
                moveParam.gravityDown = moveParam.maxHeight * 2 / (downTime * downTime);
                moveParam.floatTime = timeSec - downTime;
            }

            PlayMoveParam(moveParam);
        }
        #endregion 

        // skill init end
        playInfo.isInitOver = true;
    }

    /// <summary>
    /// Sets the server position to the target at once. Captures the height of any active move into
    /// lastHeight. For CONTROLLED moves, turns the creature along the horizontal move direction,
    /// reversed for backward. Then stores moveParam itself as moveInfo.
    /// </summary>
    public void PlayMoveParam(MoveParam moveParam)
    {
        if (moveParam == null)
            return;
        creature.SetServerPos(moveParam.toPos);

        // lastHeight is read before moveInfo is replaced, so the old move's height survives the
        // swap.
        if (moveInfo.moveSrcType != MoveSourceType.NONE)
            lastHeight = moveInfo.curHeight;
        else
            lastHeight = -1;

        // move dir
        if (moveParam.moveSrcType == MoveSourceType.CONTROLLED)
        {
            Vector3 moveDir = moveParam.toPos - moveParam.fromPos;
            moveDir.y = 0;
            if (moveDir.magnitude >= 0.01f)
            {
                if (moveParam.moveDir == MoveDir.backward)
                    moveDir *= -1;
                creature.LockFaceTo(0);
                creature.SetDestDir(moveDir);
            }
        }
        moveInfo = moveParam;
    }

    public bool IsCtrlCamDist()
    {
        if (!IsCurSkillValid() || !playInfo.isCtrlCameraFace)
            return false;
        if (playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.FAR_CAM_DISTANCE ||
            playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.NEAR_CAM_DISTANCE)
            return true;
        return false;
    }

    /// <summary>
    /// Returns farDist or nearDist while a live presentation controls the camera in a distance
    /// mode; otherwise curDist passes through unchanged.
    /// </summary>
    public float SetCamDist(float curDist, float farDist, float nearDist)
    {
        if (!IsCurSkillValid() || !playInfo.isCtrlCameraFace)
            return curDist;
        if( playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.FAR_CAM_DISTANCE )
            return farDist;
        if (playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.NEAR_CAM_DISTANCE )
            return nearDist;
        return curDist;
    }

    /// <summary>
    /// delTime is in milliseconds, the unit both counters use. Process time is ticked first, and
    /// movement keeps ticking even after the presentation has ended.
    /// </summary>
    public void Tick(uint delTime)
    {
        TickProcessTime(delTime);
        TickMove(delTime);
    }

    private void TickMove(uint delTime)
    {
        if (moveInfo.moveSrcType == MoveSourceType.NONE)
            return;
        // IncCounter returns true once the period is reached; until then the move advances here,
        // and afterwards the else branch places the creature at toPos.
        if (!moveInfo.moveCnt.IncCounter(delTime))
        {
            switch (moveInfo.moveType)
            {
                case MoveType.LINEAR:
                case MoveType.JUMP:
                    {
                        float moveTime = (float)moveInfo.moveCnt.counter * 0.001f;
                        float height = 0;
                        Vector3 curPos = creature.GetPos();
                        if (moveInfo.moveType == MoveType.JUMP)
                        {
                            if (moveTime <= moveInfo.upTime && moveTime > 0)
                            {	// up go
                                height = moveInfo.speedVStart * moveTime - 0.5f * moveInfo.gravityUp * moveTime * moveTime;
                                // With carried-over height, the height is blended linearly from
                                // lastHeight toward the jump curve over upTime, meeting the curve
                                // at upTime. For example, lastHeight 2 and a curve value of 1 at
                                // half of upTime give 1.5.
                                if (lastHeight > 0)
                                {
                                    height = lastHeight + (height - lastHeight) * moveTime / moveInfo.upTime;
                                }
                            }
                            else if (moveTime <= moveInfo.floatTime)
                            {	// float on air
                                lastHeight = -1;
                                height = moveInfo.maxHeight;
                            }
                            else if (moveTime > moveInfo.floatTime && moveTime <= moveInfo.downTime)
                            {	// reduce
                                // The lie-to-stand action plays once, when 0.3 s or less of the
                                // fall is left; isPlayedOnGround stops it from repeating.
                                if (!moveInfo.isPlayedOnGround && moveInfo.downTime - moveTime <= 0.3f)
                                {
                                    // recover to stand
                                    if (creature.IsPlayer())
                                    {
                                        UEPlayer player = creature as UEPlayer;
                                        if (player != null)
                                            player.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_LIE_TO_STAND);
                                    }
                                    else if (creature.IsNPC())
                                    {
                                        UENPC npc = creature as UENPC;
                                        if (npc != null)
                                            npc.PlayAction(UENPCDef.NPC_ACTION.ACT_LIE_TO_STAND);
                                    }

                                    moveInfo.isPlayedOnGround = true;
                                }
                                lastHeight = -1;
                                // The fall is timed from floatTime, so the height drops from
                                // maxHeight to 0 at downTime.
                                float floatUpTime = moveTime - moveInfo.floatTime;
                                height = moveInfo.maxHeight - 0.5f * moveInfo.gravityDown * floatUpTime * floatUpTime;
                            }
                            moveInfo.curHeight = height;
                        }
                        else if (lastHeight > 0)
                        {
                            // For non-jump moves, carried height decays linearly to zero over half
                            // the move period. With lastHeight 2 and period 1000, counter 250
                            // gives 1.0, and counter 500 gives 0, which clears lastHeight.
                            height = lastHeight * (1 - (float)moveInfo.moveCnt.counter / ((float)moveInfo.moveCnt.period * 0.5f));
                            if (height <= 0)
                                lastHeight = -1;	// move end
                            else
                                moveInfo.curHeight = height;

                        }

                        // Ground-traced step from lastRealPos, moving speedH times delTime in
                        // seconds along moveDirH.
                        ObjectMoveCD param = new ObjectMoveCD();
                        param.Pos = moveInfo.lastRealPos;
                        param.Dir = moveInfo.moveDirH;
                        param.Velocity = moveInfo.speedH;
                        param.TimeSec = (float)delTime * 0.001f;
                        param.TraceGnd = true;
                        UECollision.ObjectGroundMove(param);
                        curPos = param.Pos;

                        // Stored before height is added, so the next trace starts from the ground
                        // position.
                        moveInfo.lastRealPos = curPos;
                        if (moveInfo.moveType == MoveType.JUMP || lastHeight > 0)
                            curPos.y += height;
                        creature.SetPos(curPos);
                    }
                    break;
                // A teleport lands on the first tick and ends the move at once.
                case MoveType.TELEPORT:
                    creature.SetPos(moveInfo.toPos);
                    moveInfo.moveSrcType = MoveSourceType.NONE;
                    lastHeight = -1;
                    break;
            }
        }
        else
        {
            // When the counter ends, the creature is placed exactly at toPos; controlled moves
            // then re-lock facing on the selected target.
            creature.SetPos(moveInfo.toPos);
            if (moveInfo.moveSrcType == MoveSourceType.CONTROLLED)
                creature.LockFaceTo(creature.GetSelTarget(), 400);
            moveInfo.moveSrcType = MoveSourceType.NONE;
            lastHeight = -1;
        }
    }

    /// <summary>
    /// Places the creature at the target and ends the active move; does nothing when no move is
    /// active.
    /// </summary>
    public void StopSkillMove()
    {
        if (moveInfo.moveSrcType != MoveSourceType.NONE)
        {
            creature.SetPos(moveInfo.toPos);
            lastHeight = -1;
            moveInfo.moveSrcType = MoveSourceType.NONE;
        }
    }

    private void TickProcessTime(uint delTime)
    {
        if( !IsCurSkillValid() )
            return;

        bool isTimeEnd = playInfo._processCounter.IncCounter(delTime);
        if (isTimeEnd)
        {
            playInfo.isCtrlCameraFace = false;
            StopSkill();
        }
    }

    public bool IsMoving()
    {
        return moveInfo.moveSrcType != MoveSourceType.NONE;
    }

    /// <summary>
    /// Does nothing unless a presentation is live. For the host player, restores the saved camera
    /// in the distance and RESERVED modes. The camera animation and the skill-layer action stop
    /// only on the last process or a forced stop, so the action keeps playing between processes of
    /// a multi-process skill.
    /// </summary>
    public void StopSkill(bool forceStop=false)
    {
        if( !IsCurSkillValid() )
            return;
        if (creature.IsHostPlayer())
        {
            if (playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.FAR_CAM_DISTANCE ||
                playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.NEAR_CAM_DISTANCE ||
                playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.RESERVED)
            {
                SyraTixCamCtrl gameCam = UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
                if (gameCam != null)
                    gameCam.SetGameCamParam(playInfo.saved_cam_dis, playInfo.saved_cam_yaw, playInfo.saved_cam_pitch);
            }
			
			if (playInfo.isLastProcess || forceStop) {
				if (playInfo.curSkillCamAdjType == SkillCameraFaceAdjustType.CAM_ANIMATION) {
					UEGlobal.GetGameRun().CamCtrlMan.StopCamAnimation();
				}
			}
        }

        if (playInfo.isLastProcess || forceStop)
        {
            // last process of all , stop the action
            creature.StopLayerAction(BelraVex.UEACTIONLAYER.SKILL_LAYER);
        }
        playInfo.isInitOver = false;
        playInfo.isFinished = true;
    }

    /// <summary>
    /// Stops only the skill-layer action of a live presentation; playInfo flags, the camera and
    /// movement are left as they are.
    /// </summary>
    public void StopSkillVisualForDead()
    {
        // 已经表现结束
        if (!playInfo.isInitOver || playInfo.isFinished)
            return;

        // only stop action
        creature.StopLayerAction(BelraVex.UEACTIONLAYER.SKILL_LAYER);
    }
}
