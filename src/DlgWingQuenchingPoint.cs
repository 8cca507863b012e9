/*
 * Drives one quenching point of a wing. Init binds it to the owning refinement and its index and
 * hooks the button, so a click hands that index back to the owner. SetPointEffect unlocks the
 * point, records its element, picks the sprite and requests the element's effect.
 * SetPointLock(true) drops the effect and resets the element. The effect object comes back through
 * a callback and is held in mEffect, so RemoveEffect can destroy it when the point changes or
 * locks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One quenching (carving) point on a wing in DlgWingRefinement: locked, the next one to open
/// (its tween plays), or carved with an element whose effect it shows. A click opens it in the
/// refinement.
/// </summary>
public class DlgWingQuenchingPoint : DlgChild
{
    public UISprite AttrSprite;
    public GameObject LockNode;
    public DlgButton PointBtn;
    public string AttrSpritePre = "wing_quenching_point_";
    /// <summary>
    /// The effect path is this prefix followed by the element's enum number; an empty prefix turns
    /// effects off for every element.
    /// </summary>
    public string EffectPathPre;        // + the element's number
    public int TweenGroup = 1;

    private DlgWingRefinement mOwner;
    private int mIndex;
    /// <summary>
    /// Set only by the AddUIEffect callback and cleared by RemoveEffect; null while no effect is
    /// held.
    /// </summary>
    private UIEffect mEffect;

    public int PointIndex
    {
        get { return mIndex; }
    }

    public QuenchingPointAttr Attr { get; private set; }

    public bool IsLocked { get; private set; }

    public void SetPointEffect(QuenchingPointAttr attr)
    {
        // Destroys the effect of the previous element before the new element is recorded and its
        // effect requested.
        RemoveEffect();
        Attr = attr;
        // Unlocking leaves Attr as just set; only a locked point is reset to None.
        SetPointLock(false);
        if (AttrSprite != null)
        {
            // The sprite name is the prefix plus the element's number, e.g.
            // "wing_quenching_point_" + 2 gives "wing_quenching_point_2" with the default prefix.
            UEUITools.SetSpriteName(AttrSprite, AttrSpritePre + (int)attr);
        }
        // None gets the sprite but no effect.
        if (!string.IsNullOrEmpty(EffectPathPre) && attr != QuenchingPointAttr.None)
        {
            UEGlobal.AddUIEffect(EffectPathPre + (int)attr, transform, effect => { mEffect = effect; });
        }
    }

    public void StopTween()
    {
        UEUITools.ResetTween(gameObject, TweenGroup, true, true);
    }

    public void SetPointLock(bool locked = true)
    {
        IsLocked = locked;
        if (LockNode != null)
        {
            LockNode.SetActive(locked);
        }
        if (locked)
        {
            RemoveEffect();
            // Attr is reset whenever the point locks, so a locked point always reports None.
            Attr = QuenchingPointAttr.None;
        }
    }

    public void PlayTween()
    {
        UEUITools.PlayTween(gameObject, TweenGroup, true);
    }

    public void RemoveEffect()
    {
        if (mEffect != null)
        {
            mEffect.Destory();
            mEffect = null;
        }
    }

    public void Init(DlgWingRefinement owner, int index)
    {
        mOwner = owner;
        mIndex = index;
        if (PointBtn != null)
        {
            PointBtn.SetOnClickCallback(OnPointClick);
        }
    }

    void OnPointClick()
    {
        if (mOwner != null)
        {
            mOwner.OnQuenchingPointClick(mIndex);
        }
    }
}
