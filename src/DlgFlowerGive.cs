/*
 * Dialog for sending flowers to one target player. It offers a grid of flower packs, each with its
 * flower count and discounted price, and a live count of flower items owned. SetTarget must supply
 * a positive player id before picking a pack does anything. A pick checks server and map
 * restrictions, compares owned items with the pack's need, and asks for confirmation with a
 * message for items only, items plus cash, or cash only. Confirming sends the pack's flower count
 * to the target. PlaySuccessTween plays the success tween, then closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgFlowerGive : DlgPanel
{
    public UILabel Flowers;
    public DlgSimpleGridView SendFlowersView;
    public UILabel PlayerName;

    /// <summary>
    /// Seconds before the dialog closes after a success; zero or less closes at once.
    /// </summary>
    public float CloseDelayTime = 1f;

    public const int SUCCESS_TWEEN_ID = 4;

    long mTargetPlayerID;

    List<FlowerInfo> mFlowerInfos;

    public override void OnInit()
    {
        base.OnInit();

        mFlowerInfos = UEDataUtil.GetFlowerInfos();

        // Without the special ID config, the pack grid is never initialized.
        SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
        if (config == null)
            return;

        if (SendFlowersView != null)
        {
            SendFlowersView.Init(OnInitCell, OnSelectCell);
            SendFlowersView.UpdateView(-1);
        }
    }

    public void SetTarget(long targetPlayerID, string playerName)
    {
        this.mTargetPlayerID = targetPlayerID;
        if (PlayerName != null)
        {
            PlayerName.text = playerName;
        }
    }

    void OnInitCell(DlgGridCell cell, int index)
    {
        if (mFlowerInfos != null && index >= 0 && index < mFlowerInfos.Count && mFlowerInfos[index] != null)
        {
            UILabel flowerNum = cell.GetCellComponent<UILabel>(0);
            if (flowerNum != null)
            {
                flowerNum.text = mFlowerInfos[index].flowerNum.ToString();
            }

            UILabel price = cell.GetCellComponent<UILabel>(1);
            if (price != null)
            {
                // The shown price passes the pack's index and its full price through the discount
                // helper.
                price.text = FlowerInfo.GetCostAfterDiscount(index,mFlowerInfos[index].GetPrice()).ToString();
            }
        }
    }

    void OnSelectCell(DlgGridCell cell, int index)
    {
        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (mFlowerInfos != null && index >= 0 && index < mFlowerInfos.Count && mFlowerInfos[index] != null)
        {
            if (mTargetPlayerID > 0)
            {
                UEInventory inventory = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
                SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();

                if (inventory != null && config != null)
                {
                    // Example: a pack price of 500 with flower_item_price 50 gives needNum 10
                    // (integer division). Owning 4 items leaves a shortfall of 6 × 50 = 300 before
                    // discount.
                    int itemNum = inventory.GetItemTotalNum((uint)config.flower_item_id);
                    int needNum = mFlowerInfos[index].GetPrice() / config.flower_item_price;
                    int needCash = FlowerInfo.GetCostAfterDiscount(index,(needNum - itemNum) * config.flower_item_price);

                    // When owned items cover the whole need, the prompt mentions items only and no
                    // cash check is made.
                    if (needNum <= itemNum)
                    {
                        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("SEND_FLOWER_BUY_ITEM"), needNum), string.Empty, CallbackBuy, index);
                    }
                    else
                    {
                        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
                        if (treasure == null)
                        {
                            return;
                        }

                        if (itemNum > 0)
                        {
                            long _cash = 0;
                            // The confirmation appears only when CheckCash returns true; the
                            // items-plus-cash and cash-only paths differ only in their message.
                            if (treasure.CheckCash(needCash, ref _cash, false, true))
                            {
                                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("SEND_FLOWER_BUY_ITEM_CASH"), itemNum, needCash), string.Empty, CallbackBuy, index);
                            }
                        }
                        else
                        {
                            long _cash = 0;
                            if (treasure.CheckCash(needCash, ref _cash, false, true))
                            {
                                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("SEND_FLOWER_BUY_CASH"), needCash), string.Empty, CallbackBuy, index);
                            }
                        }
                    }
                }
            }
        }
    }

    void CallbackBuy(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (DlgMsgBox.MB_BUTTON.OK == whichBtn)
        {
            // info1 carries the pack index handed to PopupMsgBox.
            int index = (int)info1;
            UEC2SCmd.SendFlowers(mTargetPlayerID, mFlowerInfos[index].flowerNum);
        }
    }

    public void PlaySuccessTween()
    {
        UEUITools.PlayTween(this, SUCCESS_TWEEN_ID, true);

        if (CloseDelayTime > 0)
        {
            // Cancelling first means a repeated success restarts the delay instead of queuing a
            // second Close.
            CancelInvoke();
            Invoke("Close", CloseDelayTime);
        }
        else
        {
            Close();
        }
    }

    protected override void Tick()
    {
        base.Tick();
        // The owned-flower count is re-read from the normal pack on every tick, so it follows
        // purchases and sends.
        if (Flowers != null && UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK) != null && UEDataUtil.GetSpecialIDConfig() != null)
        {
            Flowers.text = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemTotalNum((uint)UEDataUtil.GetSpecialIDConfig().flower_item_id).ToString();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mFlowerInfos = null;
    }
}
