/*
 * Runs the rename dialog. OnInit wires the buttons, caps the input at the district's name length
 * and loads the top background if none is set. It then calls updateView, which shows either the
 * rename-card cost or the cash cost, depending on whether the player holds at least one rename
 * item. Pressing OK runs OnClickOK, which validates the name. RenameCostJuagement then chooses
 * card or cash and opens a Yes/No box that carries the name. BuyCallback checks the name and
 * resources again before it sends the rename command. OnClose clears the texture and releases it
 * with the same path and callback that loaded it.
 */
using UnityEngine;
using System;

public class DlgChangeName:DlgPanel
{
	public UIInput _newName;
    public DlgButton _btnOK;
    public DlgButton _randomName;

    public GameObject card;
    public UILabel    cardNum;
    public DlgInventoryItem carditem;
	public DlgButton cardBtn;

    public GameObject gold;
    public UILabel goldNum;
    public UISprite goldSprite;

    public UITexture TopBg;
    /// <summary>
    /// The same string is the load key in OnInit and the release key in OnClose, so both calls
    /// always use matching values.
    /// </summary>
    public string TopBgPath = "Interface&Atlas&Textures&Texture_BG&Rename_Bg";

    /// <summary>
    /// Number of cards needed; cardNum shows it as "needed/have", for example "1/3".
    /// </summary>
    private const int CARDCOST = 1; ///1个改名卡功能

    public override void OnInit()
    {
        base.OnInit();

        if (_btnOK != null)
        {
            _btnOK.SetOnClickCallback(OnClickOK);
        }

        if (_newName != null)
        {
            // The same limit is enforced again in OnClickOK and BuyCallback, so the typed and the
            // validated length stay consistent.
            _newName.characterLimit = UEDistrictConf.GetMaxNameLen();
        }

        if (_randomName != null)
        {
            // When random names are disabled the button is hidden, not just left without a
            // handler.
            if (UEDistrictConf.IsEnableRadomName())
            {
                _randomName.SetOnClickCallback(OnCommandRandomName);
            }
            else
            {
                _randomName.gameObject.SetActive(false);
            }
        }

		if (cardBtn != null)
        {
            cardBtn.SetOnClickCallback(ItemBtnOnClick);
        }
        if (carditem != null)
        {
            SPECIAL_ID_CONFIG tempconfig = UEDataUtil.GetSpecialIDConfig();
            if (tempconfig != null)
            {
                carditem.SetItem((uint)tempconfig.rename_role_item_tid);
            }
        }
        // The load is requested only when no texture is assigned yet, so a panel that still holds
        // its texture skips it.
        if (null != TopBg && null == TopBg.mainTexture) 
        {
            UEGlobal.GetUIAsset( TopBgPath, new Action<string, object>( MapTextureLoaded ), false);
        }

        updateView();
    }

    /// <summary>
    /// haveNum stays 0 when the config or pack set is missing. The method returns true for a count
    /// of 1 or more: 3 cards gives haveNum 3 and true, while a missing config gives false.
    /// </summary>
    public bool CheckItemEnough(out int haveNum)
    {
        haveNum = 0;

        SPECIAL_ID_CONFIG tempconfig = UEDataUtil.GetSpecialIDConfig();
        if(tempconfig != null)
        {
            haveNum = (UEGlobal.GetHostPackSet() == null)?0:UEGlobal.GetHostPackSet().GetItemNum((uint)tempconfig.rename_role_item_tid, true);
            return haveNum >= 1? true : false;
        }

        return false;
    }

    public void updateView()
    {
        SPECIAL_ID_CONFIG tempconfig = UEDataUtil.GetSpecialIDConfig();

        if (tempconfig != null)
        {
            int having;
            // card and gold are toggled opposite to each other, so exactly one cost block is
            // visible.
            bool enough = CheckItemEnough(out having);

            if (card != null)
            {
                card.SetActive(enough);
            }
            if(gold != null)
            {
                gold.SetActive(!enough);
            }


            if (cardNum != null)
            {
                cardNum.color = enough ? Color.white : Color.red;
                // With no cards this reads "1/0" in red.
                cardNum.text = CARDCOST + "/" + having;
            }


            UEHostTreasure treasure = UEGlobal.GetHostTreasure();
            if (treasure != null)
            {
                if (goldSprite != null)
                {
                    UEUITools.SetSpriteName(goldSprite, "common_ico_diamond_gold");
                }

                if (goldNum != null)
                {
                    long remain = 0;

                    // The CheckCash result only colours the label; the text shows the required
                    // cash over the player's current cash string.
                    goldNum.color = treasure.CheckCash(tempconfig.rename_role_cash, ref remain, false, false) ? Color.white : Color.red;
                    goldNum.text = tempconfig.rename_role_cash.ToString() + "/" + treasure.GetCashStr();
                }

            }

        }
    }

	private void ItemBtnOnClick()
    {
        SPECIAL_ID_CONFIG tempconfig = UEDataUtil.GetSpecialIDConfig();
        
        if(tempconfig != null)
        {
            UIUtility.ShowIvtrItemHover((uint)tempconfig.rename_role_item_tid, DlgEquipHover.From.Other);
        }
    }

    private void OnCommandRandomName()
    {
        if(_newName != null)
        {
            string name = UIRandomname.GetRandomName();
            _newName.value = name;
        }
    }

