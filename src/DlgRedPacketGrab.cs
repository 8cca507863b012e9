/*
 * Confirmation panel that shows the sent amount as "x" followed by the number, so 50 becomes x50,
 * and closes on its button.
 */
using UnityEngine;

public class DlgRedPacketGrab : DlgPanel 
{
    public UILabel sendAmoutLable;
    public DlgButton sureBtn;

    public override void OnInit()
    {
        base.OnInit();

        sureBtn.SetOnClickCallback(Close);
    }

    public void SetSendAmout(int sendAmout)
    {
        sendAmoutLable.text = "x" + sendAmout.ToString();
    }
}
