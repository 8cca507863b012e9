/*
 * A warning panel whose button opens DlgMemoryDeficiency and then closes the warning.
 */
using UnityEngine;

public class DlgMemoryWarning : DlgPanel
{
    public DlgButton ShowBtn;
    public override void OnInit()
    {
        base.OnInit();

        if (ShowBtn != null)
            ShowBtn.SetOnClickCallback(ClickHandler);
    }

    void ClickHandler()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgMemoryDeficiency>();
        Close();
    }
}
