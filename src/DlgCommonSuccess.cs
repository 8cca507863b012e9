/*
 * Shows a success message on two labels, plays the panel's tween, and closes itself once closeTime
 * seconds have passed. It closes at once if any dialog named in ExceptDialogs is showing.
 */
using UnityEngine;

class DlgCommonSuccess : DlgPanel
{
    public UILabel label;
    public UILabel label_bg;
    public float closeTime = 0f;

    private float mPlayTime = 0;

	public string[] ExceptDialogs = null;

	/// <summary>
	/// 如果有指定的对话框打开则关闭
	/// </summary>
	public void CloseDlgs()
	{
		// Empty names are skipped; the first listed dialog found showing closes this panel.
		if (ExceptDialogs != null && ExceptDialogs.Length > 0)
		{
			for (int i=0; i<ExceptDialogs.Length; i++)
			{
				if (string.IsNullOrEmpty (ExceptDialogs[i]))
					continue;
				DlgPanel dlg = UEGlobal.GetUIMan().GetDialog (ExceptDialogs[i]);
				if (dlg != null && dlg.IsShow())
				{
					Close ();
					break;
				}
			}
		}
	}

    public void ShowMessage(string mess)
    {
		CloseDlgs ();
        label.text = mess;
        label_bg.text = mess;
        mPlayTime = 0;
        UEUITools.PlayTween(gameObject, -2, true);
    }

    protected override void Tick()
    {
        base.Tick();
        mPlayTime += Time.deltaTime;
        // With closeTime 0 the panel closes on its first tick after showing.
        if (mPlayTime >= closeTime)
        {
            mPlayTime = 0;
            UEGlobal.GetUIMan().CloseDialog<DlgCommonSuccess>();
        }
    }
}
