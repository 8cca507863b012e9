using UnityEngine;

/// <summary>
/// The experience bar at the bottom of the main screen, with its label shown only over the main
/// screen. Once: shown for one gain and then closed (the main screen keeps it open).
/// </summary>
public class DlgExpProgress : DlgPanel
{
    public UILabel _expLabel;
    public UIProgressBar _expBar;

    public bool Once = true;

    private bool mLabelInMain = false;

    public bool IsLabelInMain()
    {
        return mLabelInMain;
    }

    public void ShowLabelInMain(bool show)
    {
        mLabelInMain = show;
        if (_expLabel != null)
        {
            _expLabel.gameObject.SetActive(show);
        }
    }
}
