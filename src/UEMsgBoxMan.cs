using System.Collections.Generic;

/// <summary>
/// Queues message box requests and shows them one at a time in DlgMsgBox.
/// </summary>
public class UEMsgBoxMan
{
    public class MsgBoxInfo
    {
        public DlgMsgBox.MB_STYLE Style;
        public string Text;
        public string Title;
        public DlgMsgBox.DelegateMsgBox Callback;
        public object Info1;
        public object Info2;
        public object Info3;
        public bool BtnPosChange;
        public bool IsTopest;
    }

    private static UEMsgBoxMan msInstance;
    private readonly List<MsgBoxInfo> mQueue = new List<MsgBoxInfo>();

    public static UEMsgBoxMan Instance
    {
        get
        {
            if (msInstance == null)
            {
                msInstance = new UEMsgBoxMan();
            }
            return msInstance;
        }
    }

    /// <summary>
    /// Shows the box now when none is open (or showImmediately asks to go first); otherwise it
    /// waits until the open one is answered.
    /// </summary>
    public void PopupMsgBox(DlgMsgBox.MB_STYLE type, string text, string tittle, DlgMsgBox.DelegateMsgBox msgBoxCallBack,
        object info1, object info2, object info3, bool btnPosChange, bool isTopest, bool showImmediately)
    {
        MsgBoxInfo info = new MsgBoxInfo();
        info.Style = type;
        info.Text = text;
        info.Title = tittle;
        info.Callback = msgBoxCallBack;
        info.Info1 = info1;
        info.Info2 = info2;
        info.Info3 = info3;
        info.BtnPosChange = btnPosChange;
        info.IsTopest = isTopest;

        DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
        bool busy = box != null && box.IsShow() && box.GetInfo() != null;
        if (busy && !showImmediately)
        {
            mQueue.Add(info);
            return;
        }
        if (busy)
        {
            // The open request goes back to the head of the queue.
            mQueue.Insert(0, box.GetInfo());
        }
        Show(info);
    }

    public int GetQueueCount()
    {
        return mQueue.Count;
    }

    public void Clear()
    {
        mQueue.Clear();
    }

    /// <summary>
    /// Shows the next waiting box, if any.
    /// </summary>
    public void ShowNext()
    {
        DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
        if (mQueue.Count == 0 || (box != null && box.IsShow() && box.GetInfo() != null))
        {
            return;
        }
        MsgBoxInfo info = mQueue[0];
        mQueue.RemoveAt(0);
        Show(info);
    }

    private void Show(MsgBoxInfo info)
    {
        DlgMsgBox box = UIManager.Instance.OpenDialog<DlgMsgBox>(false);
        if (box != null)
        {
            box.SetInfo(info);
        }
    }
}
