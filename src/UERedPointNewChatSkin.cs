/*
 * Flag-driven point that overrides the New type back to Red. It marks the UnifiedBtn and
 * ChatSkinBtn of DlgChatInput, found through DlgChatNormal.
 */
using UnityEngine;

public class UERedPointNewChatSkin : UERedPointNewBase
{

    public UERedPointNewChatSkin()
    {

    }

    protected override void SetRedPointBtns()
    {
        DlgChatNormal mainDlg = UEGlobal.GetUIMan().GetDialog<DlgChatNormal>();
        if (mainDlg != null)
        {
            DlgChatInput chatInput = mainDlg.GetDialog<DlgChatInput>();
            if (chatInput != null)
            {
                AddBtn(chatInput.UnifiedBtn);
                AddBtn(chatInput.ChatSkinBtn);
            }
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
}
