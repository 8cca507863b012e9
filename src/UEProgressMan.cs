/*
 * Drives the shared progress-bar dialog through one descriptor per progress type. Descriptors are
 * created on first Show of a type and then reused, so a later Show of the same type replaces its
 * state instead of stacking. Show fills the descriptor and opens DlgProgressBar. Tick advances
 * only the descriptors that report themselves active, and GetCurShowProgress picks which active
 * one the dialog should display. Hide only affects a descriptor that already exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class UEProgressMan
{
    public enum DlgProgressType
    {
        Default = 0,
        Gather,
        Operateing,
        UseItem,
        Skill,
        Transport,
        BackTown,
        CoupleTrans,
        Count,
    }

    /// <summary>
    /// Holds at most one descriptor per type, and entries are never removed.
    /// </summary>
    private Dictionary<DlgProgressType, UEProgressDescriptorBase> mDescriptors = new Dictionary<DlgProgressType, UEProgressDescriptorBase>();

    //获取一个进度表描述器
    public UEProgressDescriptorBase GetDescriptorByType(DlgProgressType type)
    {
        if (mDescriptors.ContainsKey(type))
        {
            return mDescriptors[type];
        }

        return null;
    }

    //获取一个进度表描述器
    public UEProgressDescriptorBase GetCurShowProgress()
    {
        UEProgressDescriptorBase des = null;

        // Scans types in enum order and overwrites on each hit, so the highest active type wins.
        // For example, with Gather and Skill both active, Skill is returned. Returns null when
        // none is active.
        for (int i = 0; i < (int)DlgProgressType.Count; i++)
        {
            if (mDescriptors.ContainsKey((DlgProgressType)i) && mDescriptors[(DlgProgressType)i].IsActive())
            {
                des = mDescriptors[(DlgProgressType)i];
            }
        }

        return des;
    }

    //总体接口,外面调用这个显示出进度条
    //调用者维护进度条的内容
    public delegate void FullDelegate();
    /// <summary>
    /// Maps a type to its localized default text. Default and any unlisted value, such as Count,
    /// fall back to PROGRESS_DEFAULT.
    /// </summary>
    public string GetDefaultTile(DlgProgressType type)
    {
        string progressText = string.Empty;
        switch (type)
        {
            case DlgProgressType.Gather:
                progressText = UEGlobal.GetString("PROGRESS_GATHER");
                break;
            case DlgProgressType.Operateing:
                progressText = UEGlobal.GetString("PROGRESS_OPERATE");
                break;
            case DlgProgressType.Skill:
                progressText = UEGlobal.GetString("PROGRESS_SKILL");
                break;
            case DlgProgressType.UseItem:
                progressText = UEGlobal.GetString("PROGRESS_USEITEM");
                break;
            case DlgProgressType.Transport:
                progressText = UEGlobal.GetString("PROGRESS_TRANSPORT");
                break;
            case DlgProgressType.BackTown:
                progressText = UEGlobal.GetString("PROGRESS_BACKTOWN");
                break;
            case DlgProgressType.CoupleTrans:
                progressText = UEGlobal.GetString("PROGRESS_COUPLE_TRANS");
                break;
            default:
                progressText = UEGlobal.GetString("PROGRESS_DEFAULT");
                break;
        }
        return progressText;
    }

    public void Show(DlgProgressType type, float cur, float max, bool hideIfFull = true, bool froward = true, FullDelegate callback = null)
    {
        // Reuses the existing descriptor of this type, so its earlier progress and callback are
        // replaced. Each call is also logged at error level.
        UEProgressDescriptorBase des = AddDescriptor(type);
        des.Show(cur, max, hideIfFull, froward, callback);
        UEGlobal.GetUIMan().OpenDialog<DlgProgressBar>(false);

        BelraVex.UELogMan.LogError("show Dlgprogress, type=" + type.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
    }

    public void Show(DlgProgressType type, float cur, float max, string title, bool hideIfFull = true, bool froward = true, FullDelegate callback = null)
    {
        UEProgressDescriptorBase des = AddDescriptor(type);
        // Same as the other overload but passes an explicit title and does no logging.
        des.Show(cur, max, title, hideIfFull, froward, callback);
        UEGlobal.GetUIMan().OpenDialog<DlgProgressBar>(false);
    }

    public void Hide(DlgProgressType type)
    {
        // Does nothing for a type that was never shown.
        UEProgressDescriptorBase des = GetDescriptorByType(type);
        if (des != null)
        {
            des.Hide();
        }
    }

    private UEProgressDescriptorBase AddDescriptor(DlgProgressType type)
    {
        UEProgressDescriptorBase des;
        if (!mDescriptors.ContainsKey(type))
        {
            des = new UEProgressDescriptorBase(type);
            mDescriptors[type] = des;
        }
        else
        {
            des = mDescriptors[type];
        }

        return des;
    }

    /// <summary>
    /// Only active descriptors receive the elapsed time. Inactive ones keep their state until shown
    /// again.
    /// </summary>
    public void Tick(float detailTime)
    {
        var iter = mDescriptors.GetEnumerator();
        while (iter.MoveNext())
        {
            UEProgressDescriptorBase dis = iter.Current.Value;
            if (dis != null && dis.IsActive())
            {
                dis.Tick(detailTime);
            }
        }
    }
}
