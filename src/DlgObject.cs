using UnityEngine;

/// <summary>
/// Root of every dialog object: show/hide through the object's active state, gray state of its
/// widgets, the owning panel, and a per-frame Tick.
/// </summary>
public class DlgObject : MonoBehaviour
{
    /// <summary>
    /// Slots of a cell's _cellComponents array used by the common item cells.
    /// </summary>
    public enum DlgComponentType
    {
        IconSprite = 0,
        NumberLabel = 1,
        QualitySprite = 2,
        IconSprite1 = 3,
    }

    /// <summary>
    /// Widgets that keep their colour when the object is grayed.
    /// </summary>
    public UIWidget[] _noGrayWidgets;

    protected DlgPanel mParentPanel;
    protected bool mIsGray = false;

    /// <summary>
    /// The object's own active state (the old Unity name some dialogs use).
    /// </summary>
    public bool active
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public DlgPanel ParentPanel
    {
        get
        {
            if (mParentPanel == null)
            {
                FindParentPanel();
            }
            return mParentPanel;
        }
    }

    /// <summary>
    /// The object's name; UIUnlockMan and the UI configs key dialogs by it.
    /// </summary>
    public string ObjName
    {
        get { return name; }
    }

    /// <summary>
    /// Path of names from the owning panel down to this object, e.g. "DlgLogin/_loginButton".
    /// </summary>
    public string FullName
    {
        get
        {
            DlgPanel panel = ParentPanel;
            if (panel == null || panel == this)
            {
                return name;
            }
            string path = name;
            Transform t = transform.parent;
            while (t != null && t != panel.transform)
            {
                path = t.name + "/" + path;
                t = t.parent;
            }
            return panel.name + "/" + path;
        }
    }

    protected void FindParentPanel()
    {
        mParentPanel = UEMonoTools.FindInParents<DlgPanel>(gameObject, true);
    }

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void Update()
    {
        Tick();
    }

    /// <summary>
    /// Per-frame work of the object, called from Update while it is active.
    /// </summary>
    protected virtual void Tick()
    {
    }

    public void ActiveObj(bool isActive)
    {
        if (gameObject.activeSelf != isActive)
        {
            gameObject.SetActive(isActive);
        }
    }

    public virtual bool Show()
    {
        ActiveObj(true);
        return true;
    }

    public virtual void Hide()
    {
        ActiveObj(false);
    }

    public void Show(bool isShow)
    {
        if (isShow)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public virtual bool IsShow()
    {
        return gameObject.activeSelf;
    }

    public bool IsShowInHierarchy()
    {
        return gameObject.activeInHierarchy;
    }

    public virtual bool IsEnable()
    {
        return IsShow();
    }

    public int GetObjLayer()
    {
        return gameObject.layer;
    }

    public bool NoGrayContains(UIWidget widget)
    {
        if (_noGrayWidgets == null || widget == null)
        {
            return false;
        }
        for (int i = 0; i < _noGrayWidgets.Length; i++)
        {
            if (_noGrayWidgets[i] == widget)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsGray()
    {
        return mIsGray;
    }

    /// <summary>
    /// Grays every widget below the object except the no-gray ones, or ungrays them.
    /// </summary>
    public virtual void SetGray(bool isGray)
    {
        mIsGray = isGray;
        UIWidget[] widgets = UEMonoTools.GetComponentsInChildren<UIWidget>(gameObject, true, true);
        for (int i = 0; i < widgets.Length; i++)
        {
            if (widgets[i] != null && !NoGrayContains(widgets[i]))
            {
                widgets[i].SetGray(isGray);
            }
        }
    }
}
