using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dialog's root: the unit UIManager opens, hides and closes. It owns the UIPanels below it,
/// its depth band, its camera layer and the back/close buttons.
/// </summary>
public class DlgPanel : DlgChild
{
    /// <summary>
    /// Loads a texture by asset path into a UITexture, releasing the one loaded before.
    /// </summary>
    public class LoadTexture
    {
        public string Path;
        public UITexture TargetTexture;
        private string mLoadedPath;

        public void Load()
        {
            Release();
            if (string.IsNullOrEmpty(Path))
            {
                return;
            }
            mLoadedPath = Path;
            UEGlobal.GetUIAsset(Path, OnLoaded, false);
        }

        public void Release()
        {
            if (!string.IsNullOrEmpty(mLoadedPath))
            {
                UEUITools.ReleaseAsset(mLoadedPath, OnLoaded, true);
                mLoadedPath = null;
            }
        }

        private void OnLoaded(string name, object obj)
        {
            if (TargetTexture != null && name == mLoadedPath)
            {
                TargetTexture.mainTexture = obj as Texture;
            }
        }
    }

    /// <summary>
    /// Depth band of the dialog's panels (see DlgRoot.SetUIDepth).
    /// </summary>
    public UIDepthType PanelDepth = UIDepthType.Default;

    /// <summary>
    /// Parked (closed) dialogs are also deactivated when set.
    /// </summary>
    public bool IsDisableIfDontClose = false;

    public DlgButton BackButton;
    public DlgButton CloseButton;

    private bool mRefresh = true;
    private UIPanel mPanel;

