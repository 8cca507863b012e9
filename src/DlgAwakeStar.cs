/*
 * Fills the star-up dialog for one lucky-awake entry. SetInfo reads the host's awake record for
 * the cell's config, then draws the current and next star rows, the current and next success
 * ratios, stat totals scaled by those ratios, and the grid of required items. The cell given to
 * SetInfo is kept, so UpdateView and OnShow can redraw from it, and the star-up button sends its
 * config id to the server. AddServantToList and AddStarItemToList rebuild two cached lists on each
 * SetInfo, and the grid callbacks index into the item list. Stat results go through CppCeiling so
 * float noise does not add an extra point.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 在界面上的奇遇的对象
/// </summary>
public class DlgAwakeStar : DlgPanel
{
    /// <summary>
    /// 当前星级的展示
    /// </summary>
    public DlgGridView CurrentStarView;
    /// <summary>
    /// 下一星级的展示
    /// </summary>
    public DlgGridView NextStarView;
    /// <summary>
    /// 当前星级所对应的概率
    /// </summary>
    public UILabel CurrentRatio;
    /// <summary>
    /// 下一星级所对应的概率
    /// </summary>
    public UILabel NextRatio;
    /// <summary>
    /// 当前星级加成之后的攻击力
    /// </summary>
    public UILabel CurrentAttack;
    /// <summary>
    /// 下一星级加成之后的攻击力
    /// </summary>
    public UILabel NextAttack;
    /// <summary>
    /// 当前星级加成之后的防御力
    /// </summary>
    public UILabel CurrentDefence;
    /// <summary>
    /// 下一星级加成之后的防御力
    /// </summary>
    public UILabel NextDefence;
    /// <summary>
    /// 当前星级加成之后的生命
    /// </summary>
    public UILabel CurrentHealth;
    /// <summary>
    /// 下一星级加成之后的生命
    /// </summary>
    public UILabel NextHealth;
    /// <summary>
    /// 当前显示道具的视图
    /// </summary>
    public DlgGridView GridView;
    /// <summary>
    /// 升星按钮
    /// </summary>
    public DlgButton StarUpBtn;
    /// <summary>
    /// 问卜的servantCell
    /// </summary>
    private DlgServantShapeCell mServantCell = null;
    /// <summary>
    /// 需要升星的servant的列表
    /// </summary>
    private List<AWAKE_LUCKY_CONFIG.servant> servantList = new List<AWAKE_LUCKY_CONFIG.servant>();
    /// <summary>
    /// 需要的道具列表
    /// </summary>
    private List<AWAKE_LUCKY_CONFIG.advance.star_item> starItemList = new List<AWAKE_LUCKY_CONFIG.advance.star_item>();

    /// <summary>
    /// 设置信息
    /// </summary>
    public void SetInfo(DlgServantShapeCell servantCell)
    {
        // Stored before the null check, so passing null clears the cell that UpdateView, OnShow
        // and the star-up button rely on.
        mServantCell = servantCell;
        if (mServantCell == null)
        {
            return;
        }
        UEHostLuckyAwake manager = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (manager == null)
        {
            return;
        }
        // The advance number is 1-based: every lookup below reads advances[advance - 1], so
        // advance 1 uses the first entry.
        AwakeInfo thisInfo = manager.GetAwakeInfoByID((int)mServantCell.AwakeConf.id);
        if (thisInfo == null)
        {
            return;
        }
        //把與奇遇有关的servant添加到servantList中
        AddServantToList();
        //如果該奇遇已經滿星，則關閉升星界面
        if (thisInfo.star >= mServantCell.AwakeConf.advances[thisInfo.advance - 1].star_num)
        {
            // star counts up to star_num of the current advance; at or above it the max-star
            // notice is shown and the dialog closes.
            UEGlobal.ShowNotify(UEGlobal.GetString("LUCKY_STAR_MAX"), DlgTipMan.MessageType.SPECIAL);
            Close();
        }
        //显示当前的星级
        if (CurrentStarView != null)
        {
            // A cell is lit while star > index: with star 3 and star_num 5, cells 0, 1 and 2 show
            // and cells 3 and 4 stay hidden.
            CurrentStarView.Init(mServantCell.AwakeConf.advances[thisInfo.advance - 1].star_num, (DlgGridCell cell, int index) => {
                if (cell != null)
                {
                    var sprite = cell.GetCellComponent<UnityEngine.Transform>(0);
                    if (sprite != null)
                    {
                        sprite.gameObject.SetActive((thisInfo.star > index) ? true : false);
                    }
                }
            });
            CurrentStarView.UpdateView();
        }
        //显示下一个星级
        if (NextStarView != null)
        {
            // Uses star >= index, so this row lights one more cell than the current row, and only
            // the cell at index == star has its tween enabled: star 3 lights cells 0 to 3 and
            // animates cell 3, the star to be gained.
            NextStarView.Init(mServantCell.AwakeConf.advances[thisInfo.advance - 1].star_num, (DlgGridCell cell, int index) => {
                if (cell != null)
                {
                    var sprite = cell.GetCellComponent<UnityEngine.Transform>(0);
                    var tweener = sprite.GetComponent<UITweener>();
                    if(sprite != null && tweener != null)
                    {
                        sprite.gameObject.SetActive((thisInfo.star >= index) ? true : false);
                        tweener.enabled = thisInfo.star == index;
                        tweener.ForceResetToEnd();
                    }
                }
            });
            NextStarView.UpdateView();
        }
        //显示当前概率
        if (CurrentRatio != null)
        {
            // GetTotalRatio returns a fraction, shown here as a percent: a stored 1500 becomes
            // 1.5f and the label reads 150%.
            CurrentRatio.text = (GetTotalRatio(thisInfo.advance, thisInfo.star) * 100).ToString() + "%";
        }
        //显示下一个概率
        if(NextRatio != null && (thisInfo.star + 1) <= mServantCell.AwakeConf.advances[thisInfo.advance - 1].star_num)
        {
            // Set only when a next star exists; at max star this label keeps whatever text it
            // already had.
            NextRatio.text = (GetTotalRatio(thisInfo.advance, thisInfo.star + 1) * 100).ToString() + "%";
        }
        //显示当前属性
        if(CurrentAttack != null && CurrentDefence != null && CurrentHealth != null)
        {
            int currentAttack = 0;
            int currentDefence = 0;
            int currentHealth = 0;
            // Stats are summed over all listed servants first and scaled once, so rounding happens
            // on the totals rather than per servant.
            float currentRatio = GetTotalRatio(thisInfo.advance, thisInfo.star);
            foreach(AWAKE_LUCKY_CONFIG.servant thisServant in servantList)
            {
                UEHostServant.ServantItem servantConfig = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetServantItem((uint)thisServant.id) : null;
                // servantConfig is null when there is no host servant or the id is unknown, and
                // that servant is then skipped.
                if (servantConfig == null)
                    continue;
                currentAttack += (servantConfig.Attack);
                currentDefence += (servantConfig.Defence);
                currentHealth += (servantConfig.HP);
            }
            // Example: an attack total of 200 and a ratio of 0.15f give a float product slightly
            // above 30; CppCeiling treats it as 30 rather than 31.
            currentAttack = CppCeiling.ceiling(currentAttack * currentRatio);
            currentDefence = CppCeiling.ceiling(currentDefence * currentRatio);
            currentHealth = CppCeiling.ceiling(currentHealth * currentRatio);
            CurrentAttack.text = currentAttack.ToString();
            CurrentDefence.text = currentDefence.ToString();
            CurrentHealth.text = currentHealth.ToString();
        }
        //显示下一个属性
        if (NextAttack != null && NextDefence != null && NextHealth != null)
        {
            int nextAttack = 0;
            int nextDefence = 0;
            int nextHealth = 0;
            // Stays 0 when star + 1 exceeds star_num, so at max star every next stat shows 0.
            float nextRatio = 0;
            if ((thisInfo.star + 1) <= mServantCell.AwakeConf.advances[thisInfo.advance - 1].star_num)
            {
                nextRatio = GetTotalRatio(thisInfo.advance, thisInfo.star + 1);
            }
            foreach (AWAKE_LUCKY_CONFIG.servant thisServant in servantList)
            {
                UEHostServant.ServantItem servantConfig = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetServantItem((uint)thisServant.id) : null;
                if (servantConfig == null)
                    continue;
                nextAttack += (servantConfig.Attack);
                nextDefence += (servantConfig.Defence);
                nextHealth += (servantConfig.HP);
            }
            nextAttack = CppCeiling.ceiling(nextAttack * nextRatio);
            nextDefence = CppCeiling.ceiling(nextDefence * nextRatio);
            nextHealth = CppCeiling.ceiling(nextHealth * nextRatio);
            NextAttack.text = nextAttack.ToString();
            NextDefence.text = nextDefence.ToString();
            NextHealth.text = nextHealth.ToString();
        }
        //显示全部道具
        AddStarItemToList(thisInfo.advance);
        //显示道具的grid view
        if (GridView != null)
        {
            // The cell count comes from starItemList, which AddStarItemToList has just rebuilt for
            // this advance; OnCellCreate and OnCellSelect index the same list by cell index.
            GridView.Init(starItemList.Count, OnCellCreate, OnCellSelect);
            GridView.UpdateView();
        }
        //添加按钮响应
        if(StarUpBtn != null)
        {
            StarUpBtn.SetOnClickCallback(StarUpBtnOnClick);
        }
    }

    /// <summary>
    /// Fills one required-item cell from starItemList[index]. Component 0 shows owned/required,
    /// green when enough is owned and red otherwise. Component 1 is a buy button shown only when
    /// short. Component 2 shows the required count alone. Example: owning 3 of 5 gives a red 3/5
    /// and a visible buy button. Each component is guarded by a length check, so cells with fewer
    /// components skip those parts, and nothing is set when the id has no inventory data.
    /// </summary>
    private void OnCellCreate(DlgGridCell cell, int index)
    {
        UEIvtrItem itemData = UEDataUtil.GetIvrtInfo((uint)starItemList[index].id);
        if (itemData != null)
        {
            int requirementNum = starItemList[index].count;
            int userNum = UEGlobal.GetHostPackSet().GetItemNum((uint)starItemList[index].id);
            //关联上DlgInventoryItem，并且去除数量的显示
            DlgInventoryItem inventoryItem = cell.GetComponent<DlgInventoryItem>();
            if(inventoryItem != null)
            {
                inventoryItem.SetItem(itemData);
            }
            //显示数量要求
            if (cell._cellComponents.Length > 0)
            {
                UILabel itemCount = cell.GetCellComponent<UILabel>(0);
                if (itemCount != null)
                {
                    itemCount.text = userNum.ToString() + "/" + requirementNum.ToString();
                    itemCount.color = userNum >= requirementNum ? UnityEngine.Color.green : UnityEngine.Color.red;
                }
            }
            //购买
            if (cell._cellComponents.Length > 1)
            {
                DlgButton buyButton = cell.GetCellComponent<DlgButton>(1);
                if (buyButton != null)
                {
                    // The id is captured in a local so each button's handler opens the buy dialog
                    // for its own item; an id of 0 opens the dialog without InitData.
                    uint ItemId = (uint)starItemList[index].id;
                    buyButton.SetOnClickCallback(delegate()
                    {
                        var dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>();

                        if (dlg != null && ItemId > 0)
                        {
                            dlg.InitData(ItemId);
                        }
                    });
                    buyButton.Show(userNum < requirementNum ? true : false);
                }
            }
            //显示数量
            if (cell._cellComponents.Length > 2)
            {
                UILabel itemCount = cell.GetCellComponent<UILabel>(2);
                if (itemCount != null)
                {
                    itemCount.text = requirementNum.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Shows the hover card for the tapped item, using the same index into starItemList as
    /// OnCellCreate.
    /// </summary>
    private void OnCellSelect(DlgGridCell cell, int index)
    {
        uint itemTid = (uint)starItemList[index].id;
        UIUtility.ShowIvtrItemHover(itemTid, DlgEquipHover.From.Other);
    }

    /// <summary>
    /// 刷新奇遇界面
    /// </summary>
    public void UpdateView()
    {
        // Redraws from the stored cell; this does nothing if SetInfo last received null.
        SetInfo(mServantCell);
    }

    /// <summary>
    /// 升星按钮响应的函数
    /// </summary>
    private void StarUpBtnOnClick()
    {
        if(mServantCell != null && mServantCell.AwakeConf != null)
        {
            // Only the config id is sent; the dialog is not redrawn here.
            UEC2SCmd.AwakeStar((int)mServantCell.AwakeConf.id);
        }
    }

    /// <summary>
    /// 获得总的概率
    /// </summary>
    private float GetTotalRatio(int advance, int star)
    {
        // percent is indexed by star count, from 0 up to star_num, and stored in thousandths: 250
        // gives 0.25f. Like the rest of the class it treats advance as 1-based, and it needs
        // mServantCell to be set, which SetInfo has already checked before calling it.
        return (mServantCell.AwakeConf.advances[advance - 1].percent[star] / 1000.0f);
    }

    /// <summary>
    /// 把和奇遇相关的servant添加到servantList中
    /// </summary>
    private void AddServantToList()
    {
        // Cleared first so that repeated SetInfo calls do not stack entries; servants with an id
        // of 0 or less are left out and add nothing to the stat totals.
        servantList.Clear();
        if(mServantCell != null && mServantCell.AwakeConf != null)
        {
            foreach(AWAKE_LUCKY_CONFIG.servant thisServant in mServantCell.AwakeConf.servants)
            {
                if(thisServant.id > 0)
                {
                    servantList.Add(thisServant);
                }
            }
        }
    }

    /// <summary>
    /// 把道具添加到starItemList中
    /// </summary>
    private void AddStarItemToList(int advanceDegree)
    {
        // Rebuilt the same way from the current advance's starItems, dropping ids of 0 or less so
        // the grid shows only real items.
        starItemList.Clear();
        if (mServantCell != null && mServantCell.AwakeConf != null)
        {
            foreach (AWAKE_LUCKY_CONFIG.advance.star_item thisItem in mServantCell.AwakeConf.advances[advanceDegree - 1].starItems)
            {
                if (thisItem.id > 0)
                {
                    starItemList.Add(thisItem);
                }
            }
        }
    }

    // 关闭的时候刷新dlgAwakeInfo
    public override void Close()
    {
        // After this dialog closes, the open DlgAwakeInfo, if there is one, is redrawn so it
        // reflects any star change.
        base.Close();
        var dlg = UEGlobal.GetUIMan().GetDialog<DlgAwakeInfo>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
    }

    /// <summary>
    /// Returns the shape config's name, or an empty string when the cell, its shape config or the
    /// name is missing.
    /// </summary>
    public string GetLuckyName()
    {
        if(mServantCell != null && mServantCell.ShapeConf != null && mServantCell.ShapeConf.name != null)
        {
            return mServantCell.ShapeConf.name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Reads the advance from the live awake record rather than from a cached value; 0 means there
    /// is no manager, cell, config or record.
    /// </summary>
    public int GetLuckyLevel()
    {
        UEHostLuckyAwake manager = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (manager != null && mServantCell != null && mServantCell.AwakeConf != null)
        {
            AwakeInfo thisInfo = manager.GetAwakeInfoByID((int)mServantCell.AwakeConf.id);
            if(thisInfo != null)
            {
                return thisInfo.advance;
            }
        }
        return 0;
    }

    public override void OnShow()
    {
        base.OnShow();
        // A cell set before the panel was shown is redrawn every time the panel shows, which picks
        // up new star and item counts.
        if (mServantCell != null)
        {
            SetInfo(mServantCell);
        }
    }

    /// <summary>
    /// 向上取整，误差在0.001以内视为整数
    /// </summary>
    private class CppCeiling
    {
        /// <summary>
        /// Compares against the value truncated toward zero, with a tolerance of 0.001: 12.0005
        /// counts as whole, 12.3 does not.
        /// </summary>
        public static bool is_integer_value(float value)
        {
            return System.Math.Abs(value - (int)value) < 0.001;
        }

        /// <summary>
        /// Rounds up unless the value is within the tolerance: 12.3 gives 13, 12.0005 gives 12 and
        /// 12.9995 gives 13.
        /// </summary>
        public static int ceiling(float f)
        {
            int result = 0;
            if (!is_integer_value(f))
            {
                result = (int)f + 1;
            }
            else
            {
                result = (int)f;
            }
            return result;
        }
    }
}
