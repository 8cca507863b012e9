using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One equipment slot of a mount: its quality frame, the equipment in it, a mark while equipment
/// can be put in, and the button that takes it out.
/// </summary>
public class DlgMountEquipSlotItem : DlgGridCell
{
    public UISprite QualitySprite;      // frame of the slot's quality
    public UISprite IconSprite;         // the equipment in the slot
    public GameObject InlayFlag;        // shown while an empty slot can take equipment
    public DlgButton UnlayBtn;
    public string EffectPath;
    public string QualitySpritePre = "mount_slot_quality_";

    private int mIndex;
    private uint mEquipId;
    private Action<int> mUnlayHandler;

    public int SlotIndex
    {
        get { return mIndex; }
    }

    public uint EquipId
    {
        get { return mEquipId; }
    }

    public void PlayEffect()
    {
        if (!string.IsNullOrEmpty(EffectPath))
        {
            UEGlobal.AddUIEffect(EffectPath, transform);
        }
    }

    /// <summary>
    /// The equipment in the slot (0: empty).
    /// </summary>
    public void SetGemId(uint equipId)
    {
        mEquipId = equipId;
        UEIvtrItem item = equipId > 0 ? UEIvtrItem.CreateItem(equipId, 0, 1) : null;
        if (IconSprite != null)
        {
            IconSprite.gameObject.SetActive(item != null);
            if (item != null)
            {
                UEUITools.SetSpriteName(IconSprite, item.GetIconName());
            }
        }
        if (UnlayBtn != null)
        {
            UnlayBtn.Show(equipId > 0);
        }
    }

    public void SetInlayFlag(object canInlay)
    {
        if (InlayFlag != null)
        {
            InlayFlag.SetActive(canInlay is bool && (bool)canInlay && mEquipId == 0);
        }
    }

    public void SetUnlayClickHandler(System.Action<int> unlayHandler)
    {
        mUnlayHandler = unlayHandler;
        if (UnlayBtn != null)
        {
            UnlayBtn.SetOnClickCallback(OnUnlayClick);
        }
    }

    void OnUnlayClick()
    {
        if (mUnlayHandler != null && mEquipId > 0)
        {
            mUnlayHandler(mIndex);
        }
    }

    /// <summary>
    /// The slot's index and quality.
    /// </summary>
    public void Init(int index, int mountID)
    {
        mIndex = index;
        if (QualitySprite != null)
        {
            UEUITools.SetSpriteName(QualitySprite, QualitySpritePre + mountID);
        }
    }
}
