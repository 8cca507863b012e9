/*
 * Drives one item cell's widgets from an inventory item and a slot state. The slot form of SetItem
 * records the index, state and item; empty and locked slots hide the item parts (locked also shows
 * the lock), and occupied slots go through SetItemContent. SetItemContent turns everything on,
 * then sets name, icon, quality colours, suite glow, counts, bind, reinforce, freeze, level and
 * star sprites and tags, hiding what does not apply. Quality effects load asynchronously.
 * mLastItemQuality records the last quality requested, so a late callback for a replaced quality
 * destroys its own effect.
 */
using System;
using UnityEngine;

public class DlgInventoryItem : MonoBehaviour
{
    public enum State
    {
        Occupied,
        Empty,
        Locked,
    }

    public UISprite _icon;
    public UISprite _iconBg;
    public UISprite _frame;
    public UISprite _defaultIcon;
    public UISprite _bindLock;
    public UISprite _levelSp;
    public UISprite StarLvSp;
    public UILabel _nameLabel;
    public UILabel _countLabel;
    public UILabel _reinforce;
    public UISprite ReinforceBg;
    public GameObject _freeze;
    public UILabel TotalNumLabel;

    public UEIvtrItem IvtrItem;

    public GameObject EffectRoot;
    public GameObject OrangeRoot;
    public GameObject PurpleRoot;
    public GameObject NewGetTag;    // 新获得物品的tag
    public GameObject BetterFPTag; //本职业下比身上装备更好
    public GameObject CanNotPutTag; // 不能穿戴提示（材料，等级等）
    /// <summary>
    /// When true, a count of 1 or less hides the count label; when false, the label stays active
    /// with blank text.
    /// </summary>
    public bool ActiveCountLabelIfOne = false;

    /// <summary>
    /// mEffect is the effect currently attached; mLastItemQuality is the quality last requested,
    /// with 0 meaning none.
    /// </summary>
    private UIEffect mEffect;
    private int mLastItemQuality = 0;
    /// <summary>
    /// GetEffectPath picks one of these by quality; other qualities give a null path.
    /// </summary>
    private const string ORANGE_EFFECTPATH = "Effect&UI&Prefabs&UI_Orange_Effect";
    private const string PURPLE_EFFECTPATH = "Effect&UI&Prefabs&UI_Purple_Effect";
    private const string RED_EFFECTPATH = "Effect&UI&Prefabs&UI_Hong_Effect";
    private const string PINK_EFFECTPATH = "Effect&UI&Prefabs&UI_Fen_Effect";

    public GameObject _lock;

    public State IvtrSlotState
    {
        get;
        set;
    }

    /// <summary>
    /// Absolute pack slot given by the slot form of SetItem; the other overloads leave it
    /// unchanged.
    /// </summary>
    public int PackIndex = -1;

    private UIEffectNode mEffectNode;

    void Start()
    {
        if (EffectRoot != null)
        {
            // Cached once for ResetEffectDepth.
            mEffectNode = EffectRoot.GetComponent<UIEffectNode>();
        }
    }

    /// <summary>
    /// Applies a quality's colour to the name, frame and reinforce background, and requests its
    /// effect, without needing an item.
    /// </summary>
    public virtual void ShowFakeQuality(int Quality)
    {
        AddQualityEffect(Quality);

        if (_nameLabel != null)
        {
            _nameLabel.color = UEUtility.GetQualityColor32(Quality);
        }
        if (this._frame != null)
        {
            this._frame.color = UEUtility.GetQualityColor32(Quality);
        }
        if (this.ReinforceBg != null)
        {
            this.ReinforceBg.color = UEUtility.GetQualityColor32(Quality);
        }
    }

