/*
 * Quick action carrying an adventure task ID. It opens DlgAdventureMain on its adventure panel and
 * makes DlgAdventureLevel focus on that task. Its content shows a white or gold star, and it is
 * offered only above the configured level while the task is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class UEQuickUpgradeAdventure : UEQuickActionBase
{
    public uint taskID;
  
    public UEQuickUpgradeAdventure(UEQuickActionMan quickActionMan)
        : base(UEQuickActionMan.ActionType.UPGRADE_ADVENTURE, quickActionMan)
    {
        
    }

    public override void SetData(object data)
    {
        taskID = (uint)data;
    }

    public override void DoAction()
    {
        DlgAdventureMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgAdventureMain>(false);
        if (dlg != null)
        {
            //set cell
            dlg.OpenSubPanel(DlgAdventureMain.TabType.ADVENTURE);

            DlgAdventureLevel dlgLevel = UEGlobal.GetUIMan().GetDialog<DlgAdventureLevel>();
            if (dlgLevel != null)
            {
                dlgLevel.FocusOnTask(taskID);
            }
        }
    }

    public override void SetContent(GameObject obj)
    {
        base.SetContent(obj);

        // Takes the first entry whose simple_id or hard_id equals taskID, and simple_id is tested
        // first. Example: taskID 5 against simple_id 3, hard_id 5 turns GoldStar on and WhiteStar
        // off. If nothing matches, or the list or obj is null, both stars keep their previous
        // state.
        List<UIDataAdventure> adventures = UIDataUtil.GetLstAdventure();
        if (adventures != null && obj != null)
        {
            Transform trans1 = obj.transform.Find("WhiteStar");
            Transform trans2 = obj.transform.Find("GoldStar");

            for (int i = 0; i < adventures.Count; ++i)
            {
                if (adventures[i].simple_id == taskID)
                {
                    if (trans1 != null)
                        trans1.gameObject.SetActive(true);

                    if (trans2 != null)
                        trans2.gameObject.SetActive(false);

                    return;
                }
                else if (adventures[i].hard_id == taskID)
                {
                    if (trans1 != null)
                        trans1.gameObject.SetActive(false);

                    if (trans2 != null)
                        trans2.gameObject.SetActive(true);

                    return;
                }
            }
        }
    }

    public override uint GetID()
    {
        return taskID;
    }
    
    public override bool CanShow() 
    {
        // 对应等级
        if (UEDataUtil.GetSpecialIDConfig() != null && UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostPlayer().Level < UEDataUtil.GetSpecialIDConfig().quick_action_lvl_upgrade_adventure)
        {
            return false; 
        }
        
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        // A null task manager leaves the action shown; only a found manager with no active task
        // for this ID hides it.
        if (taskMan != null && taskMan.GetActiveTaskByID(taskID) == null) 
        {
            return false;
        }
        
        return true;
    }
}
