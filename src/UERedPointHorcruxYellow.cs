/*
 * Shows a yellow point on minion tab cell 3 when a horcrux that is not yet unlocked has all its
 * unlock conditions met. CanShow caches the horcrux manager and the horcrux config list once each
 * fetch succeeds. It skips horcruxes that already have unlock info and checks every condition of
 * the rest.
 */
using System.Collections.Generic;

public class UERedPointHorcruxYellow : UERedPointBase
{
    private UEHostHorcrux horMan;
    /// <summary>
    /// Once fetched, the list is kept for the life of this object, and GetLstHorcrux is not called
    /// again.
    /// </summary>
    private List<UIDataHorcrux> conList;

    public UERedPointHorcruxYellow() : base()
    {
    }

    public override bool CanShow()
    {
        if (horMan == null)
        {
            horMan = UEGlobal.GetHostHorcruxMan();
        }
        if (horMan == null)
        {
            return false;
        }

        if (conList == null)
        {
            conList = UIDataUtil.GetLstHorcrux();
        }
        if (conList == null)
        {
            return false;
        }

        for (int i = 0; i < conList.Count; i++)
        {
            UnlockHorInfo info = horMan.GetUnlockHorInfoById(conList[i].tid);
            if (info != null)
            {
                continue;
            }

            List<UnLockCondition> lst = horMan.GetUnlockCondition(conList[i].tid);
            // Starts true, so a horcrux with no conditions counts as unlockable. One inactive
            // condition clears it and stops the inner loop.
            bool can_unlock = true;
            for (int j = 0; j < lst.Count; j++)
            {
                if (!lst[j].CanActive())
                {
                    can_unlock = false;
                    break;
                }
            }

            if (can_unlock)
            {
                return true;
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

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
};
