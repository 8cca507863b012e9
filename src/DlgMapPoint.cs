/*
 * A map marker that holds a point sprite, a name label and an optional info label, along with a
 * role id, a fill flag and a world position that callers store and read back. Clear returns the
 * marker to an unused, hidden state.
 */
using UnityEngine;

public class DlgMapPoint : DlgBase
{
    public enum DotState { Transport = 0, Npc = 1 }

    public UISprite _pointSp;

    public UILabel _nameLabel;

    public UILabel InfoLable;

    public long roleId;

    public bool isFill;
    
    Vector3 mWorldPos;
    
    public void Clear()
    {
        roleId = 0;
        isFill = false;

        this.gameObject.SetActive(false);

        if (InfoLable != null)
        {
            InfoLable.gameObject.SetActive(false);
        }
    }

    public void SetName(string str)
    {
        if (_nameLabel != null)
        {
            _nameLabel.text = str;
        }
    }

    /// <summary>
    /// A null or empty string hides the info label and leaves its previous text in place. Any other
    /// string shows the label and writes the text.
    /// </summary>
    public void SetInfo(string str)
    {
        if (InfoLable != null)
        {
            if (string.IsNullOrEmpty(str))
            {
                InfoLable.gameObject.SetActive(false);
            }
            else
            {
                InfoLable.gameObject.SetActive(true);
                InfoLable.text = str;
            }
        }
    }

    public void SetSpriteName(string path)
    {
        UEUITools.SetSpriteName(_pointSp, path);
    }
    
    public Vector3 GetWorldPos( )
    {
        return mWorldPos;
    }
    public void SetWorldPos( Vector3 pos  )
    {
        mWorldPos = pos;
    }
}
