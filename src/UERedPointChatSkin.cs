/*
 * Red-type point shown when the host user's chat skin data has any unlockable skin. It marks the
 * UnifiedBtn and ChatSkinBtn of DlgChatInput, reached through DlgChatNormal.
 */
using UnityEngine;

public class UERedPointChatSkin : UERedPointBase
{
    public UERedPointChatSkin()
    {

    }

    public override bool CanShow()
    {
        UEHostUserChatSkin skinPack = UEGlobal.GetHostUser().HostChatSkin;
        if (skinPack != null)
        {
            return skinPack.HasAnyUnlockableSkin();
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgChatNormal chatDlg = UEGlobal.GetUIMan().GetDialog<DlgChatNormal>();
        if (chatDlg != null)
        {
            DlgChatInput chatInput = chatDlg.GetDialog<DlgChatInput>();
            if (chatInput != null)
            {
                AddBtn(chatInput.UnifiedBtn);
                AddBtn(chatInput.ChatSkinBtn);
            }
        }
    }
}
