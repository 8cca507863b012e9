using UnityEngine;

/// <summary>
/// Rich text of a DlgRichLabel: the text (with its NGUI colour and url tags) shown by a label
/// made under the object; a clicked link runs the edit item it carries. Emotion sprites of the
/// text are not drawn apart: they stay in the text as written.
/// </summary>
public class RichTextProcessing : MonoBehaviour
{
    /// <summary>Size of the emotion sprites in the text.</summary>
    [System.Serializable]
    public class SpriteSize
    {
        public int width = 24;
        public int height = 24;
    }

    public float SpriteAnimDeltaTime { get; set; }
    public bool UseResPool { get; set; }

    private SpriteSize mSpriteSize = new SpriteSize();
    private UILabel mLabel;

    public void SetSpriteSize(SpriteSize size)
    {
        if (size != null)
        {
            mSpriteSize = size;
        }
    }

    public SpriteSize GetSpriteSize()
    {
        return mSpriteSize;
    }

    /// <summary>Makes the label that shows the text.</summary>
    public void InitRichText()
    {
        if (mLabel != null)
        {
            return;
        }
        GameObject go = new GameObject("RichText");
        go.transform.parent = transform;
        go.layer = gameObject.layer;
        mLabel = go.AddComponent<UILabel>();
        go.AddComponent<RichTextClickEvent>();
    }

    public void SetText(string text, UIAtlas atlas)
    {
        InitRichText();
        mLabel.text = text ?? string.Empty;
    }

    public int GetWidth()
    {
        return mLabel != null ? mLabel.width : 0;
    }

    public int GetHeight()
    {
        return mLabel != null ? mLabel.height : 0;
    }

    /// <summary>A link of the text was clicked: the item it names does its link.</summary>
    public void ClickHyperLinks(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        UEEditItemBase item = UEEditItemBase.Unserialize(url, true);
        if (item != null)
        {
            item.DoLink();
        }
    }
}
