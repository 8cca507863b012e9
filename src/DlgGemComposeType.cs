/*
 * Shows one gem type in a compose dialog by setting its name label and icon and filling a grid
 * with that type's gems. Only gems that have an essence config and whose inlay level limit is at
 * or below the host player's level are listed. Each cell shows the gem's icon and its name, and
 * the name gains a count of compositions the player's normal pack can currently afford. Picking a
 * cell passes the gem's compose info to the callback given in SetInfo. SetInfo must run first,
 * because SelectDefault, RefreshInfo and the cell handlers all read the list and callback it
 * stores.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgGemComposeType : MonoBehaviour
{
    public UILabel TypeLabel;
    public UISprite TypeIcon;
    public DlgGridView GemView;

    private UEGemComposeConf.GemTypeInfo mTypeInfo;
    private System.Action<UEGemComposeConf.GemComposeInfo> mSelectGemAction;

    private struct GEM_ESSENCE_INFO
    {
        public UEGemComposeConf.GemComposeInfo composeInfo;
        public GEM_ESSENCE essence;
    }
    /// <summary>
    /// Filtered gem list whose positions match the grid cell indexes; it is cleared and rebuilt on
    /// every SetInfo call.
    /// </summary>
    private List<GEM_ESSENCE_INFO> mShowInfo = new List<GEM_ESSENCE_INFO>();

    public void SetInfo(UEGemComposeConf.GemTypeInfo typeInfo, System.Action<UEGemComposeConf.GemComposeInfo> action, int showLevel)
    {
        mTypeInfo = typeInfo;
        mSelectGemAction = action;

        if (TypeLabel != null)
        {
            TypeLabel.text = typeInfo.name;
        }

        if (TypeIcon != null)
        {
            UEUITools.SetSpriteName(TypeIcon, CommonUtility.GetFileName(typeInfo.icon), UEUITools.SpriteSetType.None);
        }

        if (GemView != null)
        {//把可以显示的宝石显示出来
            int playerLevel = UEGlobal.GetHostPlayerLevel();
            mShowInfo.Clear();
            for (int iGem = 0; iGem < typeInfo.Gems.Count; iGem++)
            {
                DATA_TYPE dtGEM;
                // A gem with no essence config is skipped rather than shown with missing data;
                // mTypeInfo is the same object as typeInfo here, assigned above.
                GEM_ESSENCE conf = UEGlobal.GetDataMan().GetData(mTypeInfo.Gems[iGem].id, ID_SPACE.ID_SPACE_ESSENCE, out dtGEM) as GEM_ESSENCE;
                if (conf != null && conf.inlay_lvl_lmt <= playerLevel)
                {
                    GEM_ESSENCE_INFO info = new GEM_ESSENCE_INFO();
                    info.composeInfo = typeInfo.Gems[iGem];
                    info.essence = conf;
                    mShowInfo.Add(info);
                }
            }

            // The grid is sized from the filtered count, so it can hold fewer cells than
            // typeInfo.Gems.
            GemView.Init(mShowInfo.Count, this.GemCellCreate, this.GemCellSelect);
            GemView.UpdateView();
        }

    }

    private void GemCellCreate(DlgGridCell cell, int index)
    {
        SetNameInfo(index);
        UISprite iconSprite = cell.GetCellComponent<UISprite>(1);
        if (iconSprite != null)
        {
            UEUITools.SetSpriteName(iconSprite,
                CommonUtility.GetFileName(mShowInfo[index].composeInfo.icon), UEUITools.SpriteSetType.None);
        }
    }

    private void SetNameInfo(int index)
    {
        // The bounds check is against the filtered list, because RefreshInfo loops over the grid's
        // own cell count.
        if (index < 0 || index >= mShowInfo.Count)
        {
            return;
        }

        if (GemView == null)
        {
            return;
        }

        DlgGridCell cell = GemView.GetCell(index);
        if (cell == null)
        {
            return;
        }

        UILabel nameLabel = cell.GetCellComponent<UILabel>(0);
        if (nameLabel == null)
        {
            return;
        }

        // With no normal pack, the label is left as it was and gets no name at all on first
        // creation.
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        if (pack != null)
        {
            int materialNum = pack.GetItemTotalNum(mShowInfo[index].composeInfo.matrrialGemId);

            DATA_TYPE dtGEM;
            GEM_ESSENCE materialEssence = UEGlobal.GetDataMan().GetData(mShowInfo[index].composeInfo.matrrialGemId, ID_SPACE.ID_SPACE_ESSENCE, out dtGEM) as GEM_ESSENCE;
            int canComposeNum = 0;
            // A zero requirement or a missing material config leaves the count at 0 and so avoids
            // dividing by zero.
            if (materialEssence != null && materialEssence.compose_need_essence != 0)
            {
                // Integer division: with 7 material gems and 3 needed per composition, the count
                // is 2 and the leftover one is ignored.
                canComposeNum = materialNum / materialEssence.compose_need_essence;
            }

            // With no affordable composition, the plain name is shown; otherwise the localized
            // format receives the name and the count.
            if (canComposeNum == 0)
            {
                nameLabel.text = mShowInfo[index].composeInfo.name;
            }
            else
            {
                nameLabel.text = string.Format(UEGlobal.GetString("GEM_COMPOSE_NAME"), mShowInfo[index].composeInfo.name, canComposeNum);
            }
        }
    }

    private void GemCellSelect(DlgGridCell cell, int index)
    {
        if (mSelectGemAction != null)
        {
            mSelectGemAction(mShowInfo[index].composeInfo);
        }
    }

    public void SelectDefault()
    {
        if (mSelectGemAction != null && GemView != null)
        {
            // Asks the grid to select its first cell; nothing is selected when no callback was
            // supplied.
            GemView.SelectCell(0, true);
        }
    }

    public void RefreshInfo()
    {
        if (GemView != null)
        {
            // Re-reads the pack counts for every cell, so the names stay current after the
            // inventory changes without rebuilding the grid.
            for (int iCell = 0; iCell < GemView.GetCellCount(); iCell++)
            {
                SetNameInfo(iCell);
            }
        }
    }

    void OnDestroy()
    {
        mSelectGemAction = null;
        mShowInfo.Clear();
        mShowInfo = null;
    }
}
