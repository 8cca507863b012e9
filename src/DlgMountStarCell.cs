/*
 * Shows one stage attribute of a mount. For an active attribute it shows stars and value, and for
 * a closed one it shows the opening stage and a lock. The cell keeps at most one star effect at a
 * time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One attribute of a mount's stage: its stars and value, or the stage that opens it.
/// </summary>
public class DlgMountStarCell : DlgGridCell
{
    public MountStarCell Data;

    public UILabel StarLabel;
    public UILabel ValueLabel;
    public UILabel OpenLabel;       // the stage that opens a closed attribute
    public GameObject LockNode;
    public string StarEffectPath;

    private UIEffect mEffect;

    public void FreeEffect()
    {
        if (mEffect != null)
        {
            mEffect.Destory();
            mEffect = null;
        }
    }

    public void FireStarEffect()
    {
        // The running effect is freed first. The new one is stored only when AddUIEffect hands it
        // back through the callback.
        FreeEffect();
        if (!string.IsNullOrEmpty(StarEffectPath))
        {
            UEGlobal.AddUIEffect(StarEffectPath, transform, effect => { mEffect = effect; });
        }
    }

    public void Init(int index, MountStarCell data)
    {
        Data = data;
        bool active = data != null && data.isActive;
        if (StarLabel != null)
        {
            // An attribute with 3 stars shows "3/" followed by MOUNT_STAR_MAX.
            StarLabel.text = active ? data.star + "/" + UEConfig.MOUNT_STAR_MAX : string.Empty;
        }
        if (ValueLabel != null)
        {
            // A value of 120 with addvalue 30 shows "120+30". An inactive attribute or one with no
            // bonus shows just the value, and null data shows blank.
            ValueLabel.text = data == null ? string.Empty : active && data.addvalue > 0 ? data.value + "+" + data.addvalue : data.value.ToString();
        }
        if (OpenLabel != null)
        {
            OpenLabel.text = data != null && !active ? data.openLevel.ToString() : string.Empty;
        }
        if (LockNode != null)
        {
            LockNode.SetActive(data != null && !active);
        }
    }
}
