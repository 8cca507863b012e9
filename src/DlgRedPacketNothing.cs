/*
 * Notice panel whose only action is a button that closes it.
 */
using UnityEngine;

public class DlgRedPacketNothing : DlgPanel 
{
    public DlgButton sureBtn;

    public override void OnInit()
    {
        base.OnInit();

        sureBtn.SetOnClickCallback(Close);
    }
}
