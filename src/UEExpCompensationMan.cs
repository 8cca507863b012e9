using System;

/// <summary>Experience compensation (offline exp): the small button of the main screen shows while some is waiting.</summary>
public class UEExpCompensationMan
{
    public bool CanShowSmalExpBtn { get; set; }

    public bool Init()
    {
        return true;
    }

    public void Tick(uint delTime)
    {
    }

    /// <summary>The server has compensation waiting: the button shows, and an open dialog with it.</summary>
    public void ExpCompensationComming(UEGSS2CCompensateExpInfo info)
    {
        CanShowSmalExpBtn = true;
        DlgExpCompensation dlg = UEGlobal.GetUIMan().GetDialog<DlgExpCompensation>();
        if (dlg != null && dlg.IsShow())
        {
            dlg.UpdateView();
        }
    }

    /// <summary>The compensation was collected: the button goes.</summary>
    public void GetCompensation()
    {
        CanShowSmalExpBtn = false;
    }
}
