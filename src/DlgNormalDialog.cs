/*
 * Shows a talk dialog: the speaker name, rich text with emotion images, and a 3D model portrait
 * rendered to a texture. ShowDialog starts a model load through LoadModel and records whether the
 * model goes to the left or right anchor. Tick then polls the model each frame. Once its resources
 * are ready, Tick parents the model under that anchor and calls LoadedCallBack to aim the portrait
 * camera at the head. A host-player clone is taken from the demo player manager and handed back to
 * it when no longer used, while an NPC model is released.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DlgNormalDialog : DlgPanel
{
    public List<string> emotionNames;

    public UITexture texture;
    public DlgBgRichLabel content;
    public Transform leftDir;
    public Transform rightDir;
    public Camera picCam;
    public UIPlayTween onShowAni;
    public UILabel speakerName;
    public DlgButton contentBtn;

    /// <summary>
    /// Holds either a UEDemoPlayer (a clone of the host player) or a UENPC. Every release path
    /// checks which one it is, because demo players are returned to the manager rather than
    /// released.
    /// </summary>
    private UEObject modelPlayer = null;

    private RenderTexture portraitTex;

    bool waitLeftCallBack = false;    //加模型时，用于判断是否是左侧加载
    bool waitRightCallBack = false;    //加模型时，用于判断是否是右侧加载
    private TALK_PROC curDialogTemplate;

    public override void OnInit()
    {
        base.OnInit();

        this.modelPlayer = null;

        // A 256x256 target with an 8-bit depth buffer. The camera renders only layer 16 (1 << 16),
        // which is the layer that LoadModel and LoadedCallBack put the models on, so the portrait
        // shows nothing else.
        this.portraitTex = new RenderTexture(256, 256, 8);
        this.portraitTex.name = "DlgNormalDialog tex";
        this.picCam.targetTexture = this.portraitTex;
        this.picCam.enabled = true;
        this.picCam.cullingMask = (1 << 16);
        this.texture.mainTexture = this.portraitTex;
        this.picCam.Render();

        this.speakerName.text = string.Empty;

        contentBtn.SetOnClickCallback(OnClickDialog);

        // The panel starts hidden; passing false to SetInvisible hides it.
        SetInvisible(false);
    }

    /// <summary>
    /// The parameter means "visible" despite the method's name. Nothing happens when the requested
    /// state already matches IsShow().
    /// </summary>
    public void SetInvisible(bool isVisible)
    {
        if (isVisible != IsShow())
        {
            this.Show(isVisible);
            if (isVisible)
            {
                this.onShowAni.Play(true, false, false);
            }
            else
            {
                // Hiding releases the model (demo players go back to the manager), so the next
                // ShowDialog has to load one again.
                if (this.modelPlayer is UEDemoPlayer)
                {
                    UEDemoPlayer demoPlayer = this.modelPlayer as UEDemoPlayer;
                    demoPlayer.ObjTransform.parent = null;
                    demoPlayer.Visible = false;
                    if (UEGlobal.GetDemoPlayerMan() != null)
                    {
                        UEGlobal.GetDemoPlayerMan().SetChild(demoPlayer);
                    }
                }
                else if (this.modelPlayer != null)
                {
                    this.modelPlayer.Release();
                }

                this.modelPlayer = null;
            }
        }
    }

    protected override void Tick()
    {
        base.Tick();

        if (modelPlayer != null)
        {
            // An NPC is ticked by hand in milliseconds; for example, a deltaTime of 0.016 s
            // becomes 16.
            UENPC npc = modelPlayer as UENPC;
            if (npc != null && npc.GetActiveEntity() != null)
            {
                npc.Tick((UInt32)(Time.deltaTime * 1000));
                npc.GetActiveEntity().Update();

                bool isLoaded = false;
                // The pending-side flags make the attach step run once per load. Both are cleared
                // below, so later frames only keep updating the entity.
                if ((waitLeftCallBack == true || waitRightCallBack == true) && npc.ResReady == true)
                {
                    isLoaded = true;
                }

                if (isLoaded == true)
                {
                    GameObject go = null;
                    // LoadModel always sets exactly one flag, so the left anchor wins only when
                    // the left flag is the one that was set.
                    if (waitLeftCallBack == true)
                    {
                        go = leftDir.gameObject;
                    }
                    else
                    {
                        go = rightDir.gameObject;
                    }

                    UEMonoTools.SetChildIdentity(go, npc.ObjTransform.gameObject);
                    LoadedCallBack(npc.GetActiveEntity());
                    // Only the NPC branch starts a standing animation once the model is attached;
                    // the demo-player branch does not.
                    npc.PlayAction(UENPCDef.NPC_ACTION.ACT_STAND, false, false, 0, 1.0f);

                    waitLeftCallBack = false;
                    waitRightCallBack = false;
                }
            }
            else
            {
                UEDemoPlayer demoPlayer = modelPlayer as UEDemoPlayer;
                if (demoPlayer != null && demoPlayer.PlayerEntity != null)
                {
                    demoPlayer.PlayerEntity.Update();

                    bool isLoaded = false;
                    // A demo player counts as loaded once its skin resources are ready, not the
                    // whole model.
                    if ((waitLeftCallBack == true || waitRightCallBack == true) && demoPlayer.IsResReady(BelraVex.UEMODEL_TYPE.SKIN) == true)
                    {
                        isLoaded = true;
                    }

                    if (isLoaded == true)
                    {
                        GameObject go = null;
                        if (waitLeftCallBack == true)
                        {
                            go = leftDir.gameObject;
                        }
                        else
                        {
                            go = rightDir.gameObject;
                        }

                        UEMonoTools.SetChildIdentity(go, demoPlayer.ObjTransform.gameObject);
                        LoadedCallBack(demoPlayer.PlayerEntity);

                        waitLeftCallBack = false;
                        waitRightCallBack = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置对话属性
    /// </summary>
    /// <param name="dialog"></param>
    public void ShowDialog(TALK_PROC dialog)
    {
        if (dialog == null) return;

        // The model is requested before the text is set. Its attachment finishes later, in Tick.
        LoadModel(dialog.modelID, dialog.modelDir);
        if(content != null)
        {
            string talkContent = UIUtility.ParseText(UEGlobal.GetDataMan().GetTalkTextByID(dialog.text));
            string changedText = ChangeToRichText(talkContent);
            content.SetText(changedText);
        }
        speakerName.text = UIUtility.ParseText(UEGlobal.GetDataMan().GetTalkTextByID(dialog.text_name));

        // OnClickDialog uses this template to report which talk was clicked.
        curDialogTemplate = dialog;
    }

    /// <summary>
    /// pathID selects the model. -1 means a clone of the host player, a positive value is an NPC
    /// model path id, and any other value keeps the current model and only updates the side flags.
    /// A positive id with no path returns early, leaving both the model and the side flags
    /// unchanged.
    /// </summary>
    private void LoadModel(int pathID, TALK_PROC.ModelDirType dirType)
    {
        string pathName = string.Empty;
        if (pathID > 0)
        {
            pathName = UEGlobal.GetDataMan().GetPathByID((UInt32)pathID);
            if (string.IsNullOrEmpty(pathName))
            {
                return;
            }
        }

        //判断人物模型是否能重用
        bool needNewModel = false;
        if (pathID == -1)
        {
            UEHostPlayer player = UEGlobal.GetHostPlayer();
            if (player != null)
            {
                // An existing demo player is reused as is, so the host clone is not rebuilt
                // between lines of the same conversation.
                if (modelPlayer == null)
                {
                    needNewModel = true;
                }
                else
                {
                    UEDemoPlayer demoPlayer = modelPlayer as UEDemoPlayer;
                    if (demoPlayer == null)
                    {
                        needNewModel = true;
                    }
                }

                if (needNewModel == true)
                {
                    if (modelPlayer != null)
                    {
                        modelPlayer.Release();
                        modelPlayer = null;
                    }

                    if (UEGlobal.GetDemoPlayerMan() != null)
                    {
                        UEDemoPlayer clone = UEGlobal.GetDemoPlayerMan().GetDemoPlayer(21);
                        // The demo player with id 21 is reused when it has complete resources.
                        // Otherwise a new one is built from the host's profession, gender, skin,
                        // first equip slot and horcrux. It is only built when CanLoadUIModel
                        // allows this dialog to load a UI model.
                        if (clone == null || clone.IsResComplete() == false)
                        {
							DemoPlayerInfo info = new DemoPlayerInfo();
		    				info.pid = 21;
		    				info.profession = player.Profession;
		    				info.gender = player.Gender;
		    				info.skinId = player.SkinID;
		    				info.weaponId = player.Equips[0];
                            info.horcruxId = player.HorcruxId;
							if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.MISC_NORMAL_DIALOG))
							{
							    clone = UEGlobal.GetDemoPlayerMan().CreateDemoPlayer(info);
							}
                        }

                        if (clone != null)
                        {
							clone.Visible = true;
							if (clone.PlayerEntity != null)
							{
							    clone.PlayerEntity.Layer = 16;
							}

							modelPlayer = clone;
                        }
                    }
                }
            }
        }
        else if (pathID > 0)
        {
            if (modelPlayer == null)
            {
                needNewModel = true;
            }
            else
            {
                UENPC npc = modelPlayer as UENPC;
                if (npc == null)
                {
                    needNewModel = true;
                }
                else
                {
                    // An existing NPC is reused only when its active entity's path equals the
                    // newly resolved path. Any difference, a missing entity or an empty path
                    // forces a reload.
                    if (npc.GetActiveEntity() == null || string.IsNullOrEmpty(npc.GetActiveEntity().PathName) || !npc.GetActiveEntity().PathName.Equals(pathName))
                    {
                        needNewModel = true;
                    }
                }
            }

            if (needNewModel == true)
            {
                if (modelPlayer != null)
                {
                    if (modelPlayer is UEDemoPlayer)
                    {
                        UEDemoPlayer demoPlayer = modelPlayer as UEDemoPlayer;
                        demoPlayer.ObjTransform.parent = null;
                        demoPlayer.Visible = false;
                        if (UEGlobal.GetDemoPlayerMan() != null)
                        {
                            UEGlobal.GetDemoPlayerMan().SetChild(demoPlayer);
                        }
                    }
                    else
                    {
                        modelPlayer.Release();
                    }
                    modelPlayer = null;
                }

                // The new NPC is assigned even when CanLoadUIModel refuses the load. In that case
                // no model is loaded, it is not set visible, and its layer is not set.
                UENPC newNpc = new UENPC(null);
                if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.MISC_NORMAL_DIALOG))
                {
                    newNpc.LoadNPCModel(pathName, BelraVex.LOADPRIORITY.HIGH, true);
                    newNpc.Visible = true;
                    newNpc.GetActiveEntity().Layer = 16;
                }
                modelPlayer = newNpc;
            }
        }

        // Any direction other than TYPE_LEFT puts the model on the right.
        if (dirType == TALK_PROC.ModelDirType.TYPE_LEFT)
        {
            waitLeftCallBack = true;
            waitRightCallBack = false;
        }
        else
        {
            waitRightCallBack = true;
            waitLeftCallBack = false;
        }
    }

    /// <summary>
    /// 加模型完毕
    /// </summary>
    /// <param name="actorEntity"></param>
    private void LoadedCallBack(BelraVex.UEActorEntity actorEntity)
    {
        if (actorEntity != null)
        {
            actorEntity.Visible = true;
            actorEntity.Layer = 16;

            //设置相机位置
            Transform head = actorEntity.GetModelTransform("HH_tou");
            if (head != null)
            {
                Vector3 vPos = head.position;
                vPos.z -= 2;
                this.picCam.transform.position = vPos;
            }
        }
    }

    public override void Close()
    {
        // Close releases the model the same way as hiding does, then frees the render texture and
        // shows the DlgTeamMate dialog again if it exists.
        base.Close();

        if (modelPlayer != null)
        {
            if (modelPlayer is UEDemoPlayer)
            {
                UEDemoPlayer demoPlayer = modelPlayer as UEDemoPlayer;
                demoPlayer.ObjTransform.parent = null;
                demoPlayer.Visible = false;
                if (UEGlobal.GetDemoPlayerMan() != null)
                {
                    UEGlobal.GetDemoPlayerMan().SetChild(demoPlayer);
                }
            }
            else
            {
                modelPlayer.Release();
            }
            modelPlayer = null;
        }

        if (portraitTex != null)
        {
            // The render texture is cleared, released and destroyed before the field is nulled, so
            // a second Close skips this block.
            portraitTex.DiscardContents();
            portraitTex.Release();
            UnityEngine.GameObject.Destroy(portraitTex);
            portraitTex = null;
        }

        DlgTeamMate dlg = UEGlobal.GetUIMan().GetDialog<DlgTeamMate>();
        if (dlg != null)
        {
            dlg.Show();
        }
    }
    private void OnClickDialog()
    {
        UEDialogMan DialogMan = UEGlobal.GetDialogMan();
        if (DialogMan != null && curDialogTemplate != null)
        {
            DialogMan.ClickDialog(curDialogTemplate.id_talk);
        }
    }
    
    /// <summary>
    /// Replaces each bracketed emotion token with the image markup the rich label uses. For
    /// example, with a name "smile", "[smile]" becomes "*#img=smile#*". Empty names are skipped,
    /// and a null list returns the text unchanged.
    /// </summary>
    private string ChangeToRichText(string text)
    {
        string tmpStr = text;
        if(emotionNames != null)
        {
            for (int i = 0; i < emotionNames.Count; ++i)
            {
                //Insert表情头
                if (!string.IsNullOrEmpty(emotionNames[i]))
                {

                    //找出[EV_1]，得到替换后[L_1]，然后替换掉
                    string linkText = GetText(emotionNames[i]);
                    if (!String.IsNullOrEmpty(linkText) && tmpStr.Contains(linkText))
                    {
                        string changeText = GetLinkText(emotionNames[i]) ;
                        tmpStr = tmpStr.Replace(linkText, changeText);
                    }
                }
            }
        }
        return tmpStr;
    }

    /// <summary>
    /// Wraps a name in square brackets; a null name gives null, which ChangeToRichText treats as
    /// "no token".
    /// </summary>
    private string GetText(string inputstr)
    {
        if (inputstr != null)
        {
            string str = string.Format("[{0}]", inputstr);
            return str;
        }
        return null;
    }
    private string GetLinkText(string inputstr)
    {
        string str = "*#img=" + inputstr + "#*";
        return str;
    }
}
