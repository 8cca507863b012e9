/*
 * A scroll cell showing one wonderful-activity entry: two titles and a background texture loaded
 * by path through a callback. The cell keeps the entry in data, and data.texturePath is the asset
 * it must release. InitCell releases the old path when the cell is reused for another one, and
 * OnDestroy releases the path still held.
 */
using UnityEngine;

public class DlgWelfareWonderfulCell : DlgScrollCell
{
    public UITexture bgTexture;
    public UILabel title1;
    public UILabel title2;

    UIDataWonderfulActivity data = null;

    /// <summary>
    /// Clears both titles and the texture.
    /// </summary>
    void InitEmpty()
    {
        if (title1 != null)
            title1.text = string.Empty;
        if (title2 != null)
            title2.text = string.Empty;
        if (bgTexture != null)
            bgTexture.mainTexture = null;
    }

    /// <summary>
    /// A null result leaves the current texture unchanged.
    /// </summary>
    void OnTextureLoaded(string str, object obj)
    {
        if (obj == null)
            return;

        if (bgTexture != null)
        {
            bgTexture.mainTexture = obj as Texture;
        }
    }

    public void InitCell(UIDataWonderfulActivity info)
    {
        // The old asset is released only when the path really changes, or the new entry is null. A
        // reused cell with the same path keeps its texture.
        if (bgTexture != null && data != null && !string.IsNullOrEmpty(data.texturePath) && (info == null || info.texturePath != data.texturePath))
        {
            UEUITools.ReleaseAsset(data.texturePath, OnTextureLoaded);
            bgTexture.mainTexture = null;
        }
        data = info;
        if (data != null)
        {
            if (title1 != null)
            {
                title1.text = data.title1;
            }
            if (title2 != null)
            {
                title2.text = data.title2;
            }
            // A texture already present for the same path is kept. When a cell is reused for another
            // path, the old asset is released above and a new load is requested.
            if (bgTexture != null && bgTexture.mainTexture == null && !string.IsNullOrEmpty(data.texturePath))
            {
                UEGlobal.GetUIAsset(data.texturePath, OnTextureLoaded);
            }
        }
    }

    /// <summary>
    /// Releases the texture path the cell still holds when it is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (bgTexture != null && data != null && !string.IsNullOrEmpty(data.texturePath))
        {
            UEUITools.ReleaseAsset(data.texturePath, OnTextureLoaded);
            bgTexture.mainTexture = null;
        }
    }
}
