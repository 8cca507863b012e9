/*
 * Grid cell for one experience-stone type that feeds stones to the servant selected in the
 * DlgServantExpStone dialog. Init binds the stone icon, the exp-per-stone label and the use
 * button. A single click feeds one stone. The button's keep-press tick feeds enough stones to
 * reach the level cap, or every stone held if that is fewer. The only state the two paths share is
 * mIsClick: the click handler sets it and then calls the press handler, which reads it to pick the
 * count and clears it at the end.
 */
using UnityEngine;

using DataElement = DataMan.DataElement;
using DataTable = DataMan.DataTable;

public class DlgServantStoneItemCell : DlgGridCell
{
    public DlgInventoryItem IvtrItem;
    public DlgButton        UseBtn;
    public UILabel          AddExpCountLabel;

    private DlgButton               mIvtrItemBtn;
    private UEServantDef.ExpStoneType mType;
    /// <summary>
    /// Marks that UseStoneBtnOnPress is running on behalf of a single click rather than a held
    /// press.
    /// </summary>
    private bool                    mIsClick = false;

	/// <summary>
	/// Must run before any button is used, because mType drives every stone ID, exp and count
	/// lookup below.
	/// </summary>
	public void Init(UEServantDef.ExpStoneType type)
    {
        mType = type;

        if (UseBtn != null)
        {
            UseBtn.SetOnClickCallback(UseStoneBtnOnClick);
            UseBtn.SetKeepPressTickCallback(UseStoneBtnOnPress);
        }

        if (IvtrItem != null)
        {
            IvtrItem.SetItem(UEServantUitl.GetServantExpStoneID(type));

            mIvtrItemBtn = IvtrItem.GetComponent<DlgButton>();

            if (mIvtrItemBtn != null)
            {
                mIvtrItemBtn.SetOnClickCallback(IvtrItemOnClick);
            }

            if (AddExpCountLabel != null)
            {
                AddExpCountLabel.text = UIUtility.GetExpText(UEServantUitl.GetAddExp(type));
            }
        }
    }

    public void IvtrItemOnClick()
    {
        UIUtility.ShowIvtrItemHover(UEServantUitl.GetServantExpStoneID(mType), DlgEquipHover.From.Other);
    }

    private void UseStoneBtnOnClick()
    {
        mIsClick = true;

        // Reuses the press logic; with mIsClick set, only the one-stone branch or the not-enough
        // notice can be reached.
        UseStoneBtnOnPress();
    }

    private void UseStoneBtnOnPress()
    {
        DlgServantExpStone dlg = UEGlobal.GetUIMan().GetDialog<DlgServantExpStone>();

        if (dlg != null && dlg.ServantView != null)
        {
            DlgServantExpStoneCell selectCell = dlg.ServantView.GetSelectedCell() as DlgServantExpStoneCell;

            if (selectCell != null && selectCell.Item != null)
            {
                if (selectCell.Item.Level < selectCell.Item.GetMaxLevel())
                {
                    // Number of stones needed to reach the exp of the max level; it stays 0 when a
                    // stone gives no exp, which skips the first branch below.
                    int addUpLevelCount = 0;

                    long oneAddExp = UEServantUitl.GetAddExp(mType);

                    if (oneAddExp != 0)
                    {
                        // Float division lets the ceiling count a partial stone. Example:
                        // max-level exp 1000, current exp 250, 300 exp per stone gives 750 / 300 =
                        // 2.5, which rounds up to 3 stones.
                        addUpLevelCount = Mathf.CeilToInt((selectCell.Item.GetMaxLevelExp() - selectCell.Item.Exp) / (float)oneAddExp);
                    }

                    int stoneCount = UEServantUitl.GetServantExpStoneCount(mType);

                    // Branches are tried in order. A held press with enough stones sends exactly
                    // the count needed. A held press with fewer stones sends all of them. A click
                    // sends one stone. Any case with zero stones shows the not-enough notice.
                    if (addUpLevelCount != 0 && stoneCount >= addUpLevelCount && !mIsClick)
                    {
                        UEC2SCmd.CmdPlayerFeedServant(selectCell.Item.GetID(), addUpLevelCount, UEServantUitl.GetServantExpStoneID(mType));
                    }
                    else if (stoneCount > 0 && !mIsClick)
                    {
                        UEC2SCmd.CmdPlayerFeedServant(selectCell.Item.GetID(), stoneCount, UEServantUitl.GetServantExpStoneID(mType));
                    }
                    else if (stoneCount > 0 && mIsClick)
                    {
                        UEC2SCmd.CmdPlayerFeedServant(selectCell.Item.GetID(), 1, UEServantUitl.GetServantExpStoneID(mType));
                    }
                    else
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EXP_STONE_NOT_ENOUGH"), DlgTipMan.MessageType.ERROR);
                    }
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_LEVEL_MAX"), DlgTipMan.MessageType.ERROR);
                }
            }
        }

        // Cleared on every path, including when no dialog or selected cell was found, so the next
        // keep-press tick is treated as a held press again.
        if (mIsClick)
        {
            mIsClick = false;
        }
    }
}
