/*
 * One entry of an exchange shop list. SetData turns an exchange config's nonzero costs into
 * CostList, fills the reward icon and cost grid, and sets the buttons. RefreshBtn and
 * RefreshCostLabel re-read the host player's currencies, packs, cooldown counts and active tasks,
 * so Refresh can be called again whenever those change. CheckCondition and CheckTask run silently
 * to decide which of the exchange, unavailable and go buttons to show. They run again with
 * notifications on a click. A click that passes sends the exchange command, either directly or
 * after a yes/no box.
 */
using UnityEngine;
using System.Collections.Generic;


public class DlgExchangeItem : DlgChild
{
    /// <summary>
    /// Kinds of cost an entry can show; CostViewCreate picks an icon and background colour for each
    /// kind in its switch.
    /// </summary>
    private enum COST_TYPE
    {
        MONEY = 0,
        BINDCASH = 1,
        CASH = 2,
        ITEM = 3,
        REPU = 4,
        EXP = 5,
    }
    /// <summary>
    /// One cell of the cost grid. itemId is filled only for ITEM costs; count is the amount
    /// required.
    /// </summary>
    private struct CostData
    {
        public COST_TYPE type;
        public uint itemId;
        public int count;
    }
    public DlgButton InventoryBtn;
    public DlgInventoryItem InventoryItem;
    public UILabel ExChangeNumLabel;
    public DlgGridView CostView;
    public GameObject SatisfyBg;
    public GameObject NoSatisfyBg;
    public GameObject SelectIco;
    public DlgButton UnExchangeBtn;
    public DlgButton ExchangeBtn;
    public DlgButton GoBtn;
    /// <summary>
    /// Config for the exchange shown; most checks treat a null value as "cannot exchange".
    /// </summary>
    private ITEM_EXCHANGE_CONFIG mConfig;
    /// <summary>
    /// Shop record holding the store id and the optional task requirement used by CheckTask and the
    /// go button.
    /// </summary>
    private UIDataExchange mShopData;
    /// <summary>
    /// Index i here is cell i of CostView, so the grid, RefreshCostLabel and CostViewSelect all
    /// look up costs by cell index.
    /// </summary>
    private List<CostData> CostList = new List<CostData>();