    public void SetItem(int packIndex, State st, UEIvtrItem item = null)
    {
        PackIndex = packIndex;
        IvtrSlotState = st;
        IvtrItem = item;

        // Hidden first so that only the Locked case turns it back on.
        if (_lock != null)
        {
            _lock.SetActive(false);
        }

        switch (st)
        {
            case State.Empty:
                this.ShowItem(false);
                break;
            case State.Locked:
                this.ShowItem(false);
                if (_lock != null)
                {
                    _lock.SetActive(true);
                }
                break;
            case State.Occupied:
                SetItemContent();
                break;
        }
    }

    /// <summary>
    /// Looks the item up by template id and keeps the item's own count.
    /// </summary>
    public void SetItem(uint tid)
    {
        SetItem(UEDataUtil.GetIvrtInfo(tid), -1);
    }

    /// <summary>
    /// Sets only the item, not PackIndex or IvtrSlotState. A count other than -1 overrides the
    /// item's count after SetItemContent.
    /// </summary>
    public void SetItem(UEIvtrItem item, int count = -1)
    {
        IvtrItem = item;
        if (_lock != null)
        {
            _lock.SetActive(false);
        }

        SetItemContent();

        if (count != -1)
        {
            SetItemCount(count);
        }
    }

    /// <summary>
    /// Toggles every item part together. The default icon is the inverse, and the icon background
    /// dims to 0.4 alpha instead of hiding.
    /// </summary>
    protected virtual void ShowItem(bool isShow)
    {
        if (this._bindLock != null)
        {
            this._bindLock.gameObject.SetActive(isShow);
        }
        if (this._freeze != null)
        {
            this._freeze.SetActive(isShow);
        }

        if (this._defaultIcon != null)
        {
            this._defaultIcon.gameObject.SetActive(!isShow);
        }

        if (this._icon != null)
        {
            this._icon.gameObject.SetActive(isShow);
        }

        if (this._iconBg != null)
        {
            if (isShow)
            {
                this._iconBg.alpha = 1f;
            }
            else
            {
                this._iconBg.alpha = 0.4f;
            }
        }

        if (this._countLabel != null)
        {
            this._countLabel.gameObject.SetActive(isShow);
        }
        if (this._frame != null)
        {
            this._frame.gameObject.SetActive(isShow);
        }
        if (this._nameLabel != null)
        {
            this._nameLabel.gameObject.SetActive(isShow);
        }

        if (this._reinforce != null)
        {
            this._reinforce.gameObject.SetActive(isShow);
        }

        if (this._levelSp != null)
        {
            this._levelSp.gameObject.SetActive(isShow);
        }

        if (this.StarLvSp != null)
        {
            this.StarLvSp.gameObject.SetActive(isShow);
        }

        if (this.TotalNumLabel != null)
        {
            this.TotalNumLabel.gameObject.SetActive(isShow);
        }

        if (this.EffectRoot != null)
        {
            EffectRoot.SetActive(isShow);
        }

        // The suite roots are only turned off here; SetItemContent decides when they show.
        if (this.OrangeRoot != null && !isShow)
        {
            OrangeRoot.SetActive(false);
        }
        if (this.PurpleRoot != null && !isShow)
        {
            PurpleRoot.SetActive(false);
        }

        if (this.NewGetTag != null)
        {
            NewGetTag.SetActive(isShow);
        }

        if (this.BetterFPTag != null)
        {
            BetterFPTag.SetActive(isShow);
        }

        if (this.CanNotPutTag != null)
        {
            CanNotPutTag.SetActive(isShow);
        }

    }

    /// <summary>
    /// The better tag shows only for equipment that UIUtility judges better than what is worn. The
    /// new tag follows ShowNewTag, which DlgInventory clears when a cell is selected.
    /// </summary>
    public void ReFreshFlag()
    {
        if (this.BetterFPTag != null)
        {
            if (IvtrItem.IsEquipment())
            {
                bool bBetter = UIUtility.IsEquipBetter((UEIvtrEquip)IvtrItem);
                BetterFPTag.SetActive(bBetter);
            }
            else
            {
                BetterFPTag.SetActive(false);
            }
        }

        if (this.NewGetTag != null)
        {
            NewGetTag.SetActive(IvtrItem.ShowNewTag);
        }
    }

