using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// Opens, hides and closes the dialogs: each registered dialog class is created once under DlgRoot
/// from its prefab ("Interface&amp;Dialog&amp;" + class name), kept while open, and dropped on close.
/// It applies the reject rules of UIRejectConf.xml (a shown dialog hides the dialogs it rejects and
/// brings them back when it hides), keeps the history the back buttons walk, and hands out the UI
/// effects, sounds and gestures.
/// </summary>
public class UIManager : UEUIMan
{
    public enum UIGestureType
    {
        Click = 0,
        ClickDown,
        PressDown,
        PressUp,
        JoystickMove,
        CameraRotaion,
        Length,
    }

    public const string DIALOG_PREFAB_PATH = "Interface&Dialog&";

    private static UIManager msInstance;
    private static readonly Dictionary<string, Type> msDialogTypes = new Dictionary<string, Type>();
    private static readonly Dictionary<string, UIStage.UIStageType> msDialogStages = new Dictionary<string, UIStage.UIStageType>();

    private readonly Dictionary<string, DlgPanel> mDialogs = new Dictionary<string, DlgPanel>();
    private readonly List<DlgPanel> mShownPanels = new List<DlgPanel>();
    private readonly List<string> mHistory = new List<string>();
    private readonly List<DlgPanel> mClosedPanels = new List<DlgPanel>();

    /// <summary>
    /// Reject rules: dialog name -> names of the dialogs it hides while shown.
    /// </summary>
    private UIRejectConf mRejectConf = new UIRejectConf();
    private bool mRejectConfLoaded = false;
    /// <summary>
    /// Shown dialog -> the dialogs it hid or kept from showing, recovered when it hides.
    /// </summary>
    private readonly Dictionary<DlgChild, List<DlgChild>> mRejected = new Dictionary<DlgChild, List<DlgChild>>();

    private readonly UIEffectManager mEffectMan = new UIEffectManager();
    private DlgLocalizeMan mLocalizeMan;
    private DlgButton mLastHitButton;

    /// <summary>
    /// Raised on every button gesture with the object it hit (help hints listen to it).
    /// </summary>
    public Action<UIGestureType, GameObject> UIGesture;

    public static UIManager Instance
    {
        get
        {
            if (msInstance == null)
            {
                msInstance = new UIManager();
                UIConfig.Register();
            }
            return msInstance;
        }
    }

    /// <summary>
    /// Files a dialog class under its UI stage; only registered dialogs can be opened.
    /// </summary>
    public static void Register<T>(UIStage.UIStageType stage) where T : DlgPanel
    {
        string name = typeof(T).Name;
        msDialogTypes[name] = typeof(T);
        msDialogStages[name] = stage;
    }

    public static bool IsRegistered(string dlgName)
    {
        return dlgName != null && msDialogTypes.ContainsKey(dlgName);
    }

    #region Reject rules

    /// <summary>
    /// Reads UIRejectConf.xml the first time the rules are needed once resources can load.
    /// </summary>
    private UIRejectConf GetRejectConf()
    {
        if (!mRejectConfLoaded && BelraVexRoot.ResMgr != null)
        {
            mRejectConfLoaded = true;
            UIRejectConf conf = new UIRejectConf();
            if (conf.LoadData(UIRejectConf.CONFIG_PATH))
            {
                mRejectConf = conf;
            }
        }
        return mRejectConf;
    }

    private bool Rejects(DlgChild rejecter, DlgChild target)
    {
        return rejecter != null && target != null && rejecter != target
            && GetRejectConf().Rejects(rejecter.ObjName, target.ObjName);
    }

