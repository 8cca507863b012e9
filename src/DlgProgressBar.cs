/*
 * Mirrors the progress descriptor chosen by UEProgressMan in a bar, a title and a percentage
 * label. It refreshes on show and on every tick. The panel closes itself when there is no manager
 * or no descriptor.
 */
using UnityEngine;

public class DlgProgressBar : DlgPanel
{
    public UIProgressBar _progressBar;
    public UILabel _title;
    public UILabel _text;

    UEProgressDescriptorBase mCurrentDescriptor;

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    protected override void Tick()
    {
        Refresh();
    }

    void Refresh()
    {
        UEProgressMan progMan = UEGlobal.GetProgerssMan();
        if (progMan == null)
        {
            Close();
            return;
        }

        UEProgressDescriptorBase descriptor = progMan.GetCurShowProgress();
        if (descriptor == null)
        {
            Close();
            return;
        }

        SetTitle(descriptor.GetTitle());
        SetProgress(descriptor.GetCurProgress(), descriptor.GetMaxProgress(), descriptor.IsForward());

        // The ratio is rounded to two places and then scaled by 100. For example, 0.4625 rounds to
        // 0.46 and is shown as about 46%.
        string szPercent = (System.Math.Round(descriptor.GetCurProgress() / descriptor.GetMaxProgress(), 2) * 100) + "%";
        SetText(szPercent);
        
    }

    void SetProgress(double current, double max, bool forward)
    {
        // A forward bar fills as progress grows. Otherwise it drains, so 30 of 120 shows 0.75.
        if (forward)
        {
            _progressBar.value = (float)(current / max);
        }
        else
        {
            _progressBar.value = (float)(1.0f - (current / max));
        }
        
    }

    void SetText(string szText)
    {
        _text.text = szText;
    }

    void SetTitle(string szText)
    {
        _title.text = szText;
    }

}
