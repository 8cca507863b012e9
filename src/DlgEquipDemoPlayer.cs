/*
 * Sets up the 3D preview model for the equipment panel. It reuses the demo player registered under
 * the equip UI type, or builds one from the host player's gender, profession, skin, weapon, effect
 * level and horcrux when none exists or its resources are incomplete. Creation also needs the UI
 * model to be allowed and then adds a UI effect under EffectRoot. Whatever entity results is
 * passed to the base Init and starts hidden.
 */
using UnityEngine;

public class DlgEquipDemoPlayer : DlgDemoPlayer
{
    public UnityEngine.GameObject EffectRoot;
    /// <summary>
    /// Resource path passed to UEGlobal.AddUIEffect; being a public field, it can be set in the
    /// Unity inspector.
    /// </summary>
    public string EFFECT_PATH = "Effect&UI&Prefabs&UI_RenWuJiaoXiao";
    public override void OnInit()
    {
        base.OnInit();

        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            if (UEGlobal.GetDemoPlayerMan() != null)
            {
                mDemoPlayer = UEGlobal.GetDemoPlayerMan().GetDemoPlayer((long)DEMOPLAYER_UI_TYPE.DEMO_PLAYER_EQUIP); ;
                if (mDemoPlayer == null || !mDemoPlayer.IsResComplete())
                {
                    DemoPlayerInfo info = new DemoPlayerInfo();
                    info.pid = (long)DEMOPLAYER_UI_TYPE.DEMO_PLAYER_EQUIP;
                    info.gender = player.Gender;
                    info.profession = player.Profession;
                    info.skinId = player.SkinID;
                    // The weapon id comes from the host's weapon equipment slot.
                    info.weaponId = player.Equips[(int)EQUIPMENT_SLOT.WEAPON];
                    info.effectLvl = (byte)player.ServerEffectLvl;
                    info.horcruxId = player.HorcruxId;                  
                    if (UEGlobal.CanLoadUIModel(UEConfig.UIModelID.PLAYER_EQUIP_DEMO))
                    {
                        mDemoPlayer = UEGlobal.GetDemoPlayerMan().CreateDemoPlayer(info);
                        if (EffectRoot != null)
                            UEGlobal.AddUIEffect(EFFECT_PATH, EffectRoot.transform);
                    }
                }
                // When creation is skipped, mDemoPlayer may still be the existing incomplete
                // player, and its entity is used if present.
                if (mDemoPlayer != null && mDemoPlayer.PlayerEntity!=null)
                {
                    base.Init(mDemoPlayer.PlayerEntity, false);
                    mDemoPlayer.PlayerEntity.Visible = false;
                }
            }
        }
    }

}
