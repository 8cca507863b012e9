/*
 * Fills a news page from a UIDataWhatsNew record: up to five textures, a scrolling description,
 * five buttons with labels and twenty plain labels. InitActivity stores the record and runs the
 * virtual OnInitActivity. Each button click passes its link value from the record to the
 * link-operation manager. Textures load asynchronously through per-slot callbacks, and
 * ClearTexture releases them on close and on destroy using the same path and callback pairs.
 */
using UnityEngine;

public class DlgNewsBase : DlgPanel
{
    /// <summary>
    /// Twenty slots, matching the fixed loop in OnInitActivity; OnDestroy sets the array to null.
    /// </summary>
    public UILabel[] CommonLabel = new UILabel[20];
    public UITexture Texture1;
    public UITexture Texture2;
    public UITexture Texture3;
    public UITexture Texture4;
    public UITexture Texture5;
    public DlgScrollTextView DescTextView;
    public DlgButton Button1;
    public UILabel ButtonText1;
    public DlgButton Button2;
    public UILabel ButtonText2;
    public DlgButton Button3;
    public UILabel ButtonText3;
    public DlgButton Button4;
    public UILabel ButtonText4;
    public DlgButton Button5;
    public UILabel ButtonText5;

    /// <summary>
    /// Record the page shows. ClearTexture releases the paths of whichever record is stored at the
    /// time it runs.
    /// </summary>
    private UIDataWhatsNew mWhatsNew;

    public void InitActivity(UIDataWhatsNew whatsnew)
    {
        // Stored even when null, so a null record also makes ClearTexture and the button handlers
        // do nothing.
        mWhatsNew = whatsnew;
        if (mWhatsNew == null)
        {
            return;
        }
        OnInitActivity();
    }

    protected virtual void OnInitActivity()
    {
        if (mWhatsNew == null)
        {
            return;
        }
        SetTexture(Texture1, mWhatsNew.Texture1);
        SetTexture(Texture2, mWhatsNew.Texture2);
        SetTexture(Texture3, mWhatsNew.Texture3);
        SetTexture(Texture4, mWhatsNew.Texture4);
        SetTexture(Texture5, mWhatsNew.Texture5);
        if (null != DescTextView)
        {
            DescTextView.SetText(mWhatsNew.desc);
        }
        SetButton(Button1, OnClickButton1, ButtonText1, mWhatsNew.buttonText1);
        SetButton(Button2, OnClickButton2, ButtonText2, mWhatsNew.buttonText2);
        SetButton(Button3, OnClickButton3, ButtonText3, mWhatsNew.buttonText3);
        SetButton(Button4, OnClickButton4, ButtonText4, mWhatsNew.buttonText4);
        SetButton(Button5, OnClickButton5, ButtonText5, mWhatsNew.buttonText5);

        // CommonLabel and commondesc must each hold at least 20 entries, or this loop throws. Null
        // label slots are skipped.
        for (int i = 0; i < 20; i++)
        {
            SetCommonText(CommonLabel[i], mWhatsNew.commondesc[i]);
        }
    }

    private void SetTexture(UITexture texture, string pathname)
    {
        // Skips a missing widget, an empty path, or a widget that already has a texture. Because
        // ClearTexture sets mainTexture back to null, a page can load again after closing.
        if (null == texture || null != texture.mainTexture || string.IsNullOrEmpty(pathname))
        {
            return;
        }
        System.Action<string, System.Object> callback = null;
        // Each widget gets its own callback, so the loaded asset lands in the matching slot and
        // ClearTexture can release it with the same callback.
        if (texture == Texture1)
        {
            callback = OnTextureLoaded1;
        }
        else if (texture == Texture2)
        {
            callback = OnTextureLoaded2;
        }
        else if (texture == Texture3)
        {
            callback = OnTextureLoaded3;
        }
        else if (texture == Texture4)
        {
            callback = OnTextureLoaded4;
        }
        else if (texture == Texture5)
        {
            callback = OnTextureLoaded5;
        }

        UEGlobal.GetUIAsset(pathname, callback, false);
    }

    private void ClearTexture()
    {
        if (mWhatsNew == null)
        {
            return;
        }
        // Releases by the path in the stored record, using the same callback SetTexture used, then
        // clears the widget so the next SetTexture is not skipped.
        if (Texture1 != null)
        {
            UEUITools.ReleaseAsset(mWhatsNew.Texture1, OnTextureLoaded1);
            Texture1.mainTexture = null;
        }
        if (Texture2 != null)
        {
            UEUITools.ReleaseAsset(mWhatsNew.Texture2, OnTextureLoaded2);
            Texture2.mainTexture = null;
        }
        if (Texture3 != null)
        {
            UEUITools.ReleaseAsset(mWhatsNew.Texture3, OnTextureLoaded3);
            Texture3.mainTexture = null;
        }
        if (Texture4 != null)
        {
            UEUITools.ReleaseAsset(mWhatsNew.Texture4, OnTextureLoaded4);
            Texture4.mainTexture = null;
        }
        if (Texture5 != null)
        {
            UEUITools.ReleaseAsset(mWhatsNew.Texture5, OnTextureLoaded5);
            Texture5.mainTexture = null;
        }
    }

