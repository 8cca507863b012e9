/*
 * Drives one purchasable entry in the charge grid. ChargeInit must run first: it finds the
 * days-left label and the first-charge marker among the children, takes the config item at
 * chargeIndex, resolves the welfare activity that item points to, starts an asynchronous texture
 * load and then calls Refresh. Refresh can run again whenever card ownership changes. It decides
 * whether a month-card entry is visible and toggles the bought and unbought objects, the days-left
 * line, the first-charge marker and the price. Release hands the texture back through the same
 * path and callback used to load it.
 */
using UnityEngine;

public class DlgChargeCell : DlgGridCell
{
    /// <summary>
    /// Index into the charge config that ChargeInit uses to pick this cell's item, so it must be
    /// set before ChargeInit runs.
    /// </summary>
    public int chargeIndex;

    public UITexture ChargeTexture;
    public string TexturePath;

    /// <summary>
    /// Config entry for this cell, filled by ChargeInit. It stays null when the charge config is
    /// missing, and Refresh then blanks the cell.
    /// </summary>
    public UEChargeConf.ItemConf _itemData;

    public GameObject LiftCardBuyObj = null;
    public GameObject LiftCardBuyOverObj = null;
    public UISprite GoldCardSprite = null;
    public UISprite DiamondCardSprite = null;

    public UILabel PriceLabel;

    private Transform _firstChargeBonus;
    private UILabel _leftTimeLabel;
    private UIDataActivityAwardTempl mActivityTempl;
    private UEWelfareMan mWelfareMan = null;
    private UEWelfareActivity mActivity = null;

    public void ChargeInit()
    {
        // Two child paths are tried, so the label is found whether or not it sits under a
        // panelnode container. If neither path exists it stays null and all days-left handling is
        // skipped.
        _leftTimeLabel = UEMonoTools.GetComponentInChildrenByName<UILabel>(gameObject, "TimeLeft/Days", false, false);
        if (_leftTimeLabel == null)
        {
            _leftTimeLabel = UEMonoTools.GetComponentInChildrenByName<UILabel>(gameObject, "panelnode/TimeLeft/Days", false, false);
        }
        _firstChargeBonus = UEMonoTools.GetComponentInChildrenByName<Transform>(gameObject, "FirstChargeDouble", false, false);

        mWelfareMan = UEGlobal.GetWelfareMan();
        
		UEChargeConf chargeConf = UEGlobal.GetXmlConfigMan().GetConfig<UEChargeConf>(UEXmlConfigMan.ConfigType.Charge);
		if (chargeConf != null)
		{
			_itemData = chargeConf.GetChargeItemData(chargeIndex);
		}

        if (mWelfareMan != null && _itemData != null)
        {
            // The activity is looked up by the item's activityID and kept only if it is a
            // UEWelfareActivity. When it is null, Refresh skips the card-type handling.
            mActivity = mWelfareMan.GetActivityByID(_itemData.activityID) as UEWelfareActivity;
        }
        if (ChargeTexture != null && !string.IsNullOrEmpty(TexturePath))
        {
            // Loading is asynchronous: TextureLoaded assigns the result later, and Release must
            // pass the same path and callback to undo it.
            UEGlobal.GetUIAsset(TexturePath, TextureLoaded, false);
        }

        Refresh();
    }

    private void TextureLoaded(string path, object obj)
    {
        // The loaded object is used only if it is a Texture. Anything else, or a result that
        // arrives after ChargeTexture is gone, is ignored.
        Texture texture = obj as Texture;
        if (ChargeTexture != null && texture != null)
        {
            ChargeTexture.mainTexture = texture;
        }
    }

