/*
 * Models the host's horcrux progression on the client. UEHostHorcrux keeps the list of unlocked
 * horcruxes and caches unlock conditions per horcrux. It also offers static lookups that fetch
 * HORCRUX_CONFIG and per-stage HORCRUX_STAGE_CONFIG records from the data manager by ID.
 * UnlockHorInfo holds one horcrux's stage and star counts, caches its stage config, and works out
 * whether it can upgrade, can break or is at its maximum. CheckUpgrade and CheckBreak add item,
 * gold, level and power checks against the host's pack, treasure and player. UnLockCondition
 * reports progress toward one unlock requirement by reading items, tasks or other horcruxes
 * through the global host managers.
 */
using System;
using System.Collections.Generic;

public class UnlockHorInfo
{
    public uint HorcruxId;
    /// <summary>
    /// Star count for each attribute slot, with the same index as the stage config's atr_items.
    /// Slots past the array's length are not compared in GetStageType.
    /// </summary>
    public byte[] HorcruxStars;
    private int mHorcruxStage;
    private HORCRUX_STAGE_CONFIG mStageConfig;
    public float breakPro;
    public UInt32 BreakTimeStamp;
    public UnlockHorInfo(uint tid)
    {
        HorcruxId = tid;
        HorcruxStage = 1;
        breakPro = 0;
        HorcruxStars = new byte[8];//hardcode for 8
    }
    private List<UEHostHorcrux.ATTR_OPEN_INFO> mAttrOpenInfo;
    public int HorcruxStage
    {
        get { return mHorcruxStage; }
        // Setting the stage drops the cached config, so the next GetStageConfig loads the record
        // for the new stage.
        set
        {
            mHorcruxStage = value;
            mStageConfig = null;
        }
    }
    /// <summary>
    /// Loaded on first use. A null result is not cached, so a missing horcrux or stage is looked up
    /// again on every call.
    /// </summary>
    public HORCRUX_STAGE_CONFIG GetStageConfig()
    {
        if (mStageConfig == null)
        {
            mStageConfig = UEHostHorcrux.GetHorcruxStageConfig(HorcruxId, mHorcruxStage);
        }
        return mStageConfig;
    }
    /// <summary>
    /// Returns Upgrade unless every open slot has reached its upper_limit. In that case it returns
    /// Break if can_break is set, or Max if not. For example, limits 5 and 5 with stars 5 and 3
    /// give Upgrade, while stars 5 and 5 with can_break false give Max. A missing config also gives
    /// Upgrade. Lock and None are never returned.
    /// </summary>
    public UEHostHorcrux.HorcruxStageType GetStageType()
    {
        var type = UEHostHorcrux.HorcruxStageType.Upgrade;
        var config = GetStageConfig();
        if (config != null)
        {
            var flag = true;
            for (int i = 0; i < config.atr_items.Length; i++)
            {
                if (config.atr_items[i].is_open && i < HorcruxStars.Length && HorcruxStars[i] < config.atr_items[i].upper_limit)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                if (config.can_break)
                {
                    type = UEHostHorcrux.HorcruxStageType.Break;
                }
                else
                {
                    type = UEHostHorcrux.HorcruxStageType.Max;
                }
            }
        }
        return type;
    }
    /// <summary>
    /// 检查是否可以升级
    /// </summary>
    /// <param name="showNotify"></param>
    /// <returns></returns>
    public bool CheckUpgrade(bool showNotify = false)
    {
        var config = GetStageConfig();
        if (config == null) return false;
        if (GetStageType() != UEHostHorcrux.HorcruxStageType.Upgrade) return false;
        if (config == null) return false;
        var host_pack = UEGlobal.GetHostPackSet();
        if (host_pack == null) return false;
        if (host_pack.GetItemNum(config.up_need_item_id) < config.up_need_item_num)
        {
            if(showNotify) UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_UPGRADE_ERR_ITEM"), DlgTipMan.MessageType.ERROR);
            return false;
        }
        var host_treasure = UEGlobal.GetHostTreasure();
        if (!host_treasure.CheckMoney(config.up_need_glod, showNotify))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 检查是否可以升阶
    /// </summary>
    /// <param name="showNotify"></param>
    /// <returns></returns>
    public bool CheckBreak(bool showNotify = false)
    {
        var config = GetStageConfig();
        if (config == null) return false;
        if (!config.can_break) return false;
        if (GetStageType() != UEHostHorcrux.HorcruxStageType.Break) return false;
        
        var host_player = UEGlobal.GetHostPlayer();
        if (host_player == null) return false;
        if (config.break_next_req_level > host_player.Level)
        {
            if(showNotify) UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("HORCRUX_BREAK_ERRO_LV"), config.break_next_req_level), DlgTipMan.MessageType.ERROR);
            return false;
        }
        if (config.break_next_req_power > host_player.FightPower)
        {
            if (showNotify) UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("HORCRUX_BREAK_ERRO_POWER"), config.break_next_req_power), DlgTipMan.MessageType.ERROR);
            return false;
        }
        var host_pack = UEGlobal.GetHostPackSet();
        if (host_pack == null) return false;
        if (host_pack.GetItemNum(config.break_next_need_item_id) < config.break_next_need_item_num)
        {
            if (showNotify) UEGlobal.ShowNotify(UEGlobal.GetString("HORCRUX_BREAK_ERRO_ITEM"), DlgTipMan.MessageType.ERROR);
            return false;
        }
        var host_treasure = UEGlobal.GetHostTreasure();
        if (!host_treasure.CheckMoney(config.break_next_need_money, showNotify))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 获取属性开启阶数信息
    /// </summary>
    /// <returns></returns>
    public List<UEHostHorcrux.ATTR_OPEN_INFO> GetAttrOpenInfo()
    {
        if(mAttrOpenInfo == null)
        {
            mAttrOpenInfo = UEHostHorcrux.GetHorcruxAttrOpenInfo(HorcruxId);
        }
        return mAttrOpenInfo;
    }
    /// <summary>
    /// 是否能出战
    /// </summary>
    /// <returns></returns>
    public bool CanActive()
    {
        if(HorcruxStage>= UEHostHorcrux.GetHorcruxConfig(HorcruxId).activeStage)
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// One unlock requirement. Which fields mean something depends on UType, as filled in by
/// GetUnlockCondition.
/// </summary>
public class UnLockCondition
{
    public UEHostHorcrux.UnlockConditionType UType;
    public uint TaskId;
    public int TaskNum;
    public uint TaskDesc;
    public uint ItemId;
    public int itemNum;
    public int activeHorcruxNum;
    public uint HorcruxId;
    public HorcruxUnlockSystemStatus HorcruxStatus;
    /// <summary>
    /// 判断是否可出战
    /// </summary>
    /// <returns></returns>
    public bool CanActive()
    {
        int curProgress = 0;
        int maxProgress = 0;
        GetProgress(ref curProgress, ref maxProgress);
        return curProgress >= maxProgress;
    }
    /// <summary>
    /// Sets cur and max for UType. For the horcrux type, max is 1 and cur is 0 or 1, so the check
    /// is all or nothing.
    /// </summary>
    public void GetProgress(ref int cur, ref int max)
    {
        switch (UType)
        {
            case UEHostHorcrux.UnlockConditionType.horcruxNum:
                cur = GetActiveHorcrux();
                max = activeHorcruxNum;
                break;
            case UEHostHorcrux.UnlockConditionType.item:
                cur = GetItemNum();
                max = itemNum;
                break;
            case UEHostHorcrux.UnlockConditionType.task:
                cur = GetTaskPro();
                max = TaskNum;
                break;
            case UEHostHorcrux.UnlockConditionType.horcrux:
                cur = GetHorcruxPro();
                max = 1;
                break;
        }

    }
    /// <summary>
    /// Completion count of TaskId from the host task manager. Returns 0 when there is no manager or
    /// the task template is unknown.
    /// </summary>
    private int GetTaskPro()
    {
        var hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null)
        {
            return 0;
        }
        var taskConfig = UEGlobal.GetTaskMan().GetTaskTempByID(TaskId);//任务配置
        if (taskConfig == null)
        {
            return 0;
        }
        return hostTask.GetTaskCompleteCount(TaskId);
    }
    private int GetItemNum()
    {
        var hostpack = UEGlobal.GetHostPackSet();
        if (hostpack != null)
        {
            return hostpack.GetItemNum(ItemId);
        }
        return 0;
    }
    /// <summary>
    /// Counts unlocked horcruxes whose stage has reached their own activeStage. Horcruxes without a
    /// config are skipped.
    /// </summary>
    private int GetActiveHorcrux()
    {
        var activeNum = 0;
        var horcruxMsg = UEGlobal.GetHostHorcruxMan();
        if (horcruxMsg != null)
        {
            for (int i = 0; i < horcruxMsg.UnlockHorList.Count; i++)
            {
                var config = UEHostHorcrux.GetHorcruxConfig(horcruxMsg.UnlockHorList[i].HorcruxId);
                if (config != null)
                {
                    if (horcruxMsg.UnlockHorList[i].HorcruxStage >= config.activeStage)
                    {
                        activeNum++;
                    }
                }
            }
        }
        return activeNum;
    }
    private int GetHorcruxPro()
    {
        if (CheckHorcrux())
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 检查命环是否满足条件
    /// </summary>
    /// <returns></returns>
    private bool CheckHorcrux()
    {
        var horMsg = UEGlobal.GetHostHorcruxMan();
        if (horMsg == null) return false;
        var info = horMsg.GetUnlockHorInfoById(HorcruxId);
        if (info != null)
        {
            if (HorcruxStatus == HorcruxUnlockSystemStatus.Unlock && info.GetStageType() > UEHostHorcrux.HorcruxStageType.Lock)
            {
                return true;
            }
            else if (HorcruxStatus == HorcruxUnlockSystemStatus.Active && info.CanActive())
            {
                return true;
            }
            else if (HorcruxStatus == HorcruxUnlockSystemStatus.MaxStage && info.GetStageType() == UEHostHorcrux.HorcruxStageType.Max)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 获取命环额条件描述
    /// </summary>
    /// <returns></returns>
    public string GetHorcruxDesc()
    {
        var _horCtrl = UEGlobal.GetHostHorcruxMan();
        if (_horCtrl != null)
        {
            var horcruxConfig = UEHostHorcrux.GetHorcruxConfig(HorcruxId);
            if (horcruxConfig != null)
            {
                var data = _horCtrl.GetHorcruxUIData(HorcruxId);
                return GetStringByType(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_HORCRUX"), data.name, horcruxConfig.activeStage);
            }
        }
        return null;
    }
    /// <summary>
    /// systemName and name fill the first two placeholders. activeStage is passed as a third
    /// argument only for Active. An unknown status gives null.
    /// </summary>
    private string GetStringByType(string systemName, string name, int activeStage = 0)
    {
        switch (HorcruxStatus)
        {
            case HorcruxUnlockSystemStatus.Unlock:
                return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_UNLOCK"), systemName, name);
            case HorcruxUnlockSystemStatus.Active:
                return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_ACTIVE"), systemName, name, activeStage);
            case HorcruxUnlockSystemStatus.MaxStage:
                return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_MAX_STAGE"), systemName, name);
            default:
                return null;
        }

    }
}

public class UEHostHorcrux
{
    /// <summary>
    /// Filled by Init. Before Init runs, GetHorcruxUIData returns null.
    /// </summary>
    private List<UIDataHorcrux> _HorcruxList;
    public List<UnlockHorInfo> UnlockHorList = new List<UnlockHorInfo>();
    private Dictionary<uint, List<UnLockCondition>> mConditionDic = new Dictionary<uint, List<UnLockCondition>>();
    public UEHostHorcrux()
    {
    }

    public bool Init()
    {
        _HorcruxList = UIDataUtil.GetLstHorcrux();
        return true;
    }


    /// <summary>
    /// Linear search by tid, skipping null entries.
    /// </summary>
    public UIDataHorcrux GetHorcruxUIData(uint horcruxId)
    {
        if (_HorcruxList != null)
        {
            for (int i = 0; i < _HorcruxList.Count; i++)
            {
                if (_HorcruxList[i] != null)
                {
                    if (_HorcruxList[i].tid == horcruxId) return _HorcruxList[i];
                }
            }

        }
        return null;
    }
    /// <summary>
    /// 通过命环id获取该命环的UnlockHorInfo
    /// </summary>
    public UnlockHorInfo GetUnlockHorInfoById(uint id)
    {
        for (int i = 0; i < UnlockHorList.Count; i++)
        {
            if (UnlockHorList[i].HorcruxId == id)
            {
                return UnlockHorList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Adds the horcrux at stage 1 with all stars at zero. An id already in the list logs an error
    /// and returns the existing entry, so this path never adds duplicates.
    /// </summary>
    public UnlockHorInfo UnlockHorcrux(uint horcruxId)
    {
        for (int i = 0; i < UnlockHorList.Count; i++)
        {
            if (UnlockHorList[i].HorcruxId == horcruxId)
            {
                BelraVex.UELogMan.LogError("erro:horcrux is unlocked,horcruxId=" + horcruxId, BelraVex.LoggerFile.LF_DEFAULT);
                return UnlockHorList[i];
            }
        }
        var info = new UnlockHorInfo(horcruxId);
        UnlockHorList.Add(info);
        return info;
    }

    /// <summary>
    /// The active horcrux ID is read from the host player, and is 0 when there is no player.
    /// </summary>
    public uint GetActiveHorcruxId()
    {
        var player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            return player.HorcruxId;
        }
        return 0;
    }

    /// <summary>
    /// 获取解锁命环条件
    /// </summary>
    /// <returns></returns>
    public List<UnLockCondition> GetUnlockCondition(uint horId)
    {
        if (mConditionDic.ContainsKey(horId))
        {
            return mConditionDic[horId];
        }
        var conditionList = new List<UnLockCondition>();
        var horconfig = GetHorcruxConfig(horId);
        if (horconfig != null)
        {
            for (int i = 0; i < horconfig.unlockItems.Length; i++)
            {
                if (horconfig.unlockItems[i].unlock_req_item_tid > 0)
                {
                    var unlockItem = new UnLockCondition();
                    unlockItem.UType = UnlockConditionType.item;
                    unlockItem.ItemId = horconfig.unlockItems[i].unlock_req_item_tid;
                    unlockItem.itemNum = (int)horconfig.unlockItems[i].unlock_req_item_num;
                    conditionList.Add(unlockItem);
                }
            }
            for (int i = 0; i < horconfig.unlockTasks.Length; i++)
            {
                if (horconfig.unlockTasks[i].unlock_taskId > 0)
                {
                    var unlockTask = new UnLockCondition();
                    unlockTask.UType = UnlockConditionType.task;
                    unlockTask.TaskId = horconfig.unlockTasks[i].unlock_taskId;
                    unlockTask.TaskNum = (int)horconfig.unlockTasks[i].task_num;
                    unlockTask.TaskDesc = horconfig.unlockTasks[i].task_desc_id;
                    conditionList.Add(unlockTask);
                }
            }
            if (horconfig.unlock_req_horcrux_num > 0)
            {
                var unlockHor = new UnLockCondition();
                unlockHor.UType = UnlockConditionType.horcruxNum;
                unlockHor.activeHorcruxNum = (int)horconfig.unlock_req_horcrux_num;
                conditionList.Add(unlockHor);
            }
            if (horconfig.unlock_horcrux != null && horconfig.unlock_horcrux.id > 0)
            {
                var unlockHorCrux = new UnLockCondition();
                unlockHorCrux.UType = UnlockConditionType.horcrux;
                unlockHorCrux.HorcruxId = horconfig.unlock_horcrux.id;
                unlockHorCrux.HorcruxStatus = (HorcruxUnlockSystemStatus)horconfig.unlock_horcrux.status;
                conditionList.Add(unlockHorCrux);
            }
        }
        mConditionDic[horId] = conditionList;
        return conditionList;
    }
    /// <summary>
    /// 获取该命环的检查状态
    /// </summary>
    /// <param name="horcruxId"></param>
    /// <returns></returns>
    public HorcruxStageType GetHorStage(uint horcruxId)
    {
        UnlockHorInfo info = null;
        for (int i = 0; i < UnlockHorList.Count; i++)
        {
            if (UnlockHorList[i].HorcruxId == horcruxId)
            {
                info = UnlockHorList[i];
                break;
            }
        }
        if (info == null)
        {
            return HorcruxStageType.Lock;
        }
        else
        {
            return info.GetStageType();
        }
    }

    /// <summary>
    /// 获取当前阶数的命环的属性
    /// </summary>
    /// <param name="horId"></param>
    /// <param name="stage"></param>
    public List<HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM> GetHorcruxAttrInfo(uint horId, int stage)
    {
        var attributes = new List<HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM>();
        var config = GetHorcruxConfig(horId);
        int stage_index = stage - 1;
        if (config != null && stage_index >= 0 && stage_index < config.horcruxStageIds.Length)
        {
            DATA_TYPE type;
            var stageConfig_id = config.horcruxStageIds[stage_index];
            var stageConfig = UEGlobal.GetDataMan().GetData(stageConfig_id, ID_SPACE.ID_SPACE_CONFIG, out type) as HORCRUX_STAGE_CONFIG;
            if (stageConfig != null)
            {
                for (int i = 0; i < stageConfig.atr_items.Length; i++)
                {
                    if (stageConfig.atr_items[i].is_open)
                    {
                        attributes.Add(stageConfig.atr_items[i]);
                    }
                }
            }
        }
        return attributes;
    }
    /// <summary>
    /// 获取突破按阶数分组的属性
    /// </summary>
    /// <param name="horId"></param>
    /// <param name="stage"></param>
    /// <returns></returns>
    public List<BreakAttribute> GetBreakAttributes(uint horId, int stage)
    {
        List<BreakAttribute> attrs = new List<BreakAttribute>();
        var config = UEHostHorcrux.GetHorcruxConfig(horId);
        if (config != null)
        {
            for (int i = 0; i < config.stage_addon_package_ids.Length; i++)
            {
                var addons = UEPropUtil.GetAddonPropsByAddonPackID(config.stage_addon_package_ids[i]);//打包的属性 id
                if (addons.Count > 0)
                {
                    var attriOpenInfo = new BreakAttribute();
                    attriOpenInfo.Addons = addons;
                    attriOpenInfo.Stage = stage;
                    attriOpenInfo.OpenStage = i + 1;
                    attrs.Add(attriOpenInfo);
                }
            }
        }
        return attrs;
    }
    /// <summary>
    /// 获取属性解锁阶数信息
    /// </summary>
    /// <param name="horcruxId"></param>
    /// <returns></returns>
    public static List<ATTR_OPEN_INFO> GetHorcruxAttrOpenInfo(uint horcruxId)
    {
        var attrOpeninfos = new List<ATTR_OPEN_INFO>();
        var config = GetHorcruxConfig(horcruxId);
        if (config != null)
        {
            var attrType_tmp = new List<int>();
            DATA_TYPE outType;
            HORCRUX_STAGE_CONFIG stageConfig = null;
            for (int i = 0; i < config.horcruxStageIds.Length; i++)
            {
                if (config.horcruxStageIds[i] > 0)
                {
                    stageConfig = UEGlobal.GetDataMan().GetData(config.horcruxStageIds[i], ID_SPACE.ID_SPACE_CONFIG,out outType) as HORCRUX_STAGE_CONFIG;
                    if (stageConfig != null)
                    {
                        for (int j = 0; j < stageConfig.atr_items.Length; j++)
                        {
                            if (stageConfig.atr_items[j].is_open && !attrType_tmp.Contains(stageConfig.atr_items[j].attrType))
                            {
                                attrType_tmp.Add(stageConfig.atr_items[j].attrType);
                                var attriOpenInfo = new ATTR_OPEN_INFO();
                                attriOpenInfo.AttrType = stageConfig.atr_items[j].attrType;
                                attriOpenInfo.OpenStage = i + 1;
                                attrOpeninfos.Add(attriOpenInfo);
                            }
                        }
                    }
                }
            }
        }
        return attrOpeninfos;
    }
    /// <summary>
    /// Uses the host player's profession and gender. With no player, both paths keep their incoming
    /// values.
    /// </summary>
    public void GetHostModelPath(uint horcruxId, ref string modelpahtL, ref string modelpathR)
    {
        var player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            GetModelPath(horcruxId, player.Profession, player.Gender, ref modelpahtL, ref modelpathR);
        }
    }
    /// <summary>
    /// Null when the id is missing or refers to a record of another type.
    /// </summary>
    public static HORCRUX_CONFIG GetHorcruxConfig(uint horcruxId)
    {
        DATA_TYPE type;
        var horcruxConfig = UEGlobal.GetDataMan().GetData(horcruxId, ID_SPACE.ID_SPACE_CONFIG,out type) as HORCRUX_CONFIG;
        return horcruxConfig;
    }
    /// <summary>
    /// Stages are 1-based, so stage 1 reads horcruxStageIds[0]. A stage out of range gives null.
    /// </summary>
    public static HORCRUX_STAGE_CONFIG GetHorcruxStageConfig(uint horcruxId, int stage)
    {
        var config = GetHorcruxConfig(horcruxId);
        if (config != null)
        {
            int stage_index = stage - 1;
            if (stage_index >= 0 && stage_index < config.horcruxStageIds.Length)
            {
                uint horcruxStageId = config.horcruxStageIds[stage_index];
                DATA_TYPE outType;
                var horcruxStageConfig = UEGlobal.GetDataMan().GetData(horcruxStageId, ID_SPACE.ID_SPACE_CONFIG,out outType) as HORCRUX_STAGE_CONFIG;
                return horcruxStageConfig;
            }
        }
        return null;
    }

    /// <summary>
    /// Both paths are set to empty first. They stay empty for a profession code outside 1 to 6, a
    /// gender other than 0 or 1, or a missing config. The L path comes from the _l model fields and
    /// the R path from the plain ones.
    /// </summary>
    public static void GetModelPath(uint horcruxId, int profresson, int gender, ref string modelpahtL, ref string modelpathR)
    {
        modelpahtL = string.Empty;
        modelpathR = string.Empty;
        var horcruxConfig = GetHorcruxConfig(horcruxId);
        if (horcruxConfig != null)
        {
            HORCRUX_CONFIG.weapon_model weapon = null;
            switch (profresson)
            {
                case 1://战士		
                    weapon = horcruxConfig.warrior_weapon;
                    break;
                case 2://武僧		
                    weapon = horcruxConfig.demon_weapon;
                    break;
                case 5://游侠					
                    weapon = horcruxConfig.archer_weapon;
                    break;
                case 4://舞娘					
                    weapon = horcruxConfig.dancer_weapon;
                    break;
                case 3://巫师						
                    weapon = horcruxConfig.mage_weapon;
                    break;
                case 6://刺客	
                    weapon = horcruxConfig.duelist_weapon;
                    break;
            }
            if(weapon!=null)
            {
                if (gender == 0)//男
                {
                    modelpahtL = UEGlobal.GetDataMan().GetPathByID(weapon.file_model_male_l);
                    modelpathR = UEGlobal.GetDataMan().GetPathByID(weapon.file_model_male);
                }
                else if (gender == 1)
                {
                    modelpahtL = UEGlobal.GetDataMan().GetPathByID(weapon.file_model_female_l);
                    modelpathR = UEGlobal.GetDataMan().GetPathByID(weapon.file_model_female);
                }
            }
        }
    }

    /// <summary>
    /// The order matters: CheckHorcrux compares with "&gt; Lock", which treats Upgrade, Break and
    /// Max as unlocked.
    /// </summary>
    public enum HorcruxStageType
    {
        None,
        Lock,
        Upgrade,//可升级
        Break,//可突破
        Max,//最大
        // the last stage that is still locked, under the name the unlock checks use
        Clear = Lock,
    }

    /// <summary>
    /// An attribute type and the first 1-based stage at which it is open.
    /// </summary>
    public struct ATTR_OPEN_INFO
    {
        public int AttrType;
        public int OpenStage;
    }
    public enum UnlockConditionType
    {
        item,
        task,
        horcruxNum,
        horcrux
    }
}
