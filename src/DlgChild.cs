/*
 * Drives a child dialog's lifecycle. Init binds it to a parent panel. ActiveShow asks UIManager
 * whether the dialog may appear, then runs the one-shot OnInit and OnPostInit hooks around OnShow.
 * Hide and Close run the matching teardown hooks. The mIsCalledOn flags make each init hook fire
 * once until Reset clears every flag and the parent link. The layer methods move the object
 * between the 2D, 3D and top camera layers through DlgRoot.
 */
using UnityEngine;

public class DlgChild : DlgBase 
{
    public delegate void ChildCall(DlgChild child);
    protected bool mIsClosed = false;
    /// <summary>
    /// Set by TryOnPostInit and TryOnPreInit so that each hook runs at most once between Resets.
    /// </summary>
    protected bool mIsCalledOnPostInit = false;
    protected bool mIsCalledOnPreInit = false;
    protected DlgCamLayer mLayer;

    public static ChildCall CallOnShow;

    public void Init(DlgPanel parentPanel)
    {
        // Only the first call binds the parent; later calls keep the existing panel until Reset
        // clears mIsInited.
        if (!mIsInited)
        {
            mIsInited = true;
            mParentPanel = parentPanel;
            mIsShow = false;
            mIsClosed = false;
        }
    }

    public bool IsPanel()
    {
        // True when this dialog was initialized with itself as its parent panel.
        return this == mParentPanel;
    }
    
    //创建
    virtual public void OnCreate() { }

    //子界面初始化
    virtual public void OnInit() { }

    //调用后初始化
    virtual public void OnPostInit() { }

    //子界面关闭
    virtual public void OnClose() { }

    //显示
    virtual public void OnShow() { }

    //隐藏
    virtual public void OnHide() { }

    //隐藏
    override public void Hide()
    {
        // The object is always deactivated, but OnHide and UIManager.RecoverReject run only on a
        // shown-to-hidden change, so repeated Hide calls do not repeat them.
        ActiveObj(false);
        if (mIsShow)
        {
            mIsShow = false;
            OnHide();
            UIManager.Instance.RecoverReject(this);
        }
    }
    override public bool Show()
    {
        return ActiveShow(true);
    }

    public bool Recover()
    {
        return ActiveShow(false);
    }

    public virtual bool ActiveShow(bool isActive = true)
    {
        // A dialog that is already shown returns true without redoing any step.
        if (!mIsShow)
        {
            if (mParentPanel == null)
                FindParentPanel();

            // Show passes isActive as true and Recover passes false; CanShow receives the negated
            // value as its second argument.
            bool isShow = UIManager.Instance.CanShow(this, !isActive);
            if (!isShow)
            {
                // When refused, the dialog is hidden through the base class only, skipping this
                // class's RecoverReject call. Its init hooks still run once and OnHide fires, so a
                // refused dialog is still initialized.
                base.Hide();
                TryOnPreInit();
                TryOnPostInit();
                OnHide();
                return false;
            }
            if (UEPlatform.Platform.ShowLoadDebugLog)
            {
                BelraVex.UELogMan.LogMsg("ActiveShow dlg: " + FullName + " isActive:" + isActive, BelraVex.LoggerFile.LF_DEFAULT);
            }
            // The order is: activate, register with UIManager.Reject, run OnInit before OnShow,
            // then OnPostInit after it. On first display the post-init hook therefore sees a
            // dialog that is already shown.
            base.Show();
            UIManager.Instance.Reject(this);

            TryOnPreInit();
            OnShow();
            TryOnPostInit();

            // Static hook shared by all child dialogs, invoked after every show that passes
            // CanShow.
            if (CallOnShow != null)
                CallOnShow(this);
        }
        return true;
    }

    /// <summary>
    /// 关闭该对话框
    /// 
    /// </summary>
    public virtual void Close()
    {
        // Marks the dialog closed and calls OnClose, but does not hide or deactivate the object.
        mIsClosed = true;
        OnClose();              //回调
    }


    public virtual bool IsClosed()
    {
        return mIsClosed;
    }

    public virtual void TryOnPostInit()
    {
        if (!mIsCalledOnPostInit)
        {
            mIsCalledOnPostInit = true;
            OnPostInit();
        }
    }

    public virtual void TryOnPreInit()
    {
        if(!mIsCalledOnPreInit)
        {
            mIsCalledOnPreInit = true;
            OnInit();
        }
    }

    /// <summary>
    /// 设置到某个层级
    /// 
    /// </summary>
    /// <param name="cameraDepth">目标层级</param>
    public virtual void SetLayer(DlgCamLayer cameraDepth)
    {
        // Skips the DlgRoot call only when both the stored layer and the object's actual layer
        // already match.
        if (!IsSameLayer(cameraDepth))
        {
            mLayer = cameraDepth;
            DlgRoot.SetViewByCamera(gameObject, mLayer);
        }
    }

    protected bool IsSameLayer(DlgCamLayer cameraDepth)
    {
        if (mLayer != cameraDepth)
        {
            return false;
        }
        // A matching stored enum is not enough: the GameObject's layer must also belong to that
        // camera layer, so an object moved elsewhere gets the layer applied again.
        return DlgRoot.IsLayerInCamLayer(GetObjLayer(), cameraDepth);
    }

    public DlgCamLayer GetLayer()
    {
        return mLayer;
    }

    public virtual void ResetLayer()
    {
    }

    /// <summary>
    /// 设置到最顶层渲染
    /// </summary>
    public void SetTopLayer(bool isTop = true)
    {
        // UIManager's 3D-dialog check on the parent panel picks the 3D or 2D family; isTop chooses
        // the Top variant within that family.
        if (UIManager.Instance.Exist3DDialog(ParentPanel))
        {
            if (isTop)
                SetLayer(DlgCamLayer.UI_3D_Top);
            else
                SetLayer(DlgCamLayer.UI_3D);
        }
        else
        {
            if (isTop)
                SetLayer(DlgCamLayer.UI_2D_Top);
            else
                SetLayer(DlgCamLayer.UI_2D);
        }
    }

    public bool IsTopLayer()
    {
        return mLayer == DlgCamLayer.UI_2D_Top || mLayer == DlgCamLayer.UI_3D_Top;
    }

    //空接口，供子类覆盖
    public virtual void OperateCall(string str)
    {
    }



    public virtual void Reset()
    {
        // Returns the dialog to its pre-Init state, so Init binds a new parent and both init hooks
        // fire again on the next show. mLayer is kept.
        mIsClosed = false;
        mIsInited = false;
        mIsShow = false;
        mIsCalledOnPostInit = false;
        mIsCalledOnPreInit = false;
        mParentPanel = null;
    }
}
