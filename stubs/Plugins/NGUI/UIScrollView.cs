// Replaces NGUI's UIScrollView: marks a panel whose content scrolls (the game's scroll views keep the offset themselves).
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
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
