/*
 * Small notice panel. Clicking its button opens the task dialog on the fight-power tab and closes
 * the panel, unless the player is on the central server or in the chaos maze map. Tick adds up
 * elapsed milliseconds and closes the panel on its own once more than CLOSE_TIME has passed.
 */
using UnityEngine;

internal class DlgFightPointNotice : DlgPanel
{
    public DlgButton smallButton;
    UECounter mCntFreshInfo;
    private const uint FRESH_DELTA_TIME = 1000;
    private const uint CLOSE_TIME = 60000;

    public override void OnInit()
    {
        base.OnInit();

        if (smallButton != null)
        {
            smallButton.SetOnClickCallback(ShowFightHelpDetail);
        }

        mCntFreshInfo = new UECounter();
        mCntFreshInfo.period = FRESH_DELTA_TIME;
        mCntFreshInfo.Reset(false);
    }

    public void ShowFightHelpDetail()
    {
        // Each blocked case shows its own localized error and leaves the notice open.
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }


        DlgTaskMain taskMain = UEGlobal.GetUIMan().OpenDialog<DlgTaskMain>();
        if (taskMain != null)
        {
            taskMain.ClickTab(DlgTaskMain.TaskTab.FightPower);
        }
        Close();
    }

    protected  override void Tick()
    {
        base.Tick();
        if (mCntFreshInfo != null)
        {
            // Converts seconds to whole milliseconds, truncating, e.g. 0.0167 s → 16.
            int delta = (int)(Time.deltaTime*1000);
            mCntFreshInfo.IncCounter((uint)delta);
            // CLOSE_TIME is 60000 ms, so the panel closes after roughly one minute open.
            if (mCntFreshInfo.counter > CLOSE_TIME)
            {
                Close();
                mCntFreshInfo.Reset(false);
            }
        }
    }
}
