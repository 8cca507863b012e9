/*
 * Help panel with no behaviour beyond DlgPanel; DlgLottery's help button opens it.
 */
using UnityEngine;

public class DlgLotteryHelp : DlgPanel
{
    public DlgLotteryHelp()
    {
    }
}
