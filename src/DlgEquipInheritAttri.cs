/*
 * Grid cell that shows one equipment attribute: a description label with its attribute type id, an
 * optional check box and selection highlight, an added-value label that also records whether the
 * attribute is full, and a progress bar that is either set directly or animated through a slider
 * tween. SetCanCheck resets the box to unchecked and hides the highlight; after that,
 * ShowSelectInfo ticks the box only while checking is enabled.
 */
using System;
using UnityEngine;

public class DlgEquipInheritAttri : DlgGridCell
{
    public DlgCheckBox CheckBox;

    public UILabel AttriDescLabel;

    public DlgContainer SelectNode;

    public UISlider Progress;

    public UISprite Foreground;

    public UILabel AddAttribute;

    public UISlider Slider;

    public Transform EffectNode;

    public UEDialog.TweenUISlider Tween;

    // whether this cell is full
    private bool isFull;

    private bool mCanCheck;

    private uint mAttributeType;

    /// <summary>
    /// Turning checking on or off also clears any earlier tick and selection highlight, so a reused
    /// cell starts without stale state.
    /// </summary>
    public void SetCanCheck(bool value)
    {
        mCanCheck = value;
        if (CheckBox != null)
        {
            CheckBox.Show(value);
            CheckBox.SetChecked(false, true);
        }
        if (SelectNode != null)
        {
            SelectNode.Show(false);
        }
    }

    public bool GetCanCheck()
    {
        return mCanCheck;
    }

    // is attribute full 
    public bool GetIsFull()
    {
        return isFull;
    }

    public override void OnSelected(bool isSelected)
    {
        base.OnSelected(isSelected);
    }

    public void ShowSelectInfo(bool isSelected)
    {
        if (SelectNode != null)
        {
            SelectNode.Show(isSelected);
        }
        if (mCanCheck && CheckBox != null)
        {
            CheckBox.SetChecked(isSelected, true);
        }
    }

    /// <summary>
    /// isFull is stored even when AddAttribute is missing, so GetIsFull reflects the last call
    /// whether or not the label exists.
    /// </summary>
    public void ShowAddAttribute(bool show, string addAttri = "", bool full = false)
    {
        if (AddAttribute != null)
        {
            AddAttribute.active = show;
            AddAttribute.text = addAttri;
        }
        isFull = full;
    }

    public void SetAttribute(string desc, uint type)
    {
        if (AttriDescLabel != null)
        {
            AttriDescLabel.text = desc;
        }
        mAttributeType = type;
    }

    /// <summary>
    /// Rewinds the tween before playing, so a second call restarts from the new from value instead
    /// of continuing the previous animation.
    /// </summary>
    public void PlaySliderTween(float from, float to)
    {
        if (Tween != null)
        {
            Tween.from = from;
            Tween.to = to;
            Tween.ResetToBeginning();
            Tween.Play(true);
        }
    }

    /// <summary>
    /// Passing false leaves the tween untouched, and nothing here re-enables a stopped tween.
    /// </summary>
    public void StopTween(bool stop)
    {
        if (Tween != null && stop)
        {
            Tween.enabled = false;
        }
    }

    public void SetAttributeSpriteProgress(float value)
    {
        if (Progress != null)
        {
            Progress.value = value;
        }
    }

    public uint GetAttributeType()
    {
        return mAttributeType;
    }
}
