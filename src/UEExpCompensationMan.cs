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

    public void ExpCompensationComming(UEGSS2CCompensateExpInfo info)
    {
        throw new NotImplementedException();
    }

    /// <summary>The compensation was collected: the button goes.</summary>
    public void GetCompensation()
    {
        CanShowSmalExpBtn = false;
    }
}
