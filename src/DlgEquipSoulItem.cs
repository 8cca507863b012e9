/*
 * Shows an equipment-soul inventory item. Each refresh runs the base item setup, then fills a star
 * grid, star count, reinforce badge, score and slot icon from the item, or hides and clears them
 * when the item is not an equipment soul. Star cells are placed from a layout table picked by how
 * many cells the grid created. The equipped marker is switched off at the end of every refresh, so
 * SetIsEquiped must be called after the content is set for its state to last.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoTable;

public class DlgEquipSoulItem : DlgInventoryItem
{
    /// <summary>
    /// One layout per star count: entry k of StarPos holds the positions used when k+1 stars are
    /// shown.
    /// </summary>
    [System.Serializable]
    public class StarPostion
    {
        public List<Vector3> pos;
    }
    public List<StarPostion> StarPos;
    public DlgGridView StarView;
    public UILabel StarLabel;
    public UILabel ScoreLabel;
    public UISprite PartSprite;
    public GameObject EquipedNode;
    UEIvtrEquipSoul mSoulItem;
    protected override void SetItemContent()
    {
        base.SetItemContent();
        if (IvtrItem != null && IvtrItem.ClassID == IVTR_ITEMCLASS.ICID_EQUIPSOUL)
        {
            mSoulItem = IvtrItem as UEIvtrEquipSoul;
            if (mSoulItem == null)
                return;

            if( StarView != null)
            {
                StarView.Show(true);
                // The grid gets one cell per star, and the layout is applied only once the grid
                // has updated its cells.
                StarView.Init((int)mSoulItem.Star, StarCreate);
                StarView.UpdateView();
                SetStarPostion();
            }
            if(StarLabel != null)
                StarLabel.text = mSoulItem.Star.ToString();
            
            int reValue = mSoulItem.GetReinforceLv();
            // A reinforce level of 0 hides the badge; any other level shows the number on a
            // background tinted by the item's quality color.
            if (reValue == 0)
            {
                if (_reinforce != null)
                    _reinforce.text = string.Empty;

                if (ReinforceBg != null)
                    ReinforceBg.gameObject.SetActive(false);
            }
            else
            {
                if (_reinforce != null)
                    _reinforce.text = reValue.ToString();

                if (ReinforceBg != null)
                {
                    ReinforceBg.gameObject.SetActive(true);
                    ReinforceBg.color = UEUtility.GetQualityColor32(mSoulItem.Quality);
                }
            }

            if (mSoulItem.DynaData == null)
            {
                if (PartSprite != null)
                    PartSprite.gameObject.SetActive(false);
                if (ScoreLabel != null)
                    ScoreLabel.text = string.Empty;
            }
            else
            {
                if(ScoreLabel != null)
                    ScoreLabel.text = string.Format(UEGlobal.GetString("EQUIP_SOUL_SCORE"), mSoulItem.GetScore());
                if (PartSprite != null)
                {
                    PartSprite.gameObject.SetActive(true);
                    UEUITools.SetSpriteName(PartSprite, UIUtility.GetEquipDefaultIcon(mSoulItem.GetInlayMask()));
                }
            }


        }
        else
        {
            if(PartSprite != null)
                PartSprite.gameObject.SetActive(false);
            if(StarView != null)
                StarView.Show(false);
            if (ScoreLabel != null)
                ScoreLabel.text = string.Empty;
            if (StarLabel != null)
                StarLabel.text = string.Empty;
        }

        if (EquipedNode != null)
            EquipedNode.SetActive(false);
    }
    
    void StarCreate(DlgGridCell cell, int index)
    {
    }
    void SetStarPostion()
    {
        if (StarView == null)
            return;
        int num = StarView.GetCellCount();
        // Example: 3 cells use StarPos[2] and move cells 0 to 2 to its first three positions,
        // while zero cells or more cells than layouts leave the grid's own placement.
        if (num > StarPos.Count || num <= 0)
            return;
        var cfg = StarPos[num - 1];
        if (cfg == null || cfg.pos == null)
            return;

        for (int i = 0; i < num; i++)
        {
            var cell = StarView.GetCell(i);
            // Cells past the end of the layout's position list keep their current position.
            if (cell != null && i < cfg.pos.Count)
            {
                var where = cfg.pos[i];
                cell.transform.localPosition = new Vector3(where.x, where.y, where.z);
            }
        }
    }

    public void SetIsEquiped( bool equip )
    {
        if (EquipedNode != null)
            EquipedNode.SetActive(equip);
    }
}