    void OnClickOK()
    {
        if (_newName != null)
        {
            // Newlines are stripped and written back, so the input shows exactly the string being
            // validated.
            _newName.value = UEUITools.RemoveNewLine( _newName.value);
            string name = _newName.value;

            if (string.IsNullOrEmpty(name))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("EMPTY_NAME"), DlgTipMan.MessageType.ERROR);
                return;
            }

            // A label printed at almost zero width means the name renders as nothing visible, even
            // though the string is not empty.
            if ( (_newName.label != null)
                && ( _newName.label.printedSize.x <= 0.01f))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("INVALID_NAME_INVISIBLE"), DlgTipMan.MessageType.ERROR);
                return;
            }

            // Length counts C# chars, so a single-character name is rejected.
            if (name.Length <= 1)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TOLITTLE_NAME"), DlgTipMan.MessageType.ERROR);
                return;
            }

            if (name.Length > UEDistrictConf.GetMaxNameLen())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TOLONG_NAME"), DlgTipMan.MessageType.ERROR);
                return;
            }

            // CheckNameBadWords returns true when the name passes, so a false result rejects it.
            if (!UEGlobal.CheckNameBadWords(name))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("INVALID_NAME"), DlgTipMan.MessageType.ERROR);
                return;
            }

            RenameCostJuagement();
        }
    }

    private void RenameCostJuagement()
    {
        // The name is captured now and passed to the message box as its info argument. BuyCallback
        // therefore receives this exact string, even if the input changes while the box is open.
        string newName = UEUITools.RemoveNewLine(_newName.value);

        SPECIAL_ID_CONFIG tempconfig = UEDataUtil.GetSpecialIDConfig();
        if(tempconfig != null)
        {   
            int having;

            // A rename card takes precedence: when one is held, cash is not checked and the card
            // message is shown.
            if (CheckItemEnough(out having))
            {
                string msg = string.Format(UEGlobal.GetString("RENAME_UES_ITEM"), CARDCOST);

                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, msg, string.Empty, new DlgMsgBox.DelegateMsgBox(BuyCallback), newName);
            }
            else
            {
                UEHostTreasure treasure = UEGlobal.GetHostTreasure();
                if (treasure != null)
                {

                    long price = tempconfig.rename_role_cash;
                    long remain = 0;
                    if (treasure.CheckCash(price, ref remain, false, true))
                    {
                        string msg = string.Format(UEGlobal.GetString("RENAME_UES_BINDCASH"), price);
                        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, msg, string.Empty, new DlgMsgBox.DelegateMsgBox(BuyCallback), newName);
                    }
                    else
                    {
                        // Without enough cash no confirmation box opens; the player only sees this
                        // notice.
                        UEGlobal.ShowNotify(UEGlobal.GetString("RENAME_ERROR_NOT_ENOUGH"), DlgTipMan.MessageType.ERROR);
                    }
                    return;
                }
            }
        }
        
    }

    /// <summary>
    /// The name arrives as the first info argument. Item count and cash are read again here, not
    /// taken from when the box opened. Both resource paths send the same rename command with the
    /// same arguments.
    /// </summary>
    public void BuyCallback(DlgMsgBox.MB_BUTTON btn, object newName = null, object info2 = null, object info3 = null)
    {
        if(btn == DlgMsgBox.MB_BUTTON.OK)
        {
            // These are the same checks as OnClickOK, except the invisible-width check, which
            // needs the live label.
            if ((newName as string) == string.Empty)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("EMPTY_NAME"), DlgTipMan.MessageType.ERROR);
            } 
            else if ((newName as string).Length <= 1)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TOLITTLE_NAME"), DlgTipMan.MessageType.ERROR);
            } 
            else if ((newName as string).Length > UEDistrictConf.GetMaxNameLen())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TOLONG_NAME"), DlgTipMan.MessageType.ERROR);
            }
            else if (!UEGlobal.CheckNameBadWords((newName as string)))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("INVALID_NAME"), DlgTipMan.MessageType.ERROR);
            }
            else
            {
                SPECIAL_ID_CONFIG tempconfig = UEDataUtil.GetSpecialIDConfig();
                if (tempconfig != null)
                {
                    int having;

                    if (CheckItemEnough(out having))
                    {
                        UEC2SCmd.UEGSC2SRename((newName as string), false);
                    }
                    else
                    {
                        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
                        if (treasure != null)
                        {

                            long price = tempconfig.rename_role_cash;
                            long remain = 0;
                            if (treasure.CheckCash(price, ref remain, false, true))
                            {
                                UEC2SCmd.UEGSC2SRename((newName as string), false);
                            }
                            else
                            {
                                UEGlobal.ShowNotify(UEGlobal.GetString("RENAME_ERROR_NOT_ENOUGH"), DlgTipMan.MessageType.ERROR);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The texture is cleared before the release so the UITexture no longer refers to the released
    /// asset.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();

        if (TopBg != null)
        {
            TopBg.mainTexture = null;
            UEUITools.ReleaseAsset(TopBgPath, new Action<string, object>(MapTextureLoaded), true);
        }
    }

    private void MapTextureLoaded(string str, object obj)
    {
        // A null result leaves the current texture as it is; a non-Texture object becomes null
        // through the as-cast.
        if (obj == null)
        {
            return;
        }
        TopBg.mainTexture = obj as Texture;
    }
}
