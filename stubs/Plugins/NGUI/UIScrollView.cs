// Replaces NGUI's UIScrollView: marks a panel whose content scrolls (the game's scroll views keep the offset themselves).
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    // No dragging when the content fits inside the panel.
    public bool disableDragIfFits = false;

    private UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }
}
