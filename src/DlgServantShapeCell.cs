/*
 * Shows one appearance shape in the list and keeps its data for later use by the detail panel.
 * Init stores the shape data and both configs. When the shape config exists, it then sets the
 * name, picks one of three lock icons and toggles the red point.
 */
using UnityEngine;

public class DlgServantShapeCell : DlgScrollCell
{
    /// <summary>
    /// 形象名称
    /// </summary>
    public UILabel Name;

    /// <summary>
    /// 锁的状态
    /// </summary>
    public UISprite LockSprite;

    [HideInInspector]
    public UIDataServantShape ShapeData;

    [HideInInspector]
    public SERVANT_SHAPE_CONFIG ShapeConf;

    [HideInInspector]
    public AWAKE_LUCKY_CONFIG AwakeConf;

    /// <summary>
    /// Set by Init from the host servant. DlgServantShapeDetail reads it to choose between the
    /// locked and unlocked layouts. It keeps its previous value when Init returns early on a null
    /// config.
    /// </summary>
    [HideInInspector]
    public bool IsUnlock;

    public string LockName = "appearance_ico_lock";

    public string UnlockName = "appearance_ico_unlock";

    public string UsingName = "appearance_ico_using";

    public void Init(UIDataServantShape data, 
        SERVANT_SHAPE_CONFIG baseData, 
        AWAKE_LUCKY_CONFIG baseAwakeData)
    {
        ShapeData = data;
        ShapeConf = baseData;
        AwakeConf = baseAwakeData;

        if (baseData == null)
            return;

        if (Name != null)
        {
            Name.text = baseData.name;
        }

        IsUnlock = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().IsShapeActived(data.tid) : false;

        // The icon is chosen as follows. An unlocked shape that the host player is currently using
        // shows UsingName, and any other unlocked shape shows UnlockName. A locked shape shows
        // LockName, with a red point when the host servant reports that the shape can be unlocked.
        if (IsUnlock)
        {
            if (UEGlobal.GetHostPlayer() != null &&
                UEGlobal.GetHostPlayer().Servant != null &&
                UEGlobal.GetHostPlayer().Servant.ShapeConf != null &&
                data.tid == UEGlobal.GetHostPlayer().GetServServantShapeID())
            {
                UEUITools.SetSpriteName(LockSprite, UsingName);
            }
            else
            {
                UEUITools.SetSpriteName(LockSprite, UnlockName);
            }
            
            //已经解锁的不显示红点
            ShowRedPoint(false, DlgButton.RedPointType.Red);
        }
        else
        {
            UEUITools.SetSpriteName(LockSprite, LockName);

            if (UEGlobal.GetHostServant() != null)
            {
                ShowRedPoint(UEGlobal.GetHostServant().CanUnlockServantShape(data.tid)
                    , DlgButton.RedPointType.Red);
            }
        }
    }
}
