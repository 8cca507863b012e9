/*
 * Shows a red point while the red packet manager's HasUnReceivedRedPacket returns true, and false
 * without that manager. It marks the unified and red packet buttons of the chat input panel inside
 * the normal chat dialog.
 */
using UnityEngine;

public class UERedPointRedPacket : UERedPointBase
{
    public UERedPointRedPacket() : base()
    {
    }

    public override bool CanShow()
    {
        UERedPacketMan man = UEGlobal.GetRedPacketMan();
        if (man != null)
        {
            return man.HasUnReceivedRedPacket();
        }
        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgChatNormal chatDlg = UEGlobal.GetUIMan().GetDialog<DlgChatNormal>();
        if (chatDlg != null)
        {
            DlgChatInput inputDlg = chatDlg.GetDialog<DlgChatInput>();
            if (inputDlg != null)
            {
                AddBtn(inputDlg.UnifiedBtn);
                AddBtn(inputDlg.RedPacketBtn);
            }
        }
    }
}