    /// <summary>
    /// The dialog's main UIPanel (added when the object has none).
    /// </summary>
    public UIPanel Panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = UEMonoTools.GetOrAddComponent<UIPanel>(gameObject);
            }
            return mPanel;
        }
    }

    public UIShowState ShowState
    {
        get { return IsShow() ? UIShowState.Show : UIShowState.Hide; }
    }

    protected override void Awake()
    {
        base.Awake();
        mParentPanel = this;
    }

    /// <summary>
    /// Called by UIManager right after the panel is created from its prefab.
    /// </summary>
    public override void OnCreate()
    {
        base.OnCreate();
        mParentPanel = this;
        Init(this);
        if (BackButton != null)
        {
            BackButton.SetOnClickCallback(BackButtonOnClick);
        }
        if (CloseButton != null)
        {
            CloseButton.SetOnClickCallback(CloseButtonOnClick);
        }
    }

    /// <summary>
    /// Back: closes this dialog and reopens the one before it in UIManager's history.
    /// </summary>
    protected virtual void BackButtonOnClick()
    {
        UIManager.Instance.Back(this);
    }

    protected virtual void CloseButtonOnClick()
    {
        Close();
    }

    /// <summary>
    /// Shows the dialog through UIManager's rules (reject list, layers, depth).
    /// </summary>
    public override bool ActiveShow(bool isActive)
    {
        bool wasShow = mIsShow;
        if (!wasShow)
        {
            // Layers are reset before OnShow, so children that pick their own layer in OnShow keep it.
            ResetLayer();
            // Null when the panel has no child dialog besides itself.
            DlgChild[] children = UEMonoTools.GetComponentsInChildren<DlgChild>(gameObject, true, false) ?? new DlgChild[0];
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i] != null && children[i] != this)
                {
                    children[i].ResetLayer();
                }
            }
        }
        bool ret = base.ActiveShow(isActive);
        if (ret && !wasShow)
        {
            UIManager.Instance.OnPanelShown(this);
        }
        return ret;
    }

    /// <summary>
    /// Before the panel's own OnInit, its parts show: the child dialogs right below it whose
    /// objects are active in its layout. The panel's OnInit may hide them again.
    /// </summary>
    public override void TryOnPreInit()
    {
        if (!mIsCalledOnPreInit)
        {
            DlgChild[] children = UEMonoTools.GetComponentsInChildren<DlgChild>(gameObject, true, false) ?? new DlgChild[0];
            for (int i = 0; i < children.Length; i++)
            {
                DlgChild part = children[i];
                if (part != null && part != this && part.gameObject.activeSelf && !part.IsShow()
                    && UEMonoTools.FindInParents<DlgChild>(part.transform.parent.gameObject, true) == this)
                {
                    part.Init(this);
                    part.ActiveShow();
                }
            }
        }
        base.TryOnPreInit();
    }

    public override void Hide()
    {
        bool wasShow = mIsShow;
        base.Hide();
        if (wasShow)
        {
            UIManager.Instance.OnPanelHidden(this);
        }
    }

    /// <summary>
    /// Hides the dialog, runs OnClose on it and its children, and has UIManager drop it.
    /// </summary>
    public override void Close()
    {
        if (mIsClosed)
        {
            return;
        }
        Hide();
        DlgChild[] children = UEMonoTools.GetComponentsInChildren<DlgChild>(gameObject, true, false) ?? new DlgChild[0];
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i] != null && children[i] != this && !children[i].IsClosed())
            {
                children[i].Close();
            }
        }
        base.Close();
        UIManager.Instance.OnPanelClosed(this);
    }

    /// <summary>
    /// Closes every open dialog except those kept when the player closes all (the main screen).
    /// </summary>
    public static void CloseAll()
    {
        UIManager.Instance.CloseAllDialogBut(UIDataUtil.GetDlgsSavedOnBtnClose());
    }

    /// <summary>
    /// A child dialog of type T below this panel; failing that, the registered dialog of that type;
    /// failing that, a part (not a panel) that this panel's layout lacks, made below it from the
    /// part's own prefab when there is one.
    /// </summary>
    public T GetDialog<T>() where T : DlgChild
    {
        T child = UEMonoTools.GetComponentInChildren<T>(gameObject, true, true);
        if (child != null)
        {
            return child;
        }
        child = UIManager.Instance.GetDialog(typeof(T).Name) as T;
        if (child != null || typeof(DlgPanel).IsAssignableFrom(typeof(T)))
        {
            return child;
        }
        GameObject prefab = UEUITools.GetPrefab(UIManager.DIALOG_PREFAB_PATH + typeof(T).Name);
        GameObject go = prefab != null ? UEMonoTools.Instantiate(prefab) as GameObject : null;
        if (go == null)
        {
            return null;
        }
        go.name = typeof(T).Name;
        // A part starts hidden, as a layout keeps it until shown: showing it runs its OnInit and
        // OnShow, and it does not tick before.
        go.SetActive(false);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        child = go.GetComponent<T>();
        if (child != null)
        {
            child.Init(this);
        }
        return child;
    }

    /// <summary>
    /// The cell showing the given id; dialogs with cells override it (the help hints point at it).
    /// </summary>
    public virtual DlgCellBase GetCellByID(uint id)
    {
        return null;
    }

    public List<UIPanel> GetUIPanels()
    {
        List<UIPanel> panels = new List<UIPanel>();
        UIPanel main = Panel;
        if (main != null)
        {
            panels.Add(main);
        }
        UIPanel[] all = UEMonoTools.GetComponentsInChildren<UIPanel>(gameObject, true, false) ?? new UIPanel[0];
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i] != null && all[i] != main)
            {
                panels.Add(all[i]);
            }
        }
        return panels;
    }

    /// <summary>
    /// True when the panel or one of its shown children renders on the given camera layer.
    /// </summary>
    public bool ContainsLayer(DlgCamLayer layer)
    {
        if (GetLayer() == layer)
        {
            return true;
        }
        DlgChild[] children = UEMonoTools.GetComponentsInChildren<DlgChild>(gameObject, false, false) ?? new DlgChild[0];
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i] != null && children[i] != this && children[i].IsShow() && children[i].GetLayer() == layer)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Puts the panel back on the plain 2D camera; 3D panels override it.
    /// </summary>
    public override void ResetLayer()
    {
        SetLayer(DlgCamLayer.UI_2D);
    }

    /// <summary>
    /// Pauses (false) or resumes (true) the panel's Tick while it is parked.
    /// </summary>
    public void SetRefresh(bool refresh)
    {
        mRefresh = refresh;
    }

    public bool IsRefresh()
    {
        return mRefresh;
    }

    protected override void Update()
    {
        if (mRefresh && mIsShow)
        {
            base.Update();
        }
    }

    /// <summary>
    /// Called when the screen's anchors are recomputed (safe area changes).
    /// </summary>
    protected virtual void OnEachAnchorUpdated()
    {
        UIAnchor[] anchors = UEMonoTools.GetComponentsInChildren<UIAnchor>(gameObject, true, true);
        for (int i = 0; i < anchors.Length; i++)
        {
            DlgRoot.Instance.SetUIAnchorTarget(anchors[i]);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UIManager.Instance.OnPanelDestroyed(this);
    }
}
