/*
 * Shows a 3D preview of the host's character performing skill actions against a training-dummy
 * NPC, using the 3D viewport camera. OnInit reuses or creates the demo avatar and loads the dummy.
 * Tick waits until both models are loaded, then plays actions from either of two modes.
 * PlaySkillPreview fills playData with the skills bound to a branch, button and rune, which are
 * stepped through process by process and looped. PlayActionName clears that list and repeats one
 * named action instead. Both modes share the cnt counter to pause between repeats.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DlgSkillPreview : Dlg3DViewPort
{
	public Transform	playerModel;
	public Transform	targetModel;
    public Transform    camPos;
    /// <summary>
    /// Demo player with id 25, reused from the demo player manager when it exists and has loaded.
    /// </summary>
    private UEDemoPlayer avatar;
    private string aniName = string.Empty;
    private string innerActionName = string.Empty;
    /// <summary>
    /// Skills of the selected branch, button and rune, in play order. When empty, Tick falls back
    /// to the single action in innerActionName.
    /// </summary>
    private List<UESkill> playData = new List<UESkill>();
    private int skillIndex = 0;
    private int processIndex = 0;
    private bool isResReady = false;
    private UENPC target;
    /// <summary>
    /// Counts milliseconds, since Tick adds deltaTime * 1000. Its period of 2000 is set in OnInit,
    /// and it holds the pause before a sequence or single action repeats.
    /// </summary>
    private UECounter cnt = new UECounter();
    /// <summary>
    /// Starts at int.MinValue so the first PlaySkillPreview call never matches the previous
    /// selection.
    /// </summary>
    private int lastBranch = int.MinValue;
    private int lastBtnIndex;
    private int lastRune;
    
	public DlgSkillPreview()
	{
	}
	
	public override void OnInit()
	{
		base.OnInit();
        cnt.period = 2000;
        cnt.Reset(false);
        if (UEGlobal.GetDemoPlayerMan() != null)
        {
            avatar = UEGlobal.GetDemoPlayerMan().GetDemoPlayer(25L);
            // A new avatar is only built when no loaded one exists. It uses the login-role preset
            // for the host's profession and gender, and only if the UI-model setting allows it.
            if (avatar == null || !avatar.IsResComplete())
            {
                if (playerModel != null)
                {
                    UEHostPlayer player = UEGlobal.GetHostPlayer();
                    UELoginRoleConf conf = UEXmlConfigMan.GetInstance().GetConfig<UELoginRoleConf>(UEXmlConfigMan.ConfigType.LoginRole);
                    if (conf != null && player != null)
                    {
                        UELoginRoleConf.CreateRoleInfo info = conf.GetCreateRoleInfo(player.Profession, player.Gender);
                        if (info != null)
                        {
                            DemoPlayerInfo loginRoleInfo = new DemoPlayerInfo();
                            loginRoleInfo.pid = 25L;
                            loginRoleInfo.profession = info.prof;
                            loginRoleInfo.gender = info.gender;
                            loginRoleInfo.weaponId = info.weapon;
                            loginRoleInfo.skinId = (ushort)info.skin;
                            if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.PLAYER_SKILL_PREVIEW))
                            {
                                avatar = UEGlobal.GetDemoPlayerMan().CreateDemoPlayer(loginRoleInfo);
                            }
                        }
                    }
                }
            }
        }
        if (avatar != null)
        {
            avatar.SetPos(playerModel.position);
            avatar.SetDir(playerModel.forward);
        }

        if (targetModel != null)
        {
            // The dummy is always created when targetModel is set. Its model only loads if
            // allowed, and until it loads Tick's readiness check keeps returning early.
            target = new UENPC(null);
            if (target != null)
            {
                if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.NPC_SKILL_TARGET))
                {
                    target.LoadNPCModel("Model&NPC&monster&XunLianJiaRen&XunLianJiaRen.mod", BelraVex.LOADPRIORITY.HIGH, false);
                }
                target.SetPos(targetModel.position);
                target.SetDir(targetModel.forward);
            }
        }
        // Cleared so that Tick runs AfterResReady again once resources report ready.
        isResReady = false;
	}
    
    private void AfterResReady()
    {
        if (avatar != null && avatar.PlayerEntity != null && target != null)
        {
            avatar.Visible = true;
            // The dummy entity is hidden here. It still supplies the entity and position passed to
            // SkillATTParam as the skill target.
            BelraVex.UEActorEntity targetEntity = target.GetActiveEntity(false);
            if (targetEntity != null)
            {
                targetEntity.Visible = false;
            }
            if (avatar.PlayerEntity != null)
            {
                avatar.PlayerEntity.StopChannelAction(BelraVex.UEACTIONLAYER.SKILL_LAYER);
            }
            avatar.PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_STAND, false, false, 0f, 1f);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        if (avatar == null || target == null)
        {
            return;
        }

        if (!isResReady)
        {
            // Nothing plays until both models report loaded. The first pass then starts whichever
            // mode is set, and later ticks return after this block.
            if (avatar.IsResReady(BelraVex.UEMODEL_TYPE.ENTITY) && target.IsResReady(BelraVex.UEMODEL_TYPE.ENTITY))
            {
                AfterResReady();
                isResReady = true;
                PlayAction(skillIndex, processIndex);
                PlayInnerAction();
            }
            return;
        }

        if (playData.Count <= 0)
        {
            PlayInnerAction();
            return;
        }        
        // Waits for the current animation to finish before stepping to the next process.
        if (avatar.PlayerEntity == null || avatar.PlayerEntity.IsActionPlaying(aniName))
        {
            return;
        }
        // Steps through each process of the current skill, then on to the next skill. After the
        // last skill, the counter fills before the sequence restarts from skill 0, process 0.
        if (processIndex >= playData[skillIndex].GetEssence().process_num)
        {
            if (skillIndex + 1 >= playData.Count)
            {
                if (!cnt.IsFull())
                {
                    cnt.IncCounter((uint)(Time.deltaTime * 1000));
                }
                else
                {
                    skillIndex = 0;
                    processIndex = 0;
                    cnt.Reset(false);
                }
            }
            else
            {
                skillIndex++;
                processIndex = 0;
            }
        }
        else
        {
            processIndex++;
        }
        if (skillIndex >= 0 && skillIndex < playData.Count)
        {
            PlayAction(skillIndex, processIndex);
        }
    }

    private void PlayInnerAction()
    {
        if (string.IsNullOrEmpty(innerActionName) || avatar == null || avatar.PlayerEntity == null || avatar.PlayerEntity.IsActionPlaying(innerActionName))
        {
            return;
        }
        // The counter only advances on ticks where the action is not playing, so the repeat starts
        // after the counted pause.
        if (!cnt.IsFull())
        {
            cnt.IncCounter((uint)(Time.deltaTime * 1000));
            return;
        }        
        SkillATTParam param = new SkillATTParam(target.GetActiveEntity(false), target.GetPos());
        avatar.PlayPreviewSkillAction(innerActionName, true, 0, param);
        cnt.Reset(false);
    }

    private void PlayAction(int skillIndex, int processIndex)
    {
        if (!isResReady)
        {
            return;
        }
        if (playData.Count <= 0)
        {
            return;
        }
        UESkill skill = playData[skillIndex];
        SkillExpTypes.SKILL_PROCESS process = skill.GetProcessByIndex(processIndex);
        // Stops when the skill has no process at that index, which also covers the step past its
        // last process.
        if (skill == null || process == null)
        {
            return;
        }
        string name = skill.GetActName(processIndex);
        if (string.IsNullOrEmpty(name) || avatar == null)
        {
            return;
        }
        // Stored so Tick can poll whether this animation is still playing.
        aniName = name;
        SkillATTParam param = new SkillATTParam(target.GetActiveEntity(false), target.GetPos());
        avatar.PlayPreviewSkillAction(aniName, true, 0, param);
        cnt.Reset(false);
    }

    public void PlaySkillPreview(int branch, int btnIndex, int rune)
    {
        // Selecting the same branch, button and rune again does not restart the preview.
        if (lastBranch == branch && lastBtnIndex == btnIndex && lastRune == rune)
        {
            return;
        }
        // Clearing the single action lets PlayInnerAction stop competing once the skill list is
        // set.
        innerActionName = string.Empty;
        lastBranch = branch;
        lastBtnIndex = btnIndex;
        lastRune = rune;
        // Rebuilds playData before the indexes are reset, so PlayAction reads the new list.
        GetBtnSkills(UEGlobal.GetHostPlayer().Profession, lastBranch, lastBtnIndex, lastRune);
        skillIndex = 0;
        processIndex = 0;
        PlayAction(skillIndex, processIndex);
    }

    public void PlayActionName(string actionName)
    {
        if (actionName == null)
        {
            return;
        }
        if (innerActionName.Equals(actionName))
        {
            return;
        }
        // Resetting the last selection makes a later PlaySkillPreview with the same arguments play
        // again, including a choice of 0,0,0.
        lastBranch = int.MinValue;
        lastBtnIndex = 0;
        lastRune = 0;
        // Emptying the list switches Tick to single-action mode.
        playData.Clear();
        innerActionName = actionName;
        PlayInnerAction();
    }

    private void GetBtnSkills(int profession, int branch, int btnIndex, int rune)
    {
        playData.Clear();
        // Lookup chain: profession and branch give a set, btnIndex gives a macro, and rune gives
        // the skill cells. If any step misses, playData stays empty, and skills that CreateSkill
        // cannot build are skipped.
        UESkillShortcutConfig config = UEGlobal.GetXmlConfigMan().GetConfig<UESkillShortcutConfig>(UEXmlConfigMan.ConfigType.SkillShortcut);
        if (config == null)
        {
            return;
        }
        SkillShortcutSet set = config.GetSkillShortcutByProfessionAndBranch(profession, branch);
        if (set == null)
        {
            return;
        }
        SkillMacro macro = null;
        if (set.skillMacroDic.TryGetValue(btnIndex, out macro))
        {
            RuneSkill runeSkill = null;
            if (macro.runeSkillDic.TryGetValue(rune, out runeSkill))
            {
                for (int i = 0; i < runeSkill.skillCellList.Count; ++i)
                {
                    UESkill skill = UESkill.CreateSkill(runeSkill.skillCellList[i].skillId);
                    if (skill != null)
                    {
                        playData.Add(skill);
                    }
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }
    }

    public override void Close()
    {
        base.Close();
        DlgRoot.Instance.Reset3DViewCam();
        if (avatar != null && avatar.PlayerEntity != null)
        {
            avatar.PlayerEntity.StopChannelAction(BelraVex.UEACTIONLAYER.SKILL_LAYER);
        }
        if (target != null)
        {
            target.Release();
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        InitViewPort();
        if (avatar != null)
        {
            avatar.Visible = true;
        }
        // Moves the shared viewport camera to this dialog's camPos. OnHide and Close put it back
        // with Reset3DViewCam.
        DlgRoot.Instance.Camera3DViewport.transform.localPosition = camPos.localPosition;
        DlgRoot.Instance.Camera3DViewport.transform.localRotation = camPos.localRotation;
        DlgRoot.Instance.Camera3DViewport.gameObject.SetActive(true);
    }

    public override void OnHide()
    {
        base.OnHide();
        if (avatar != null)
        {
            avatar.Visible = false;
        }
        if (target != null)
        {
            target.Visible = false;
        }
        DlgRoot.Instance.Reset3DViewCam();
        DlgRoot.Instance.Camera3DViewport.gameObject.SetActive(false);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        playData = null;
    }
}
