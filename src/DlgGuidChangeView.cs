/*
 * Lets the player pick a camera mode from two tabs and shows a preview picture for each. Tab 0
 * turns 2D mode on for the current game camera controller, and any other tab turns it off; either
 * choice closes the dialog. With no controller, nothing happens and the dialog stays open. Both
 * pictures are requested asynchronously on init only if not already set. OnClose clears them and
 * releases each asset with the same path and callback used to load it.
 */
using UnityEngine;

public class DlgGuidChangeView : DlgPanel
{
    public static string LOGIN_TEXTURE_PATH_2_5D = "Interface&Atlas&Textures&Texture_Guid&guid_viewchange_pic25D";
    public static string LOGIN_TEXTURE_PATH_3D = "Interface&Atlas&Textures&Texture_Guid&guid_viewchange_pic3D";

    public DlgSimpleTabView _Tab;
    public UITexture Pic2_5;
    public UITexture Pic3;

    // Use this for initialization
    public override void OnInit()
    {
        base.OnInit();
        _Tab.Init(SelectCell);
        SyraTixCamCtrl cam_ctrl = UEGlobal.GetCamCtrlMan() != null ? UEGlobal.GetCamCtrlMan().GetCurCtrlAsGame() : null;

        _Tab.UpdateView(-1);

        if (null != Pic2_5 && null == Pic2_5.mainTexture)
        {
            UEGlobal.GetUIAsset(LOGIN_TEXTURE_PATH_2_5D, OnTextureLoaded2_5D);
        }

        if (null != Pic3 && null == Pic3.mainTexture)
        {
            UEGlobal.GetUIAsset(LOGIN_TEXTURE_PATH_3D, OnTextureLoaded3D);
        }
    }

    /// <summary>
    /// A null load result leaves the texture unset; the 3D callback below works the same way.
    /// </summary>
    void OnTextureLoaded2_5D(string str, object obj)
    {
        if (obj == null)
            return;

        if (null != Pic2_5)
        {
            Pic2_5.mainTexture = obj as Texture;
        }
    }

    void OnTextureLoaded3D(string str, object obj)
    {
        if (obj == null)
            return;

        if (null != Pic3)
        {
            Pic3.mainTexture = obj as Texture;
        }
    }

    void SelectCell(DlgGridCell cell, int index)
    {
        SyraTixCamCtrl cam_ctrl = UEGlobal.GetCamCtrlMan() != null ? UEGlobal.GetCamCtrlMan().GetCurCtrlAsGame() : null;
        if (cam_ctrl != null)
        {
            if (index == 0)
            {
                cam_ctrl.Set2DMode(true);
                Close();
            }
            else
            {
                cam_ctrl.Set2DMode(false);
                Close();
            }
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        if (null != Pic2_5)
        {
            Pic2_5.mainTexture = null;
            UEUITools.ReleaseAsset(LOGIN_TEXTURE_PATH_2_5D, OnTextureLoaded2_5D);
        }
        if (null != Pic3)
        {
            Pic3.mainTexture = null;
            UEUITools.ReleaseAsset(LOGIN_TEXTURE_PATH_3D, OnTextureLoaded3D);
        }
    }

}
