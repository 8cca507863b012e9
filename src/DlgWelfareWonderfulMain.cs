/*
 * Welfare dialog for wonderful-type activities that closes itself on OperateCall when it has none.
 */
using UnityEngine;

public class DlgWelfareWonderfulMain : DlgWelfare
{
    public override void OnInit()
    {
        base.OnInit();
        InitData(UEWelfare.WelfareShowType.WELFARE_WONDERFUL);
    }

    public override void OperateCall(string str)
    {
        if (mWelfares == null || mWelfares.Count == 0)
        {
            Close();
        }
    }
}
