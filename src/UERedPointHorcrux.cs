/// <summary>
/// Shows a red point on minion tab cell 3 when any unlocked horcrux can be upgraded or broken
/// through.
/// </summary>
public class UERedPointHorcrux : UERedPointBase
{
    /// <summary>
    /// Fetched on the first CanShow and kept afterward. While the fetch returns null, it is retried
    /// on each call.
    /// </summary>
    private UEHostHorcrux horMan;

    public UERedPointHorcrux() : base()
    {
    }

    public override bool CanShow()
    {
        if (horMan == null)
        {
            horMan = UEGlobal.GetHostHorcruxMan();
        }

        if (horMan != null)
        {
            // Null entries are skipped, and the first entry passing either check ends the scan
            // with true.
            for (int i = 0; i < horMan.UnlockHorList.Count; i++)
            {
                if (horMan.UnlockHorList[i] != null)
                {
                    //可以升级 或者 突破
                    if (horMan.UnlockHorList[i].CheckUpgrade(false)
                        || horMan.UnlockHorList[i].CheckBreak(false))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null)
        {
            AddBtn(main._openMainButtons);
        }

        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            AddBtn(menu._minionButton);
        }

        DlgMinionMain minion = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (minion != null)
        {
            AddBtn(minion._gridViewTab.GetCell(3));
        }
    }

    /// <summary>
    /// Uses red here, while the unlock check for the same tab uses yellow.
    /// </summary>
    public override DlgButton.RedPointType GetRedPointType() 
    {
        return DlgButton.RedPointType.Red;
    }
};