    private void SetButton(DlgButton button, DlgButton.ButtonDelegate callback, UILabel buttontext, string text)
    {
        if (null != button)
        {
            // A null button skips only the callback and the label text is still set; a null label
            // skips only the text.
            button.SetOnClickCallback(callback);
        }
        if (null != buttontext)
        {
            buttontext.text = text;
        }
    }

    private void SetCommonText(UILabel label, string text)
    {
        if (null == label)
        {
            return;
        }
        label.text = text;
    }

    public override void OnClose()
    {
        base.OnClose();
        ClearTexture();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ClearTexture();
        mWhatsNew = null;
        // Cleared after ClearTexture, which still needs mWhatsNew to find the paths to release.
        CommonLabel = null;
    }

    void OnClickButton1()
    {
        if (mWhatsNew == null)
        {
            return;
        }

        UELinkOperateMan manLinkOperate = UEGlobal.GetLinkOperateMan();
        if (manLinkOperate == null)
        {
            return;
        }

        // Passes the record's button1 field as the link value with an empty second argument;
        // buttons 2 to 5 do the same with their own fields.
        manLinkOperate.LinkOperate(mWhatsNew.button1, string.Empty);
    }

    void OnClickButton2()
    {
        if (mWhatsNew == null)
        {
            return;
        }

        UELinkOperateMan manLinkOperate = UEGlobal.GetLinkOperateMan();
        if (manLinkOperate == null)
        {
            return;
        }

        manLinkOperate.LinkOperate(mWhatsNew.button2, string.Empty);
    }

    void OnClickButton3()
    {
        if (mWhatsNew == null)
        {
            return;
        }

        UELinkOperateMan manLinkOperate = UEGlobal.GetLinkOperateMan();
        if (manLinkOperate == null)
        {
            return;
        }

        manLinkOperate.LinkOperate(mWhatsNew.button3, string.Empty);
    }

    void OnClickButton4()
    {
        if (mWhatsNew == null)
        {
            return;
        }

        UELinkOperateMan manLinkOperate = UEGlobal.GetLinkOperateMan();
        if (manLinkOperate == null)
        {
            return;
        }

        manLinkOperate.LinkOperate(mWhatsNew.button4, string.Empty);
    }

    void OnClickButton5()
    {
        if (mWhatsNew == null)
        {
            return;
        }

        UELinkOperateMan manLinkOperate = UEGlobal.GetLinkOperateMan();
        if (manLinkOperate == null)
        {
            return;
        }

        manLinkOperate.LinkOperate(mWhatsNew.button5, string.Empty);
    }

    void OnTextureLoaded1(string str, System.Object obj)
    {
        if (obj == null)
        {
            // A null asset is logged with the requested path and leaves the widget unchanged; the
            // other four callbacks behave the same for their slots.
            BelraVex.UELogMan.LogError("DlgNewsBase-OnTextureLoaded1 load texture error obj == null: " + str, BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        if (Texture1 != null)
        {
            // The as cast gives null if the asset is not a Texture, which leaves the slot empty.
            Texture1.mainTexture = obj as Texture;
        }
    }

    void OnTextureLoaded2(string str, System.Object obj)
    {
        if (obj == null)
        {
            BelraVex.UELogMan.LogError("DlgNewsBase-OnTextureLoaded2 load texture error obj == null: " + str, BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        if (Texture2 != null)
        {
            Texture2.mainTexture = obj as Texture;
        }
    }

    void OnTextureLoaded3(string str, System.Object obj)
    {
        if (obj == null)
        {
            BelraVex.UELogMan.LogError("DlgNewsBase-OnTextureLoaded3 load texture error obj == null: " + str, BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        if (Texture3 != null)
        {
            Texture3.mainTexture = obj as Texture;
        }
    }

    void OnTextureLoaded4(string str, System.Object obj)
    {
        if (obj == null)
        {
            BelraVex.UELogMan.LogError("DlgNewsBase-OnTextureLoaded4 load texture error obj == null: " + str, BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        if (Texture4 != null)
        {
            Texture4.mainTexture = obj as Texture;
        }
    }

    void OnTextureLoaded5(string str, System.Object obj)
    {
        if (obj == null)
        {
            BelraVex.UELogMan.LogError("DlgNewsBase-OnTextureLoaded5 load texture error obj == null: " + str, BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        if (Texture5 != null)
        {
            Texture5.mainTexture = obj as Texture;
        }
    }
}

/// <summary>
/// Empty subclasses give each news tab its own dialog type, so DlgWhatsNewMain can open four
/// separate pages with OpenDialog&lt;T&gt;.
/// </summary>
public class DlgWhatsNew1 : DlgNewsBase { }
public class DlgWhatsNew2 : DlgNewsBase { }
public class DlgWhatsNew3 : DlgNewsBase { }
public class DlgWhatsNew4 : DlgNewsBase { }