    /// <summary>
    /// A dialog may not show while a shown dialog rejects it; a refused open or recovery is
    /// remembered, so the dialog shows once the rejecting one hides.
    /// </summary>
    public bool CanShow(DlgChild child, bool isRecover)
    {
        for (int i = mShownPanels.Count - 1; i >= 0; i--)
        {
            DlgPanel shown = mShownPanels[i];
            if (shown != null && shown.IsShow() && Rejects(shown, child))
            {
                AddRejected(shown, child);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Hides the shown dialogs that the newly shown one rejects, remembering them for recovery.
    /// </summary>
    public void Reject(DlgChild child)
    {
        List<string> list = child != null ? GetRejectConf().GetRejected(child.ObjName) : null;
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            DlgPanel target;
            if (mDialogs.TryGetValue(list[i], out target) && target != null && target.IsShow())
            {
                AddRejected(child, target);
                target.Hide();
            }
        }
    }

    /// <summary>
    /// Brings back what the hidden dialog had rejected, unless another dialog still rejects it.
    /// </summary>
    public void RecoverReject(DlgChild child)
    {
        List<DlgChild> list;
        if (child == null || !mRejected.TryGetValue(child, out list))
        {
            return;
        }
        mRejected.Remove(child);
        for (int i = 0; i < list.Count; i++)
        {
            DlgChild target = list[i];
            if (target != null && !target.IsClosed() && !target.IsShow())
            {
                target.Recover();
            }
        }
    }

    private void AddRejected(DlgChild rejecter, DlgChild target)
    {
        List<DlgChild> list;
        if (!mRejected.TryGetValue(rejecter, out list))
        {
            list = new List<DlgChild>();
            mRejected.Add(rejecter, list);
        }
        if (!list.Contains(target))
        {
            list.Add(target);
        }
    }

    #endregion

    #region Dialogs

    /// <summary>
    /// The created dialog of type T: a registered panel, or a child dialog inside an open panel.
    /// </summary>
    public override T GetDialog<T>()
    {
        DlgPanel panel;
        if (mDialogs.TryGetValue(typeof(T).Name, out panel) && panel != null)
        {
            return panel as T;
        }
        if (typeof(DlgPanel).IsAssignableFrom(typeof(T)) && msDialogTypes.ContainsKey(typeof(T).Name))
        {
            return null;
        }
        foreach (DlgPanel p in mDialogs.Values)
        {
            if (p == null)
            {
                continue;
            }
            T child = UEMonoTools.GetComponentInChildren<T>(p.gameObject, true, false);
            if (child != null)
            {
                return child;
            }
        }
        return null;
    }

    public DlgPanel GetDialog(string dlgName)
    {
        DlgPanel panel;
        if (dlgName != null && mDialogs.TryGetValue(dlgName, out panel) && panel != null)
        {
            return panel;
        }
        return null;
    }

    /// <summary>
    /// Creates the dialog if needed and shows it. bClearHistory starts a new history with it;
    /// otherwise it goes on top of the current history.
    /// </summary>
    public override T OpenDialog<T>(bool bClearHistory = true)
    {
        if (!msDialogTypes.ContainsKey(typeof(T).Name))
        {
            Register<T>(UIStage.UIStageType.Game);
        }
        return OpenDialog(typeof(T).Name, bClearHistory) as T;
    }

    public DlgPanel OpenDialog(string dlgName, bool bClearHistory = true)
    {
        DlgPanel panel = GetOrCreate(dlgName);
        if (panel == null)
        {
            return null;
        }
        if (bClearHistory)
        {
            mHistory.Clear();
        }
        mHistory.Remove(dlgName);
        mHistory.Add(dlgName);
        panel.Show();
        return panel;
    }

    private DlgPanel GetOrCreate(string dlgName)
    {
        DlgPanel panel = GetDialog(dlgName);
        if (panel != null)
        {
            return panel;
        }
        Type type;
        if (dlgName == null || !msDialogTypes.TryGetValue(dlgName, out type))
        {
            UELogMan.LogError("OpenDialog: dialog not registered: " + dlgName, LoggerFile.LF_DEFAULT);
            return null;
        }
        GameObject prefab = UEUITools.GetPrefab(DIALOG_PREFAB_PATH + dlgName);
        GameObject go = DlgRoot.CreateDlgPanel(prefab);
        if (go == null)
        {
            UELogMan.LogError("OpenDialog: no prefab for " + dlgName, LoggerFile.LF_DEFAULT);
            return null;
        }
        go.name = dlgName;
        panel = go.GetComponent(type) as DlgPanel;
        if (panel == null)
        {
            panel = go.AddComponent(type) as DlgPanel;
        }
        // Created hidden; Show activates it and runs OnInit/OnShow.
        go.SetActive(false);
        mDialogs[dlgName] = panel;
        panel.OnCreate();
        return panel;
    }

    public void HideDialog<T>() where T : DlgPanel
    {
        T panel = GetDialog<T>();
        if (panel != null)
        {
            panel.Hide();
        }
    }

    public void CloseDialog<T>() where T : DlgPanel
    {
        CloseDialog(typeof(T).Name);
    }

    public void CloseDialog(string dlgName)
    {
        DlgPanel panel = GetDialog(dlgName);
        if (panel != null)
        {
            panel.Close();
        }
    }

    /// <summary>
    /// Closes every created dialog whose name is not in the kept list.
    /// </summary>
    public void CloseAllDialogBut(List<string> keepNames)
    {
        List<DlgPanel> panels = new List<DlgPanel>(mDialogs.Values);
        for (int i = 0; i < panels.Count; i++)
        {
            if (panels[i] != null && (keepNames == null || !keepNames.Contains(panels[i].ObjName)))
            {
                panels[i].Close();
            }
        }
    }

    /// <summary>
    /// Back button: closes the dialog with the dialogs opened over it in the history (its
    /// sub-dialogs), and reopens the one before it.
    /// </summary>
    public void Back(DlgPanel panel)
    {
        string name = panel != null ? panel.ObjName : null;
        int at = mHistory.IndexOf(name);
        if (at >= 0)
        {
            List<string> over = mHistory.GetRange(at + 1, mHistory.Count - at - 1);
            for (int i = over.Count - 1; i >= 0; i--)
            {
                CloseDialog(over[i]);
            }
        }
        if (panel != null)
        {
            panel.Close();
        }
        mHistory.Remove(name);
        if (mHistory.Count > 0)
        {
            DlgPanel prev = GetOrCreate(mHistory[mHistory.Count - 1]);
            if (prev != null)
            {
                prev.Show();
            }
        }
    }

    #endregion

    #region Shown panels

    internal void OnPanelShown(DlgPanel panel)
    {
        mShownPanels.Remove(panel);
        DlgRoot.Instance.ChangeLayerOnShowDlg(panel);
        mShownPanels.Add(panel);
    }

    internal void OnPanelHidden(DlgPanel panel)
    {
        if (mShownPanels.Remove(panel))
        {
            DlgRoot.Instance.ChangeLayerOnHideDlg(panel);
        }
    }

    /// <summary>
    /// A closed panel is parked under DlgRoot's close parent; Tick destroys it.
    /// </summary>
    internal void OnPanelClosed(DlgPanel panel)
    {
        Forget(panel);
        mHistory.Remove(panel.ObjName);
        DlgRoot.Instance.SetDlgDestory(panel, true);
        if (!mClosedPanels.Contains(panel))
        {
            mClosedPanels.Add(panel);
        }
    }

    /// <summary>
    /// Per-frame work: destroys the panels closed since the last frame.
    /// </summary>
    public void Tick()
    {
        if (mClosedPanels.Count == 0)
        {
            return;
        }
        List<DlgPanel> closed = new List<DlgPanel>(mClosedPanels);
        mClosedPanels.Clear();
        for (int i = 0; i < closed.Count; i++)
        {
            if (closed[i] != null)
            {
                UEMonoTools.Destroy(closed[i].gameObject);
            }
        }
    }

    internal void OnPanelDestroyed(DlgPanel panel)
    {
        mClosedPanels.Remove(panel);
        Forget(panel);
    }

    private void Forget(DlgPanel panel)
    {
        mShownPanels.Remove(panel);
        mRejected.Remove(panel);
        DlgPanel known;
        if (panel != null && mDialogs.TryGetValue(panel.ObjName, out known) && known == panel)
        {
            mDialogs.Remove(panel.ObjName);
        }
    }

    public List<DlgPanel> GetAllShownPanels()
    {
        List<DlgPanel> list = new List<DlgPanel>();
        for (int i = 0; i < mShownPanels.Count; i++)
        {
            if (mShownPanels[i] != null && mShownPanels[i].IsShow())
            {
                list.Add(mShownPanels[i]);
            }
        }
        return list;
    }

    public List<DlgPanel> GetShowPanelsByDepth(UIDepthType depth)
    {
        return GetAllShownPanels().FindAll(p => p.PanelDepth == depth);
    }

    /// <summary>
    /// The shown panels in the given band and every band above it.
    /// </summary>
    public List<DlgPanel> GetHigherShowPanelsByDepth(UIDepthType depth)
    {
        return GetAllShownPanels().FindAll(p => p.PanelDepth >= depth);
    }

    public bool ContainsLayerBut(DlgCamLayer layer, DlgPanel butPanel)
    {
        List<DlgPanel> shown = GetAllShownPanels();
        for (int i = 0; i < shown.Count; i++)
        {
            if (shown[i] != butPanel && shown[i].ContainsLayer(layer))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Whether the panel renders through a 3D camera (its top layer is then the 3D top one).
    /// </summary>
    public bool Exist3DDialog(DlgPanel panel)
    {
        return panel != null && (panel.ContainsLayer(DlgCamLayer.UI_3D) || panel.ContainsLayer(DlgCamLayer.UI_3D_Top)
            || panel.ContainsLayer(DlgCamLayer.UI_3D_Viewport));
    }

    #endregion

    #region Buttons, effects, sound

    internal void OnButtonClick(DlgButton button)
    {
        mLastHitButton = button;
        if (UIGesture != null && button != null)
        {
            UIGesture(UIGestureType.Click, button.gameObject);
        }
    }

    internal void OnButtonPress(DlgButton button, bool isPressed)
    {
        if (UIGesture != null && button != null)
        {
            UIGesture(isPressed ? UIGestureType.PressDown : UIGestureType.PressUp, button.gameObject);
        }
    }

    public DlgButton GetLastHitButton()
    {
        return mLastHitButton;
    }

    public void AddEffect(string name, Transform parent, DelegateAddEffect callback = null, object param = null, int depth = -1)
    {
        mEffectMan.AddEffect(name, parent, callback, param, depth);
    }

    public void ReleaseEffect(string name)
    {
        if (!string.IsNullOrEmpty(name) && !name.StartsWith("Effect&UI&Prefabs&"))
        {
            name = "Effect&UI&Prefabs&" + name;
        }
        mEffectMan.OnEffectDestory(name);
    }

    public void PlaySound(string soundName)
    {
        BelraVexRoot.SoundMan.PlayUISound(soundName);
    }

    public DlgLocalizeMan GetLocalizeMan()
    {
        if (mLocalizeMan == null)
        {
            mLocalizeMan = new DlgLocalizeMan();
            mLocalizeMan.Init();
        }
        return mLocalizeMan;
    }

    #endregion
}
