/*
 * Tip panel announcing a new server level. CanShow fills both labels and declines below stage 1.
 * OnEnable plays the opening tween, whose finish callback OpenFinish starts a countdown in Tick.
 * The panel closes once _waitTime drops below zero. GetNextTipTime gives the tip queue the gap
 * before the next tip.
 */
using UnityEngine;

using DataElement = DataMan.DataElement;
using DataTable = DataMan.DataTable;

class DlgServerLevelUp : DlgPanel, UETipTweenMan.ITipTween
{
    public UILabel ServerLevel;
    public UILabel ServerLevelBg;
    public int FirstPlayTweenID = 2;
    public float NextTipTime = 2.1f;

    public float _waitTime = 0;

    private bool mFinish = false;

    protected override void Tick()
    {
        base.Tick();

        if (mFinish)
        {
            // Counts down from whatever value _waitTime holds, only after the opening tween has
            // finished.
            _waitTime -= Time.deltaTime;

            if (_waitTime < 0)
            {
                FinishTween();
            }
        }
    }

    public bool CanShow()
    {
        int stage = UEGlobal.GetHostPlayer().ServerStage;

        string level = null;

        if (stage >= 1)
        {
            // The string key uses stage + 1; for example, stage 1 reads SERVER_LEVEL2.
            level = string.Format(UEGlobal.GetString("SERVER_LEVEL" + (stage + 1).ToString()));

        }
        else
        {
            level = null;

            return false;
        }

        // Both labels get the same text; if either is missing, the tip is not shown.
        if (level != null && ServerLevel != null && ServerLevelBg != null)
        {
            ServerLevel.text = level;

            ServerLevelBg.text = level;

            return true;
        }

        return false;
    }
    
    public override void OnShow()
    {
        base.OnShow();
    }

    private void OpenFinish()
    {
        mFinish = true;
    }

    private void FinishTween()
    {
        Close();
    }


    public float GetNextTipTime()
    {
        return NextTipTime;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        mFinish = false;

        // The finish callback is named by string, so OpenFinish must keep that name.
        UEUITools.PlayTween(this, FirstPlayTweenID, true, "OpenFinish", true);
    }
}
