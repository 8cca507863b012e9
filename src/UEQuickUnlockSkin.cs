/*
 * Quick action carrying a skin ID. It opens DlgSkinMain on its first tab and selects that skin in
 * DlgSkin. It is offered only when the host player meets the configured level and the user skin
 * data allows unlocking. SetData must run first, since DoAction and GetID read skinID.
 */
using UnityEngine;

public class UEQuickUnlockSkin : UEQuickActionBase
{
    public uint skinID;
  
    public UEQuickUnlockSkin(UEQuickActionMan quickActionMan)
        : base(UEQuickActionMan.ActionType.UNLOCK_SKIN, quickActionMan)
    {
        
    }

    public override void SetData(object data)
    {
        // data must be a boxed uint; a boxed int or any other type makes this unbox throw
        // InvalidCastException.
        skinID = (uint)data;
    }

    public override void DoAction()
    {
        DlgSkinMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgSkinMain>(false);
        if (dlg != null)
        {
            //set cell
            dlg._gridViewTab.SelectCell(0, true);

            DlgSkin skindlg = UEGlobal.GetUIMan().GetDialog<DlgSkin>();
            if (skindlg != null)
            {
                skindlg.SelectSkin(skinID);
            }
        }
    }

    public override uint GetID()
    {
        return skinID;
    }
    
    public override bool CanShow() 
    {
        // 对应等级
        if (UEDataUtil.GetSpecialIDConfig() != null && UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostPlayer().Level < UEDataUtil.GetSpecialIDConfig().quick_action_lvl_unlock_skin)
        {
            return false; 
        }

        // A null user skin object leaves the action shown; only a false from CanUnlockSkin hides
        // it. Likewise, the level gate above is skipped when the config or host player is null.
        if (UEGlobal.GetUserSkin() != null && !UEGlobal.GetUserSkin().CanUnlockSkin(UEHostUserSkin.SKINTYPE.ALL))
        {
            return false;
        }

        return true;
    }
}