    protected virtual void SetItemContent()
    {
        if (IvtrItem != null)
        {
            // Turns every part on first; the steps below switch off whatever does not apply to
            // this item.
            ShowItem(true);

            if (_nameLabel != null)
            {
                _nameLabel.text = IvtrItem.Name;
                UIUtility.AppendDebugID(_nameLabel, IvtrItem.Tid);
                _nameLabel.color = UEUtility.GetQualityColor32(IvtrItem.Quality);
            }

            if (_icon != null)
            {
                UEUITools.SetSpriteName(_icon, IvtrItem.GetIconName());
            }

            ShowFakeQuality(IvtrItem.Quality);

            if (IvtrItem is UEIvtrEquip)
            {
                UEIvtrEquip equip = IvtrItem as UEIvtrEquip;
                if (OrangeRoot != null)
                {
                    // The suite glow shows only for orange or purple equipment with ShowSuiteFlag
                    // set.
                    if (equip != null && equip.Quality == (int)ITEM_QUALITY.IQ_ORANGE && equip.ShowSuiteFlag)
                    {
                        OrangeRoot.SetActive(true);
                    }
                    else
                    {
                        OrangeRoot.SetActive(false);
                    }
                }
                if (PurpleRoot != null)
                {
                    if (equip != null && equip.Quality == (int)ITEM_QUALITY.IQ_PURPLE && equip.ShowSuiteFlag)
                    {
                        PurpleRoot.SetActive(true);
                    }
                    else
                    {
                        PurpleRoot.SetActive(false);
                    }
                }
                if (CanNotPutTag != null)
                {
                    if (equip != null)
                    {
                        // The tag shows when the equipment cannot be put on.
                        CanNotPutTag.SetActive(!equip.CanEquipPutOnBase(true));
                    }
                    else
                    {
                        CanNotPutTag.SetActive(false);
                    }
                }
            }
            else
            {
                if (OrangeRoot != null)
                {
                    OrangeRoot.SetActive(false);
                }
                if (PurpleRoot != null)
                {
                    PurpleRoot.SetActive(false);
                }
                if (CanNotPutTag != null)
                {
                    CanNotPutTag.SetActive(false);
                }
            }

            SetItemCount(IvtrItem.Count);

            if (TotalNumLabel != null)
            {
                // Shows the host pack set's count for this template id, or "0" when there is no
                // pack set.
                TotalNumLabel.text = (UEGlobal.GetHostPackSet() != null) ? UEGlobal.GetHostPackSet().GetItemNum(IvtrItem.Tid, true).ToString() : "0";
            }

            if (_bindLock != null)
            {
                _bindLock.gameObject.SetActive(IvtrItem.IsBind());
            }

            UEIvtrEquip equipIvt = IvtrItem as UEIvtrEquip;
            // Equipment with reinforce level above 0 shows "+N" with its background. Servant
            // equipment shows "+N" and leaves the background as it was. Anything else gets blank
            // text and the background hidden.
            if (equipIvt != null && equipIvt.EquipProp.reinforceLv > 0)
            {
                if (_reinforce != null)
                {
                    _reinforce.text = "+" + equipIvt.EquipProp.reinforceLv.ToString();
                }

                if (ReinforceBg != null)
                {
                    this.ReinforceBg.gameObject.SetActive(true);
                }
            }
            else if (IvtrItem is UEIvtrServantEquip)
            {
                if (_reinforce != null)
                {
                    this._reinforce.text = "+" + (IvtrItem as UEIvtrServantEquip).ReinforceLv;
                }
            }
            else
            {
                if (_reinforce != null)
                {
                    _reinforce.text = string.Empty;
                }

                if (ReinforceBg != null)
                {
                    ReinforceBg.gameObject.SetActive(false);
                }
            }

            if (_freeze != null)
            {
                _freeze.SetActive(IvtrItem.Frozen);
            }

            if (_levelSp != null)
            {
                uint spId = IvtrItem.GetLevelPathId();
                // A sprite id of 0 means no level sprite, so the sprite is hidden.
                if (spId != 0)
                {
                    UEUITools.SetSpriteName(_levelSp, UIUtility.GetSpNameById(spId));
                    _levelSp.gameObject.SetActive(true);
                }
                else
                {
                    _levelSp.gameObject.SetActive(false);
                }
            }

            if (StarLvSp != null)
            {
                uint spId = IvtrItem.GetStarPathId();
                // Same rule as the level sprite: id 0 hides the star sprite.
                if (spId != 0)
                {
                    UEUITools.SetSpriteName(StarLvSp, UIUtility.GetSpNameById(spId));
                    StarLvSp.gameObject.SetActive(true);
                }
                else
                {
                    StarLvSp.gameObject.SetActive(false);
                }
            }

            ReFreshFlag();

        }
        else
        {
            // With no item, the effect is dropped and the quality reset to 0 so the next item
            // requests its effect again.
            ShowItem(false);
            DestroyQualityEffect();
            mLastItemQuality = 0;
        }
    }

