/*
 * Shows the result of a sent red packet. Close is bound to the confirm button, and SetSendAmout
 * fills in the amount and shows the label for the packet's type.
 */
using UnityEngine; 
 

public class DlgRedPacketSendSuccess : DlgPanel
{
    public UILabel sendAmoutLable; 
    public DlgButton sureBtn;//确定按钮
    public UILabel worldPacketLabel; 
    public UILabel leaguePacketLabel; 
    public override void OnInit()
    {
        base.OnInit(); 
        sureBtn.SetOnClickCallback(Close); 
    }

    public void SetSendAmout(int sendAmout,int type)
    {   
        // The amount is shown with an x prefix, so 500 is displayed as x500.
        sendAmoutLable.text = "x"+sendAmout; 
        // The type labels are switched only when both are assigned. A type that is neither League
        // nor World leaves both labels as they were.
        if (worldPacketLabel != null && leaguePacketLabel != null)
        { 
            if (type == (int)RedPacketType.League)
            { 
                worldPacketLabel.gameObject.SetActive(false);
                leaguePacketLabel.gameObject.SetActive(true);
            }
            else if (type == (int)RedPacketType.World)
            {
                worldPacketLabel.gameObject.SetActive(true);
                leaguePacketLabel.gameObject.SetActive(false);
            }
        }
    }
}
