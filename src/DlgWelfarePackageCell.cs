/*
 * Fills one carousel cell by opening a DlgWelfarePackageActivity dialog, reparenting it under this
 * cell and passing it the welfare entry. The opened panel's depth is set one below ArrowPanel so
 * the arrows draw above it.
 */
using UnityEngine;
using BelraVex;

public class DlgWelfarePackageCell : DlgScrollCell
{
    public UIPanel ArrowPanel;
    private DlgWelfarePackageActivity ActivityPanel;

    public void Init(UEWelfareBase welfare)
    {
        if (null == welfare)
        {
            UELogMan.LogError("activity(UEWelfareActivity) is null", LoggerFile.LF_DEFAULT);
            return;
        }

        ActivityPanel = UEGlobal.GetUIMan().OpenDialog<DlgWelfarePackageActivity>(true);
        if (ActivityPanel != null)
        {
            UEMonoTools.SetChildIdentity(gameObject, ActivityPanel.gameObject, false);

            UIPanel parentPanel = ActivityPanel.Panel;
            if (parentPanel != null && ArrowPanel != null)
            {
                // A UIPanel with a higher depth draws on top, so ArrowPanel.depth - 1 keeps the
                // arrows above the embedded activity.
                parentPanel.depth = ArrowPanel.depth - 1;
            }
            else
            {
                UELogMan.LogError("parentPanel == null, " + ActivityPanel.name, LoggerFile.LF_DEFAULT);
                // Without both panels the method returns before InitActivity, so the opened dialog
                // stays without an activity.
                return;
            }

            ActivityPanel.InitActivity(welfare);
        }
        else
        {
            UELogMan.LogError("DlgWelfarePackageActivity : ActivityPanel is null .", LoggerFile.LF_DEFAULT);
        }
    }
}
