/*
 * The 3D model panel for an observed player. UpdateShow builds a demo player from the observed
 * player's info, which requires CanLoadUIModel to allow it, and attaches an effect. It then
 * initializes the base view with the entity and leaves the entity hidden. showSkin applies the
 * observed skin to the demo player with id 29.
 */
using System;
using UnityEngine;

public class DlgObserveDemoPlayer : DlgDemoPlayer
{
    public GameObject   EffectRoot;
    public String EFFECT_PATH = "Effect&UI&Prefabs&UI_RenWuJiaoXiao";
    public override void OnInit()
    {
        base.OnInit();

        UpdateShow();
    }

    public void UpdateShow()
    {
	    if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.PLAYER_OBSERVE))
	    {
	        // When CanLoadUIModel refuses, no demo player is created, and whatever mDemoPlayer
	        // already held is used below.
	        this.mDemoPlayer = UEGlobal.GetDemoPlayerMan().CreateDemoPlayer(UEObserveMan.Get().Demoinfo);
            if (EffectRoot != null)
            {
                UEGlobal.AddUIEffect(EFFECT_PATH, EffectRoot.transform);
            }
	    }
        
        if (this.mDemoPlayer != null && this.mDemoPlayer.PlayerEntity != null)
        {
            Init(this.mDemoPlayer.PlayerEntity, false);
            this.mDemoPlayer.PlayerEntity.Visible = false;
        }
    }

    public override void Close()
    {
        base.Close();
    }

    public void showSkin()
    {
        // mDemoPlayer is replaced by the manager's demo player with id 29, or null when there is
        // no manager. The skin changes only when both that player and the observed info exist.
        this.mDemoPlayer = UEGlobal.GetDemoPlayerMan() != null ? UEGlobal.GetDemoPlayerMan().GetDemoPlayer(29):null;
        if (this.mDemoPlayer != null && UEObserveMan.Get().Demoinfo!=null)
        {
            this.mDemoPlayer.SetNewSkin(UEObserveMan.Get().Demoinfo.skinId);
        }
    }
}
