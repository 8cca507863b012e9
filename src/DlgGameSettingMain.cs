using UnityEngine;

/// <summary>
/// The settings tab of the host window (DlgHostMain): it shows the sound page (DlgGameSetting)
/// and the push, view and account page (DlgPushSetting) as its child dialogs, and closes them
/// with it.
/// </summary>
public class DlgGameSettingMain : DlgPanel
{
    private DlgPanel[] mChilds;

    public override void OnShow()
    {
        base.OnShow();
        UIManager uiMan = UEGlobal.GetUIMan();
        mChilds = new DlgPanel[]
        {
            uiMan.OpenDialog<DlgGameSetting>(false),
            uiMan.OpenDialog<DlgPushSetting>(false),
        };
    }

    public override void OnClose()
    {
        base.OnClose();
        if (mChilds == null)
        {
            return;
        }
        for (int i = 0; i < mChilds.Length; i++)
        {
            if (mChilds[i] != null)
            {
                mChilds[i].Close();
            }
        }
        mChilds = null;
    }
}
