/*
 * When shown, rebuilds the level-up panel for the host player. It finds the class stat-gain row
 * for the player's level and prints it. It then picks the grade-up rows for the current level and
 * the next level, collects up to six icon/operation pairs from each, and feeds them to two grid
 * views. Cells in the current grid are selectable and link to their operation, while cells in the
 * next grid only show icons. The lists are rebuilt on every show and dropped on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UIDataStructure;

public class DlgLevelUnlock : DlgPanel
{
    public DlgButton _mainCon;

    public DlgGridView _currentGridView;
    public DlgGridView _nextGridView;
    public UILabel _attributeLabel;
    private const int MAX_NUM = 6;

    private List<operate_info> currentInfo;
    private List<operate_info> nextInfo;

    private struct operate_info
    {
        public string imgName;
        public int operateId;
    }

    public override void OnInit()
    {
        base.OnInit();
        _mainCon.SetOnClickCallback(OnClickClose);
    }

    private void OnClickClose()
    {
        Close();
    }

    public override void OnShow()
    {
        base.OnShow();
        UpDataCon();
    }

    private void UpDataCon()
    {
        int job = UEGlobal.GetHostPlayer().Profession;
        int level = UEGlobal.GetHostPlayer().Level;
        CHARACTER_CLASS_CONFIG classType = UEDataUtil.GetCharacterClassConfig(job);
        CHARACTER_CLASS_CONFIG.PROF_LVL_PROP lvLuData = null;
        // Starts at index 1 and takes the row before the first one whose level_required is at
        // least the player's level. With requirements 1, 10, 20 and level 15, i=1 fails and i=2
        // matches, so row 1 is used. If the level exceeds every requirement, or the table has
        // fewer than two rows, nothing is shown or changed.
        for (int i = 1; i < classType.lvl_prop_data.Length; i++)
        {
            if (level <= classType.lvl_prop_data[i].level_required)
            {
                lvLuData = classType.lvl_prop_data[i - 1];
                break;
            }
        }
        if (lvLuData == null) return;

        // The localized format string receives hp, defence and max attack as arguments 0, 1 and 2.
        _attributeLabel.text = string.Format(UEGlobal.GetString("LEVEL_UP_ATTRIBUTE"), lvLuData.lvlup_hp, lvLuData.lvlup_defence, lvLuData.lvlup_max_att);
        List<UIDataGradeUp> grarUpList = UIDataUtil.GetLstGradeUp();
        UIDataGradeUp currentGradeUpData = null;
        UIDataGradeUp nextGradeUpData = null;
        // If several rows share a level, the last one found wins for both current and next.
        for (int i = 0; i < grarUpList.Count; i++)
        {
            if (grarUpList[i].level == level)
            {
                currentGradeUpData = grarUpList[i];
            }

            if (grarUpList[i].level == (level + 1))
            {
                nextGradeUpData = grarUpList[i];
            }
        }

        // A missing row is replaced by a default instance so that the field reads below never
        // dereference null.
        if (currentGradeUpData == null)
        {
            currentGradeUpData = new UIDataGradeUp();
        }

        if (nextGradeUpData == null)
        {
            nextGradeUpData = new UIDataGradeUp();
        }

        currentInfo = new List<operate_info>();
        nextInfo = new List<operate_info>();
        // AddData drops slots without an image, so a list index no longer equals the slot number.
        // For example, if only slots 0 and 2 are filled they become indices 0 and 1.
        AddData(currentInfo, currentGradeUpData.imgName0, currentGradeUpData.operationID0);
        AddData(currentInfo, currentGradeUpData.imgName1, currentGradeUpData.operationID1);
        AddData(currentInfo, currentGradeUpData.imgName2, currentGradeUpData.operationID2);
        AddData(currentInfo, currentGradeUpData.imgName3, currentGradeUpData.operationID3);
        AddData(currentInfo, currentGradeUpData.imgName4, currentGradeUpData.operationID4);
        AddData(currentInfo, currentGradeUpData.imgName5, currentGradeUpData.operationID5);

        AddData(nextInfo, nextGradeUpData.imgName0, nextGradeUpData.operationID0);
        AddData(nextInfo, nextGradeUpData.imgName1, nextGradeUpData.operationID1);
        AddData(nextInfo, nextGradeUpData.imgName2, nextGradeUpData.operationID2);
        AddData(nextInfo, nextGradeUpData.imgName3, nextGradeUpData.operationID3);
        AddData(nextInfo, nextGradeUpData.imgName4, nextGradeUpData.operationID4);
        AddData(nextInfo, nextGradeUpData.imgName5, nextGradeUpData.operationID5);

        // The cell count comes from the filtered list, and the create and select callbacks index
        // into the same lists, so the lists must be filled before Init. Only the current grid gets
        // a select callback.
        _currentGridView.Init(currentInfo.Count, CCreateBack, CSelectBack);
        _currentGridView.UpdateView();

        _nextGridView.Init(nextInfo.Count, NCreateBack);
        _nextGridView.UpdateView();
    }

    private void AddData(List<operate_info> list, string img, int operateId)
    { 
        // Rejects both null and empty image names; the operation id alone never adds an entry.
        if (img != string.Empty&&img!=null)
        {
            operate_info info;
            info = new operate_info();
            info.imgName = img;
            info.operateId = operateId;
            list.Add(info);
        }
    }


    private void CCreateBack(DlgGridCell cell,int index)
    {
        // Both create callbacks read the sprite from the CurrentOperateCellEnum.NameImg slot of
        // the cell.
        UISprite _nameLable =cell.GetCellComponent<UISprite>((int)CurrentOperateCellEnum.NameImg);
        UEUITools.SetSpriteName(_nameLable, currentInfo[index].imgName);
    }

    private void CSelectBack(DlgGridCell cell, int index)
    {
        if (UEGlobal.GetLinkOperateMan() != null)
        {
            // Links to the stored operation id with an empty string as the second argument.
            UEGlobal.GetLinkOperateMan().LinkOperate(currentInfo[index].operateId, string.Empty);
        }
    }

    private void NCreateBack(DlgGridCell cell, int index)
    {
        UISprite _nameLable = cell.GetCellComponent<UISprite>((int)CurrentOperateCellEnum.NameImg);
        UEUITools.SetSpriteName(_nameLable, nextInfo[index].imgName);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        currentInfo = null;
        nextInfo = null;
    }
}