    /// <summary>
    /// Binds the entry to a shop and config; it must run before Refresh, RefreshBtn or the click
    /// handlers, which read mConfig and CostList.
    /// </summary>
    public void SetData(UIDataExchange shopData, ITEM_EXCHANGE_CONFIG config)
    {
        if (ExchangeBtn != null)
        {
            // The unavailable button shares this handler, so clicking it still runs the checks
            // with notifications and tells the player which requirement failed.
            ExchangeBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(ExchangeClickHandler));
        }
        if (UnExchangeBtn != null)
        {
            UnExchangeBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(ExchangeClickHandler));
        }
        if (InventoryBtn != null)
        {
            InventoryBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(InventoryClickHandler));
        }
        if (GoBtn != null)
        {
            GoBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(GoBtnClickHandler));
        }
        mShopData = shopData;
        mConfig = config;
        // Cleared so a reused entry does not keep the previous config's costs.
        CostList.Clear();
        // The order of these blocks is the order of the cells: a config with cost_cash 100 and one
        // cost item gives CASH in cell 0 and ITEM in cell 1.
        if (config.cost_money > 0)
        {
            CostData cost = new CostData();
            cost.type = COST_TYPE.MONEY;
            cost.count = config.cost_money;
            CostList.Add(cost);
        }
        if (config.cost_bindcash > 0)
        {
            CostData cost = new CostData();
            cost.type = COST_TYPE.BINDCASH;
            cost.count = config.cost_bindcash;
            CostList.Add(cost);
        }
        if (config.cost_cash > 0)
        {
            CostData cost = new CostData();
            cost.type = COST_TYPE.CASH;
            cost.count = config.cost_cash;
            CostList.Add(cost);
        }
        if (config.cost_repu_value > 0)
        {
            CostData cost = new CostData();
            cost.type = COST_TYPE.REPU;
            cost.count = config.cost_repu_value;
            CostList.Add(cost);
        }
        if(config.cost_store_exp > 0)
        {
            CostData cost = new CostData();
            cost.type = COST_TYPE.EXP;
            cost.count = config.cost_store_exp;
            CostList.Add(cost);
        }
        for (int i = 0; i < config.cost_items.Length; i++)
        {
            // Item slots with a zero id or zero count are skipped, so the grid can have fewer item
            // cells than cost_items has slots.
            if (config.cost_items[i].id > 0 && config.cost_items[i].count > 0)
            {
                CostData cost = new CostData();
                cost.type = COST_TYPE.ITEM;
                cost.itemId = config.cost_items[i].id;
                cost.count = config.cost_items[i].count;
                CostList.Add(cost);
            }
        }
        // Selection marker starts hidden; SelectCell turns it on.
        if (SelectIco != null)
        {
            SelectIco.SetActive(false);
        }
        // Reward preview is built from the config, with the bind flag set when is_bind is 1; if
        // creation returns null the icon is left unchanged.
        UEIvtrItem item = UEIvtrItem.CreateItem(config.item_id, 0, config.item_count);
        if (item != null)
        {
            item.SetBind(config.is_bind == 1);
            if (InventoryItem != null)
            {
                InventoryItem.SetItem(item,-1);
            }
        }
        if (CostView != null)
        {
            // One cell per cost; the grid calls CostViewCreate for each cell and CostViewSelect
            // when one is chosen.
            CostView.Init(CostList.Count, CostViewCreate, CostViewSelect);
            CostView.UpdateView();
        }
        RefreshBtn();
    }

    /// <summary>
    /// Re-evaluates the buttons and recolours each existing cost label without rebuilding CostList
    /// or the cell icons.
    /// </summary>
    public void Refresh()
    {
        RefreshBtn();
        if (CostView != null)
        {
            for (int i = 0; i < CostView.GetCellCount(); i++)
            {
                RefreshCostLabel(CostView.GetCell(i), i);
            }
        }
    }

    /// <summary>
    /// Shows the remaining exchange count and picks the button and background state from the silent
    /// checks.
    /// </summary>
    private void RefreshBtn()
    {
        if (ExChangeNumLabel != null)
        {
            // Without a cooldown entry the full limit is shown, e.g. is_limited 5 displays 5.
            uint numToShow = mConfig.is_limited;
            if (mConfig != null && UEGlobal.GetCoolTimeMan() != null && UEGlobal.GetCoolTimeMan().LongCoolDownMap != null
             && UEGlobal.GetCoolTimeMan().LongCoolDownMap.ContainsKey((int)mConfig.id))
            {
                // Compared before subtracting because both are unsigned here: is_limited 5 with 2
                // used shows 3, while 7 used shows 0 instead of wrapping around.
                if (mConfig.is_limited >= UEGlobal.GetCoolTimeMan().LongCoolDownMap[(int)mConfig.id].Exchange_Count)
                {
                    numToShow = mConfig.is_limited - (uint)UEGlobal.GetCoolTimeMan().LongCoolDownMap[(int)mConfig.id].Exchange_Count;
                }
                else
                {
                    numToShow = 0;
                }
            }
            if (mConfig != null)
            {
                // reset_type 0 to 3 picks the forever, plain, weekly or monthly label format; any
                // other value leaves the label text as it was.
                if (mConfig.reset_type == 0)
                {
                    ExChangeNumLabel.text = string.Format(UEGlobal.GetString("EXCHANGE_NUM_FORVER"), numToShow);
                }
                else if (mConfig.reset_type == 1)
                {
                    ExChangeNumLabel.text = string.Format(UEGlobal.GetString("EXCHANGE_NUM"), numToShow);
                }
                else if (mConfig.reset_type == 2)
                {
                    ExChangeNumLabel.text = string.Format(UEGlobal.GetString("EXCHANGE_NUM_WEEK"), numToShow);
                }
                else if(mConfig.reset_type == 3)
                {
                    ExChangeNumLabel.text = string.Format(UEGlobal.GetString("EXCHANGE_NUM_MONTH"), numToShow);
                }
            }
        }
        // Both checks pass gives the exchange button; conditions met but the task not active gives
        // the go button; failed conditions give the unavailable button.
        bool bConditionOk = CheckCondition(false);
        bool bTaskOk = CheckTask(false);
        if (bConditionOk && bTaskOk)
        {
            if (ExchangeBtn != null)
            {
                ExchangeBtn.Show(true);
            }
            if (UnExchangeBtn != null)
            {
                UnExchangeBtn.Show(false);
            }
            if (SatisfyBg != null)
            {
                SatisfyBg.SetActive(true);
            }
            if (NoSatisfyBg != null)
            {
                NoSatisfyBg.SetActive(false);
            }
            if(GoBtn != null)
            {
                GoBtn.Show(false);
            }
        }
        else
        {
            if (ExchangeBtn != null)
            {
                ExchangeBtn.Show(false);
            }
            if (SatisfyBg != null)
            {
                SatisfyBg.SetActive(false);
            }
            if (NoSatisfyBg != null)
            {
                NoSatisfyBg.SetActive(true);
            }
            if (bConditionOk)
            {
                if (UnExchangeBtn != null)
                {
                    UnExchangeBtn.Show(false);
                }
                if(GoBtn != null)
                {
                    GoBtn.Show(true);
                }
            }
            else
            {
                if (UnExchangeBtn != null)
                {
                    UnExchangeBtn.Show(true);
                }
                if(GoBtn != null)
                {
                    GoBtn.Show(false);
                }
            }
        }
    }

    /// <summary>
    /// Cell components are icon at 0, background at 1 and label at 2. The label first gets the bare
    /// count, then RefreshCostLabel sets its final text and colour.
    /// </summary>
    private void CostViewCreate(DlgGridCell cell, int index)
    {
        UISprite icon = cell.GetCellComponent<UISprite>(0);
        UISprite bg = cell.GetCellComponent<UISprite>(1);
        UILabel label = cell.GetCellComponent<UILabel>(2);
        CostData cost = CostList[index];
        if (label != null)
        {
            label.text = cost.count.ToString();
        }
        switch(cost.type)
        {
            case COST_TYPE.CASH:
                {
                    if(icon != null)
                    {
                        UEUITools.SetSpriteName(icon, "Item_Diamond_Gold", UEUITools.SpriteSetType.None);
                    }
                    if (bg != null)
                    {
                        bg.color = new Color32(234, 138, 9, 255);
                    }
                }
                break;
            case COST_TYPE.BINDCASH:
                {
                    if(icon != null)
                    {
                        UEUITools.SetSpriteName(icon, "Item_Diamond_Blue", UEUITools.SpriteSetType.None);
                    }
                    if (bg != null)
                    {
                        bg.color = new Color32(170, 85, 255, 255);
                    }
                }
                break;
            case COST_TYPE.MONEY:
                {
                    if(icon != null)
                    {
                        UEUITools.SetSpriteName(icon, "Gold", UEUITools.SpriteSetType.None);
                    }
                    if(bg != null)
                    {
                        bg.color = new Color32(54, 140, 253, 255);
                    }
                }
                break;
            case COST_TYPE.ITEM:
                {
                    // The icon and quality colour come from a temporary item made from the cost's
                    // id; if that fails, both are left unchanged.
                    UEIvtrItem item = UEIvtrItem.CreateItem(cost.itemId, 0, cost.count);
                    if (item != null && icon != null)
                    {
                        UEUITools.SetSpriteName(icon, item.GetIconName(), UEUITools.SpriteSetType.None);
                    }
                    if (item != null && bg != null)
                    {
                        bg.color = UEUtility.GetQualityColor32(item.Quality);
                    }
                }
                break;
            // Reputation costs use the shared league contribution icon.
            case COST_TYPE.REPU:
                {
                    if (icon != null)
                    {
                        UEUITools.SetSpriteName(icon, UIShareRes.icon_league_contri, UEUITools.SpriteSetType.None);
                    }
                    if (bg != null)
                    {
                        bg.color = new Color32(54, 140, 253, 255);
                    }
                }
                break;
            case COST_TYPE.EXP:
                {
                    if (icon != null)
                    {
                        UEUITools.SetSpriteName(icon, "Item_Full_Exp", UEUITools.SpriteSetType.None);
                    }
                    if (bg != null)
                    {
                        bg.color = new Color32(54, 140, 253, 255);
                    }
                }
                break;
        }
        RefreshCostLabel(cell, index);
    }

    /// <summary>
    /// Only item costs react to selection, by showing the item hover; currency, reputation and exp
    /// cells do nothing.
    /// </summary>
    private void CostViewSelect(DlgGridCell cell, int index)
    {
        CostData cost = CostList[index];
        if (cost.type == COST_TYPE.ITEM)
        {
            UEIvtrItem item = UEIvtrItem.CreateItem(cost.itemId, 0, cost.count);
            if (item != null)
            {
                UIUtility.ShowIvtrItemHover(item, DlgEquipHover.From.Other);
            }
        }
    }

    /// <summary>
    /// Colours a cost label green when the player can pay it and red otherwise. Reputation costs
    /// match no branch and keep the text and colour set earlier.
    /// </summary>
    private void RefreshCostLabel(DlgGridCell cell, int index)
    {
        UILabel label = cell.GetCellComponent<UILabel>(2);
        // The index guard skips cells beyond CostList.
        if(label != null && index < CostList.Count)
        {
            // Currency labels show only the required amount, since the held amount is not
            // displayed.
            if (CostList[index].type == COST_TYPE.BINDCASH || CostList[index].type == COST_TYPE.MONEY || CostList[index].type == COST_TYPE.CASH)
            {
                label.text = CostList[index].count.ToString();
                UEHostTreasure treasure = UEGlobal.GetHostTreasure();
                if(treasure != null)
                {
                    if(CostList[index].type == COST_TYPE.BINDCASH)
                    {
                        long val = 0;
                        // The bool picks bind cash (true) against cash (false), the same way
                        // CheckCondition calls CheckCash.
                        if(treasure.CheckCash(CostList[index].count, ref val, true))
                        {
                            label.color = Color.green;
                        }
                        else
                        {
                            label.color = Color.red;
                        }
                    }
                    if (CostList[index].type == COST_TYPE.CASH)
                    {
                        long val = 0;
                        if (treasure.CheckCash(CostList[index].count, ref val, false))
                        {
                            label.color = Color.green;
                        }
                        else
                        {
                            label.color = Color.red;
                        }
                    }
                    if (CostList[index].type == COST_TYPE.MONEY)
                    {
                        if (treasure.CheckMoney(CostList[index].count))
                        {
                            label.color = Color.green;
                        }
                        else
                        {
                            label.color = Color.red;
                        }
                    }
                }
            }
            else if(CostList[index].type == COST_TYPE.EXP)
            {
                UEHostPlayer player = UEGlobal.GetHostPlayer();
                if(player != null)
                {
                    // Stored exp shows "have/need", e.g. 120 held against 200 needed gives
                    // "120/200" in red.
                    if(player.StoreExp < CostList[index].count)
                    {
                        label.color = Color.red;
                    }
                    else
                    {
                        label.color = Color.green;
                    }
                    label.text = player.StoreExp + "/" + CostList[index].count.ToString();
                }
            }
            else if (CostList[index].type == COST_TYPE.ITEM)
            {
                // Held count is summed over the normal, equip and minion packs, e.g. 3 held
                // against 5 needed gives "3/5" in red.
                int count = 0;
                count = GetItemCountInPack(CostList[index].itemId);
                if (count < CostList[index].count)
                {
                    label.color = Color.red;
                }
                else
                {
                    label.color = Color.green;
                }
                label.text = count + "/" + CostList[index].count;
            }
        }
    }

    /// <summary>
    /// Runs the full check with notifications, so only the first failing requirement is reported.
    /// </summary>
    private void ExchangeClickHandler()
    {
        if (CheckExchange(true) && mConfig != null)
        {
            UEIvtrItem item = UEDataUtil.GetIvrtInfo(mConfig.item_id);
            if (item != null)
            {
                // With confirm_again, the store and exchange ids travel through the message box's
                // info arguments to ExchangeConfirm.
                if (mConfig.confirm_again)
                {
                    string str = string.Format(UEGlobal.GetString("EXCHANGE_CONFIRM_AGAIN"), item.GetNameWithColor(),mConfig.item_count);
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, str, string.Empty, ExchangeConfirm, GetStoreID(), (int)mConfig.id);
                }
                else
                {
                    UEC2SCmd.Exchange(GetStoreID(), (int)mConfig.id);
                }
            }
        }
    }

    /// <summary>
    /// Sends the exchange only on OK; info1 and info2 are the boxed ints passed by
    /// ExchangeClickHandler.
    /// </summary>
    void ExchangeConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            int storeId = (int)info1;
            int exchangeId = (int)info2;
            UEC2SCmd.Exchange(storeId, exchangeId);
        }
    }
    /// <summary>
    /// Returns the shop's template id, or 0 when no shop data is set; a subclass may override it.
    /// </summary>
    protected virtual int GetStoreID()
    {
        if (mShopData != null)
        {
            return mShopData.shop_tid;
        }
        return 0;
    }
    /// <summary>
    /// Shows the reward hover with the same bind flag SetData applies to the icon.
    /// </summary>
    private void InventoryClickHandler()
    {
        if (mConfig != null)
        {
            UEIvtrItem item = UEIvtrItem.CreateItem(mConfig.item_id, 0, mConfig.item_count);
            if (item != null)
            {
                item.SetBind(mConfig.is_bind == 1);
                UIUtility.ShowIvtrItemHover(item, DlgEquipHover.From.Other);
            }
        }
    }

    /// <summary>
    /// Walks the player towards the task location in taskPos, then closes the open dialogs.
    /// </summary>
    private void GoBtnClickHandler()
    {
        if (mShopData == null || mShopData.limitTaskId == 0)
        {
            return;
        }
        if (string.IsNullOrEmpty(mShopData.taskPos))
        {
            return;
        }
        // Expected form is "target|x|y|z", e.g. "1001|12.5|0|-3" navigates to (12.5, 0, -3) with
        // target 1001. A field that fails to parse becomes 0.
        string[] posArr = mShopData.taskPos.Split(new char[]{'|'});
        // Without exactly four parts no navigation happens, but the dialogs below still close.
        if(posArr.Length == 4)
        {
            int targetId = 0;
            int.TryParse(posArr[0], out targetId);
            float x = 0.0f;
            float.TryParse(posArr[1], out x);
            float y = 0.0f;
            float.TryParse(posArr[2], out y);
            float z = 0.0f;
            float.TryParse(posArr[3], out z);
            Vector3 pos = new Vector3(x, y, z);
            UEHostPlayer player = UEGlobal.GetHostPlayer();
            if (player != null)
            {
                player.NavToPos(pos, targetId);
            }
        }
        UEGlobal.GetUIMan().CloseAllDialogBut(UIDataUtil.GetDlgsSavedOnBtnClose());
    }

    /// <summary>
    /// Conditions are checked before the task, so a task message appears only when every other
    /// requirement is met.
    /// </summary>
    private bool CheckExchange(bool showNotify)
    {
        if (!CheckCondition(showNotify))
        {
            return false;
        }
        return CheckTask(showNotify);
    }

    /// <summary>
    /// Checks every requirement in a fixed order: limit count, level range, fight power, money,
    /// bind cash, cash, items, reputation cost, league level, stored exp, tower layer, required
    /// reputation, then the daily limit. It returns false at the first failure, so at most one
    /// notification is shown.
    /// </summary>
    private bool CheckCondition(bool showNotify)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        UEHostCoolTime coolTimeMan = UEGlobal.GetCoolTimeMan();
        if (player == null || coolTimeMan == null || mConfig == null)
        {
            return false;
        }
        if (coolTimeMan.LongCoolDownMap != null && coolTimeMan.LongCoolDownMap.ContainsKey((int)mConfig.id))
        {
            UEHostCoolTime.LongCoolDown coolDown = coolTimeMan.LongCoolDownMap[(int)mConfig.id];
            // The limit applies only when a cooldown entry exists and item_count is above zero;
            // Exchange_Count 5 with is_limited 5 blocks the exchange.
            if (mConfig.item_count > 0 && coolDown.Exchange_Count >= mConfig.is_limited)
            {
                if (showNotify && mConfig != null)
                {
                    if (mConfig.reset_type == 0)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_FORVER"));
                    }
                    else if (mConfig.reset_type == 1)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_TODAY"));
                    }
                    else if (mConfig.reset_type == 2)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_WEEK"));
                    }
                    else if(mConfig.reset_type == 3)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_MONTH"));
                    }
                }
                return false;
            }
        }
        if (mConfig.require_player_level_min > player.Level)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EXCHANGE_ERRO_LEVEL"), mConfig.require_player_level_min));
            }
            return false;
        }
        if (mConfig.require_player_level_max < player.Level)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EXCHANGE_ERRO_LEVEL_HIGH"), mConfig.require_player_level_max));
            }
            return false;
        }
        if (mConfig.require_fight_power > player.FightPower)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EXCHANGE_ERRO_POWER"), mConfig.require_fight_power));
            }
            return false;
        }
        // The treasure checks receive showNotify and raise their own messages; the checks are
        // skipped when no treasure object exists.
        if (UEGlobal.GetHostTreasure() != null && !UEGlobal.GetHostTreasure().CheckMoney(mConfig.cost_money, showNotify))
        {
            return false;
        }
        long cashReal = 0;
        // cashReal is only an out buffer and is reused by the cash check below.
        if (UEGlobal.GetHostTreasure() != null && !UEGlobal.GetHostTreasure().CheckCash(mConfig.cost_bindcash, ref cashReal, true,showNotify))
        {
            return false;
        }
        if (UEGlobal.GetHostTreasure() != null && !UEGlobal.GetHostTreasure().CheckCash(mConfig.cost_cash, ref cashReal, false,showNotify))
        {
            return false;
        }
        for (int i = 0; i < mConfig.cost_items.Length; i++)
        {
            // Slots with a zero id are skipped.
            if (mConfig.cost_items[i].id > 0)
            {
                if (mConfig.cost_items[i].count > GetItemCountInPack(mConfig.cost_items[i].id))
                {
                    if (showNotify)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_ITEM"));
                    }
                    return false;
                }
            }
        }
        // cost_repu is cast to a reputation index; the player must hold at least cost_repu_value
        // of it.
        if (mConfig != null && UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostPlayer().GetReputaionByIndex((UEHostDef.ReputationIndex)mConfig.cost_repu) < mConfig.cost_repu_value)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_REPU"));
            }
            return false;
        }

        if(mConfig.unlock_need_league_lvl > 0)
        {
            if(player.GetLeague() == null || mConfig.unlock_need_league_lvl > player.GetLeague().GetLevel())
            {
                if (showNotify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_LEAGUE"));
                }
                return false;
            }
        }

        if(player.StoreExp < mConfig.cost_store_exp)
        {
            if(showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_STORE_EXP"));
            }
            return false;
        }

        // The layer is checked as tower_layer - 1 in challenge mode, e.g. tower_layer 10 checks
        // index 9.
        if(mConfig.tower_layer > 0 && !UEGlobal.GetDungeon().CheckPassTowerLayer(mConfig.tower_layer - 1, UEDungeon.DUNGEON_TOWER_MODE.Challenge))
        {
            if(showNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EXCHANGE_NOT_PASS_TOWER_LAYER"),mConfig.tower_layer));
            }
            return false;
        }

        // The required reputation is checked only when both its id and value are positive. The id
        // must index both the player's array and the config table, otherwise an error is logged
        // and the check fails.
        if(mConfig.require_repu > 0 && mConfig.require_repu_value > 0)
        {
            REPUTATION_CONFIG repuConfig = UEDataUtil.GetReputationConfig();
            if (repuConfig == null)
            {
                BelraVex.UELogMan.LogError("CanNot Get RepuTation_Config when Exchange Item Check!!!!");
                return false;
            }
            uint repu_id = mConfig.require_repu;
            int repu_val = mConfig.require_repu_value;
            if (player.Reputation != null && player.Reputation.Length > repu_id && repuConfig.reputation_data != null && repuConfig.reputation_data.Length > repu_id && repu_id >= 0)
            {
                if(player.Reputation[repu_id] < repu_val)
                {
                    if(showNotify)
                    {
                        // Reputation id 47 is reported through the maze manager's layer name for
                        // the required value; if that manager is missing, the method fails without
                        // a message.
                        if(repu_id == 47)
                        {
                            UEHostApocalypseMaze apocalypseMazeMan = UEGlobal.GetApocalypseMazeMan();
                            if(apocalypseMazeMan == null)
                            {
                                return false;
                            }
                            string repuLayerNameStr = apocalypseMazeMan.GetLayerName(repu_val);
                            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("REPU_EXCHANGE_APOCALYPSE_MAZE_NOT_ENOUGH"), repuLayerNameStr));
                        }
                        else
                        {
                            string repuName = UEGlobal.GetDataMan().GetTextByID(repuConfig.reputation_data[repu_id].repu_name_id);
                            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("REPU_EXCHANGE_NOT_ENOUGH"), repuName, repu_val));
                        }
                    }
                    return false;
                }
            }
            else
            {
                BelraVex.UELogMan.LogError("CanNot Get RepuTation_Config when Exchange Item Check!!!!");
                return false;
            }
        }

        if (!CheckDailyLimit(showNotify))
        {
            return false;
        }

        return true;

    }
    /// <summary>
    /// For each cost item tracked by the daily limit manager, fails when the rest count is below
    /// the required count. Items the manager reports no rest count for pass.
    /// </summary>
    private bool CheckDailyLimit(bool showNotify)
    {
        UEHostUser hostuser = UEGlobal.GetHostUser();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (mConfig == null || hostuser == null || dataMan == null)
        {
            return false;
        }
        UEDailyExchangeLimitMan exchangeLimitMan = hostuser.ExchangeLimitMan;
        if (exchangeLimitMan != null)
        {
            int itemRestCount = 0;
            for (int i = 0; i < mConfig.cost_items.Length; i++)
            {
                if (exchangeLimitMan.GetItemRestTimes(mConfig.cost_items[i].id, out itemRestCount) && itemRestCount < mConfig.cost_items[i].count)
                {
                    if (showNotify)
                    {
                        DATA_TYPE data_type;
                        DATA_ESSENCE essence = dataMan.GetData(mConfig.cost_items[i].id
                                                                , ID_SPACE.ID_SPACE_ESSENCE
                                                                , out data_type) as DATA_ESSENCE;
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EXCHANGE_ERRO_REACHDAILYLIMIT"), essence.name));
                    }
                    return false;
                }
            }
        }
        else
        {
            // A missing limit manager fails every check, which also keeps the exchange button
            // hidden in RefreshBtn.
            BelraVex.UELogMan.LogError("Can Not Find UEDailyExchangeLimitMan");
            return false;
        }
        return true;
    }
    /// <summary>
    /// Passes with no shop data, with limitTaskId 0, or with no task manager. Otherwise the task
    /// must be active, and the failure message comes from the shop data's taskErro.
    /// </summary>
    private bool CheckTask(bool showNotify)
    {
        if (mShopData == null)
        {
            return true;
        }
        if (mShopData.limitTaskId != 0)
        {
            UEHostTask taskMan = UEGlobal.GetHostTaskMan();
            if (taskMan != null)
            {
                UETaskDef.ActiveTask task = taskMan.GetActiveTaskByID((uint)mShopData.limitTaskId);
                if (task == null)
                {
                    if (showNotify)
                    {
                        UEGlobal.ShowNotify(mShopData.taskErro);
                    }
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Total held across the normal, equip and minion packs, e.g. 2 + 1 + 0 gives 3; used by both
    /// the labels and CheckCondition.
    /// </summary>
    private int GetItemCountInPack(uint tid)
    {
        UEInventory normalPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        int count = normalPack.GetItemTotalNum(tid);
        UEInventory equipPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        count += equipPack.GetItemTotalNum(tid);
        UEInventory minionPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_MINION_PACK);
        count += minionPack.GetItemTotalNum(tid);
        return count;
    }
    /// <summary>
    /// Shows the selection marker, which SetData hides again on the next bind.
    /// </summary>
    public void SelectCell()
    {
        if (SelectIco != null)
        {
            SelectIco.SetActive(true);
        }
    }

    /// <summary>
    /// Drops the cost list after the base cleanup.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        CostList = null;
    }

}
