/*
 * Tab cell for one wedding option. SetWedSpecIndex loads a background texture whose path is
 * mBasePath followed by the index, and Refresh marks the option the couple holds from
 * CoupleInfo.wedding_index. OnDestroy releases the texture with the same path and callback.
 */
using UnityEngine;
using System;
using GNET;

public class DlgMarrySpecCell : DlgTabCell
{
    public UITexture TextureBg;
    public GameObject GotNode1;
    public GameObject GotNode2;

    private int mWedSpecIndex = 0;

    private string mTexturePath;

    public void SetWedSpecIndex(int index)
    {
        mWedSpecIndex = index;
        if (TextureBg != null)
        {
            // For example, index 1 loads mBasePath + "1". The path is kept so OnDestroy can
            // release that same asset.
            mTexturePath = mBasePath + index;
            UEGlobal.GetUIAsset(mTexturePath, TextureLoaded, false);
        }
    }

    private void TextureLoaded(string str, System.Object obj)
    {
        if (obj == null)
        {
            return;
        }
        TextureBg.mainTexture = obj as Texture;
    }

    public string mBasePath = "Interface&Atlas&Textures&Texture_Map&";

    public void Refresh()
    {
        UEHostMarry m = UEGlobal.GetHostMerry();
        if (m == null || m.CoupleInfo == null)
        {
            return;
        }
        // Only wedding_index 0 and 1 have markers; any other value hides both.
        if (GotNode1 != null)
        {
            GotNode1.SetActive(m.CoupleInfo.wedding_index == 0);
        }
        if (GotNode2 != null)
        {
            GotNode2.SetActive(m.CoupleInfo.wedding_index == 1);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (TextureBg != null)
        {
            TextureBg.mainTexture = null;
            UEUITools.ReleaseAsset(mTexturePath, TextureLoaded);
        }
    }
}