    public void Refresh()
    {
        // Without config data or the welfare manager nothing can be shown. The days line and its
        // parent container, the bonus marker and the price are cleared, and the rest is skipped.
        if (_itemData == null || mWelfareMan == null)
        {
            if (_leftTimeLabel != null)
            {
                _leftTimeLabel.text = string.Empty;
                _leftTimeLabel.transform.parent.gameObject.SetActive(false);
            }
            if (_firstChargeBonus != null)
            {
                _firstChargeBonus.gameObject.SetActive(false);
            }
            if (PriceLabel != null)
            {
                PriceLabel.text = string.Empty;
            }

            return;
        }
        if (mActivity != null)
        {
            UEWelfare.WelfareCardType cardType = mActivity.GetCardType();
            if (cardType == UEWelfare.WelfareCardType.SilverMonthCard || 
                cardType == UEWelfare.WelfareCardType.GoldMonthCard ||
                cardType == UEWelfare.WelfareCardType.DiamondMonthCard)
            {

                // Only one month-card tier is offered at a time, chosen from the highest card
                // owned. A diamond or gold card offers diamond, silver offers gold, and no card
                // offers silver. Example: a player with only a gold card sees the diamond cell,
                // while the silver and gold cells are hidden and return below.
                bool showCard = false;
                if (mWelfareMan.HasWelfareCard(UEWelfare.WelfareCardType.DiamondMonthCard))
                {
                    if (cardType == UEWelfare.WelfareCardType.DiamondMonthCard)
                    {
                        showCard = true;
                    }
                }
                else if (mWelfareMan.HasWelfareCard(UEWelfare.WelfareCardType.GoldMonthCard))
                {
                    if (cardType == UEWelfare.WelfareCardType.DiamondMonthCard)
                    {
                        showCard = true;
                    }
                }
                else if (mWelfareMan.HasWelfareCard(UEWelfare.WelfareCardType.SilverMonthCard))
                {
                    if (cardType == UEWelfare.WelfareCardType.GoldMonthCard)
                    {
                        showCard = true;
                    }
                }
                else
                {
                    if (cardType == UEWelfare.WelfareCardType.SilverMonthCard)
                    {
                        showCard = true;
                    }
                }
                // Show is called only when visibility actually changes.
                if (showCard != IsShow())
                {
                    Show(showCard);
                }
                // A hidden month-card cell skips every remaining update, including days, bonus
                // marker and price.
                if (!showCard)
                {
                    return;
                }
            }

            // The lifetime card, and the diamond card below, swap the buy object for the
            // bought-over object once the player owns that card.
            if (cardType == UEWelfare.WelfareCardType.LifeTimeCard)
            {
                bool hasGetLifeCard = mWelfareMan.HasWelfareCard(UEWelfare.WelfareCardType.LifeTimeCard);
                if (mActivity.GetCardType() == UEWelfare.WelfareCardType.LifeTimeCard)
                {
                    if (LiftCardBuyObj != null)
                    {
                        LiftCardBuyObj.SetActive(!hasGetLifeCard);
                    }
                    if (LiftCardBuyOverObj != null)
                    {
                        LiftCardBuyOverObj.SetActive(hasGetLifeCard);
                    }
                }
            }

            if (cardType == UEWelfare.WelfareCardType.DiamondMonthCard)
            {
                bool hasDiamondCard = mWelfareMan.HasWelfareCard(UEWelfare.WelfareCardType.DiamondMonthCard);

                if (mActivity.GetCardType() == UEWelfare.WelfareCardType.DiamondMonthCard)
                {
                    if(LiftCardBuyObj != null)
                    {
                        LiftCardBuyObj.SetActive(!hasDiamondCard);
                    }

                    if (LiftCardBuyOverObj != null)
                    {
                        LiftCardBuyOverObj.SetActive(hasDiamondCard);
                    }
                }
            }
        }

        if (_leftTimeLabel != null)
        {
            if (mWelfareMan != null)
            {
                UEWelfare.WelfareCardType cardType = mActivity.GetCardType();
                // A special month card the player owns overrides this cell's own card type. The
                // days line then reports the owned card's remaining time rather than the one on
                // offer.
                UEWelfare.WelfareCardType hasSpCard = mWelfareMan.GetSpecialMonthCardOwned();
                if (hasSpCard != UEWelfare.WelfareCardType.Invalid)
                {
                    cardType = hasSpCard;
                }
                UEWelfareActivity activity = UEGlobal.GetWelfareMan().GetActivityByMonthCardType(cardType);
                // Days are shown only while that card's activity is in the Doing state and reports
                // zero or more days left. Otherwise the label and its parent container are hidden.
                if (activity != null && activity.GetState() == UEWelfareBase.ActivityState.Doing)
                {
                    int leftDays = activity.GetCardLeftDays();
                    if (leftDays < 0)
                    {
                        _leftTimeLabel.text = string.Empty;
                        _leftTimeLabel.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        _leftTimeLabel.transform.parent.gameObject.SetActive(true);
                        string day = string.Format(UEGlobal.GetString("CHARGE_LEFT_TIME"), leftDays.ToString());
                        // The text is assigned only when it differs, so repeated refreshes with
                        // the same count leave the label untouched.
                        if (!_leftTimeLabel.text.Equals(day))
                        {
                            _leftTimeLabel.text = day;
                        }
                        // Only an owned gold or diamond special card switches the badge sprites.
                        // In every other case the sprites keep whatever state they already had.
                        if (hasSpCard == UEWelfare.WelfareCardType.GoldMonthCard)
                        {
                            if (GoldCardSprite != null)
                            {
                                GoldCardSprite.enabled = true;
                            }
                            if (DiamondCardSprite != null)
                            {
                                DiamondCardSprite.enabled = false;
                            }
                        }
                        if (hasSpCard == UEWelfare.WelfareCardType.DiamondMonthCard)
                        {
                            if (GoldCardSprite != null)
                            {
                                GoldCardSprite.enabled = false;
                            }
                            if (DiamondCardSprite != null)
                            {
                                DiamondCardSprite.enabled = true;
                            }
                        }
                    }
                }
                else
                {
                    _leftTimeLabel.text = string.Empty;
                    _leftTimeLabel.transform.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                _leftTimeLabel.text = string.Empty;
                _leftTimeLabel.transform.parent.gameObject.SetActive(false);
            }
        }

        if (_firstChargeBonus != null)
        {
            if (mWelfareMan != null)
            {
                // The marker stays visible until the item's activity reports that all awards were
                // taken. If the activity lookup fails, the marker is still shown.
                UEWelfareActivity activity = mWelfareMan.GetActivityByID(_itemData.activityID) as UEWelfareActivity;
                if (activity != null && activity.HasGetAllAwards())
                {
                    _firstChargeBonus.gameObject.SetActive(false);
                }
                else
                {
                    _firstChargeBonus.gameObject.SetActive(true);
                }
            }
            else
            {
                _firstChargeBonus.gameObject.SetActive(false);
            }
        }

        if (PriceLabel != null)
        {
            // The price text is rebuilt on every refresh from the CHARGE_PRICE format and the
            // item's itemPrice.
            PriceLabel.text = string.Format(UEGlobal.GetString("CHARGE_PRICE"), _itemData.itemPrice);
        }
    }

    public void Release()
    {
        // Mirrors the load in ChargeInit: the texture reference is dropped before the asset is
        // released with the same path and callback.
        if (ChargeTexture != null && !string.IsNullOrEmpty(TexturePath))
        {
            ChargeTexture.mainTexture = null;
            UEUITools.ReleaseAsset(TexturePath, TextureLoaded, true);
        }
    }
    /// <summary>
    /// Returns the activity resolved in ChargeInit. It is null before ChargeInit runs or when the
    /// item has no matching UEWelfareActivity.
    /// </summary>
    public UEWelfareActivity GetActivity()
    {
        return mActivity;
    }
}