    public void AddQualityEffect(int quality)
    {
        // Does nothing when the quality has not changed; otherwise the current effect is destroyed
        // before loading a new one.
        if (quality != mLastItemQuality)
        {
            DestroyQualityEffect();

            if (mEffect == null)
            {
                if (EffectRoot != null)
                {
                    // Recorded before the asynchronous load so the callback can tell whether this
                    // request is still the latest. It is not updated when EffectRoot is missing.
                    mLastItemQuality = quality;
                    UEGlobal.AddUIEffect(GetEffectPath(), EffectRoot.transform, (UIEffect effect) =>
                    {
                        // The lambda captures this call's quality. If the cell has moved on to
                        // another quality, the loaded effect is destroyed instead of kept.
                        if (quality != mLastItemQuality)
                        {
                            if (effect != null)
                            {
                                effect.Destory();
                            }
                            return;
                        }
                        AddEffectCallBack(effect);
                    });
                }
            }

        }
    }

    private void DestroyQualityEffect()
    {
        if (mEffect != null)
        {
            mEffect.Destory();
            mEffect = null;
        }
    }

    private string GetEffectPath()
    {
        string effectPath = null;

        switch (mLastItemQuality)
        {
            case (int)ITEM_QUALITY.IQ_PURPLE:
                effectPath = PURPLE_EFFECTPATH;
                break;
            case (int)ITEM_QUALITY.IQ_ORANGE:
                effectPath = ORANGE_EFFECTPATH;
                break;
            case (int)ITEM_QUALITY.IQ_RED:
                effectPath = RED_EFFECTPATH;
                break;
            case (int)ITEM_QUALITY.IQ_PINK:
                effectPath = PINK_EFFECTPATH;
                break;
            default:
                break;
        }

        return effectPath;
    }

    private void AddEffectCallBack(UIEffect effect)
    {
        // Destroys any different effect already held before keeping the new one.
        if (mEffect != null && mEffect != effect)
        {
            mEffect.Destory();
        }
        mEffect = effect;
    }

    private void ResetEffectDepth()
    {
        if (mEffectNode != null)
        {
            mEffectNode.ResetRenderQueue(false);
        }
    }

    private void SetItemCount(int count)
    {
        if (_countLabel != null)
        {
            // Counts above 1 show, e.g. 5 gives "5"; 1 or less follows ActiveCountLabelIfOne.
            if (count > 1)
            {
                this._countLabel.gameObject.SetActive(true);
                _countLabel.text = count.ToString();
            }
            else
            {
                if (ActiveCountLabelIfOne)
                {
                    this._countLabel.gameObject.SetActive(false);
                }
                else
                {
                    _countLabel.text = string.Empty;
                }
            }
        }
    }
}
