/*
 * Holds the player's titles as UETitleInfo records, built once from the title table joined with
 * TITLE_PROP_CONFIG and then kept in step with server messages. getList does a full sync, while
 * AddTitle and DeleteTitle change one title. Each of the three then refreshes the title red point
 * and recomputes the highest-power title. Tick counts down timed titles and revokes them on
 * expiry, while SortTitle and the GetAllHave helpers feed the display from the CanUse flags.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using BelraVex;

//称号信息
public class UETitleInfo
{
    //id
    public int id ;
    //名称
    public string name;
    //图标路径
    public  string imgPath;
    //解锁条件
    public string unLock;
    //时间限制
    public string timeLimit;
    //持续时长
    public double duratioon;
    //配置持续时长
    public double configDuration;
    //类型
    public int type;
    //颜色
    public string color;
    //属性id
    public uint propId;
    //特效路径Id
    public uint effectPathId;
    //属性信息
    public List<string> propInfo;
    //战斗力
    public int fightPower;
    //是否可以使用
    public bool CanUse;
    //是否正在使用
    public bool isUsing;
    //是否战斗力最高
    public bool isHighestpower;
    //是否显示红点
    public bool isRed;
    //是否需要时间持续
    public bool needTick;

    public UETitleInfo()
    {
       

    }

    /// <summary>
    /// An id of 0 means no effect and gives null.
    /// </summary>
    public string GetEffectPath()
    {
        if(effectPathId > 0)
        {
            return UEGlobal.GetDataMan().GetPathByID(effectPathId);
        }
        return null;
    }
}
//称号管理器
public class UETitleMan
{
    public List<UETitleInfo> titleInfo;
   

    /// <summary>
    /// Created when the class is first used, so Init reads the table at that point; Get only
    /// rebuilds the instance if it was nulled.
    /// </summary>
    private static UETitleMan mInstance = new UETitleMan();

    protected UETitleMan()
    {
        Init();
    }

    public static UETitleMan Get()
    {
        if (mInstance == null)
        {
            mInstance = new UETitleMan();
        }

        return mInstance;
    }

    public void Release()
    {

    }


    //表格加载
    public  void Init()
    {
        // Rows that are null or have no TITLE_PROP_CONFIG entry are skipped, so titleInfo may hold
        // fewer items than the table.
        List<UIDataTitle> datalist = UIDataUtil.GetLstTitle();
        titleInfo = new List<UETitleInfo>();
        for (int i = 0; i < datalist.Count; i++)
        {
            if (datalist[i] == null)
            {
                UELogMan.LogError("title xml is error", LoggerFile.LF_DEFAULT);
                continue;
            }

            DATA_TYPE dataType;
            TITLE_PROP_CONFIG tableData = UEGlobal.GetDataMan().GetData((uint)datalist[i].titleID,
                ID_SPACE.ID_SPACE_CONFIG, out dataType) as TITLE_PROP_CONFIG;

            if (tableData == null)
            {
                continue;
            }

            UETitleInfo title = new UETitleInfo();
            // The id comes from the config record, not from the row's titleID, and is the key
            // every later lookup uses.
            title.id = (int)tableData.id_title;
            title.imgPath = datalist[i].imgPath;
            title.name = datalist[i].name;
            // Any & in the name shows as a space.
            title.name = title.name.Replace("&", " ");
            title.duratioon = tableData.duration;
            // configDuration keeps the table value, while duratioon is overwritten by server sync
            // and counted down; a configDuration of 0 keeps a title from taking a timed expiry in
            // getList and AddTitle.
            title.configDuration = tableData.duration;
            title.timeLimit = datalist[i].timeLimit;
            title.unLock = datalist[i].unlock;
            title.propInfo = UEGlobal.GetAddonPropsDescByAddonPackID(tableData.id_prop);
            title.propId = tableData.id_prop;
            title.effectPathId = tableData.effect_path_id;
            title.fightPower = datalist[i].titleFightPower;
            title.type = datalist[i].titleType;
            title.color = datalist[i].titleColor;
           

            // Every title starts as not owned until a server message says otherwise.
            title.CanUse = false;
            title.isUsing = false;
            title.isHighestpower = false;
            title.isRed = false;
            title.needTick = true;
            titleInfo.Add(title);
        }

      
    }

    //设置称号文本颜色
    public  string setNameLabelColor(string name,string color)
    {
        // Empty or null names come back unchanged; otherwise the color prefix goes in front and
        // [-] closes it.
        string tempName = name;
        if (!(string.IsNullOrEmpty(name)))
        {
            tempName = color + name + "[-]";
        }
        return tempName;
    }

    public  bool isRedShow()
    {
        //统计红点
        List<UIDataRedPointLevel> list = UIDataUtil.GetLstRedPointLevel();
        int level = UEGlobal.GetHostPlayerLevel();
        // When the first red-point level row's title_limit is limited, no title red point shows at
        // all; otherwise one owned, unviewed title is enough.
        if(list != null && list.Count > 0 && UEGlobal.IsLimited(list[0].title_limit))
        {
            return false;
        }
        for (int i = 0; i < titleInfo.Count; i++)
        {
            if (titleInfo[i].isRed && titleInfo[i].CanUse)
            {
                return true;
            }

        }
        return false;

    }

    public UETitleInfo getTitleInfo(int id)
    {
        for (int i = 0; i < titleInfo.Count; i++)
        {
            if (titleInfo[i].id == id)
            {
                return titleInfo[i];
            }
        }
        return null;
    }

    //控制称号持续时间
    public void Tick(uint deltime)
    {
        // Only owned titles with needTick count down. Example: duratioon 2.0 and deltime 500 leave
        // 1.5; the first call after it reaches 0 or below revokes the title and stops ticking,
        // with no red point or highest-power refresh.
        for (int i = 0; i < titleInfo.Count; i++)
        {
            if (titleInfo[i].CanUse && titleInfo[i].needTick)
            {
                if (titleInfo[i].duratioon > 0)
                {
                    titleInfo[i].duratioon = titleInfo[i].duratioon - deltime * 0.001;
                }
                else
                {
                    titleInfo[i].CanUse = false;
                    titleInfo[i].needTick = false;
                }
            }


        }
    }
    //计算战斗力最高称号
    public  void setHighestFightPower()
    {
        // Starting at -1 lets a title with 0 fight power win, and the strict comparison keeps the
        // first of tied titles in list order. If nothing is owned, the second pass only clears the
        // flags.
        int power = -1;
        int tempId = 0;
        for (int i = 0; i < titleInfo.Count; i++)
        {
            if (titleInfo[i].CanUse)
            {
                if (power < titleInfo[i].fightPower)
                {
                    power = titleInfo[i].fightPower;
                    tempId = titleInfo[i].id;
                }
            }
        }
        for (int i = 0; i < titleInfo.Count; i++)
        {
            titleInfo[i].isHighestpower = false;
            if (titleInfo[i].CanUse)
            {
                if (titleInfo[i].id == tempId)
                {
                    titleInfo[i].isHighestpower = true;
                }
            }
        }
    }

    /// <summary>
    /// needTick and duratioon are left as they were.
    /// </summary>
    public  void clearShowInfo()
    {
        //重置各类标记位
        for (int i = 0; i < titleInfo.Count; i++)
        {
            titleInfo[i].CanUse = false;
            titleInfo[i].isUsing = false;
            titleInfo[i].isHighestpower = false;
            titleInfo[i].isRed = false;
        }
    }

    //称号列表同步
    public  void getList(UEGSS2CTitleList cmd)
    {
        var list = cmd.titles;

        // A null title array leaves all state untouched; otherwise every flag is reset first, so
        // titles missing from the array become not owned.
        if(list == null)
        {
            return;
        }
        clearShowInfo();
       
        
        for (int i = 0; i < list.Length; i++)
        {
            var temp = list[i];
           
            for (int j = 0; j < titleInfo.Count; j++)
            {
                if (titleInfo[j].id == temp.title)
                {
                    // Timeout 0 and 1 both mean no expiry.
                    if (temp.timeout == 0)
                    {
                        titleInfo[j].CanUse = true;
                        titleInfo[j].isRed = !temp.viewed;
                        //无期限
                        titleInfo[j].needTick = false;
                    }
                    //称号有效期为1，表示永久有效
                    if (temp.timeout == 1)
                    {
                        titleInfo[j].CanUse = true;
                        titleInfo[j].isRed = !temp.viewed;
                        titleInfo[j].needTick = false;
                    }
                    // Larger values are absolute server times: a timeout of 1000600 against a
                    // server time of 1000000 leaves 600 in duratioon. Titles whose configDuration
                    // is 0 are not marked owned in this branch.
                    if (temp.timeout > 1)//取得期限
                    {
                        if (titleInfo[j].configDuration > 0)
                        {
                            titleInfo[j].CanUse = true;
                            titleInfo[j].isRed = !temp.viewed;
                            //获取当前时间
                            int currTime = UEGlobal.GetGame().GetServGMTTime();
                            int time = (int)(temp.timeout - currTime);
                            titleInfo[j].duratioon = time;
                            titleInfo[j].needTick = true;
                        }

                    }
                    //判断称号是否正在使用
                    if (titleInfo[j].id == cmd.cur_title_id)
                    {
                        titleInfo[j].isUsing = true;
                        UEGlobal.GetHostPlayer().mTitleInfo = titleInfo[j];
                    }
                }
            }

        }

        //扣红点
        if (UEGlobal.GetRedPointMan() != null)
        {
            UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Title, isRedShow());
        }
        //战斗力最高
        setHighestFightPower();

    }

    /// <summary>
    /// Clears isUsing everywhere and sets it on the title with this id; an unknown id leaves no
    /// title in use.
    /// </summary>
    public  void setCurTitle(int id)
    {
        for (int i = 0; i < titleInfo.Count; i++)
        {
            titleInfo[i].isUsing = false;
            if (titleInfo[i].id == id)
            {
                titleInfo[i].isUsing = true;
            }
        }
    }

    /// <summary>
    /// Unlike getList, CanUse and isRed are set before the timeout check, so a timed title whose
    /// configDuration is 0 is owned without a change to its countdown.
    /// </summary>
    public  void AddTitle(UEGSS2CPlayerAddTitle cmd)
    {
        int titleId = cmd.title;
        for (int i = 0; i < titleInfo.Count; i++)
        { 
            if (titleInfo[i].id == titleId)
            {
                titleInfo[i].CanUse = true;
                titleInfo[i].isRed = true;
                if (cmd.timeout == 1 || cmd.timeout == 0)
                {
                    titleInfo[i].needTick = false;
                }
                if (cmd.timeout > 1)//取得期限
                {
                    if (titleInfo[i].configDuration > 0)
                    {
                        int currTime = UEGlobal.GetGame().GetServGMTTime();
                        int time = (int)(cmd.timeout - currTime);
                        titleInfo[i].duratioon = time;
                        titleInfo[i].needTick = true;
                    }

                }
            }
        }

        if (UEGlobal.GetRedPointMan() != null)
        {
            UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Title, isRedShow());
        }
        //战斗力最高
        setHighestFightPower();
    }

    /// <summary>
    /// Clears the ownership, red point and in-use flags of the title with cmd.title, then refreshes
    /// the red point and the highest-power flag.
    /// </summary>
    public void DeleteTitle(UEGSS2CPlayerDelTitle cmd)
    {
        for (int i = 0; i < titleInfo.Count; i++)
        {

            for (int j = 0; j < titleInfo.Count; j++)
            {
                if (titleInfo[i].id == cmd.title)
                {
                    titleInfo[i].CanUse = false;
                    titleInfo[i].isRed = false;

                    if (titleInfo[i].isUsing)
                    {
                        titleInfo[i].isUsing = false;

                    }
                }


            }
        }

        if (UEGlobal.GetRedPointMan() != null)
        {
            UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Title, isRedShow());
        }
        //战斗力最高
        setHighestFightPower();
    }

    public void SortTitle()
    {
        titleInfo.Sort(new System.Comparison<UETitleInfo>(sortTitle));
    }

    /// <summary>
    /// Owned titles come before unowned ones, and unowned ones are ordered by id. Among owned
    /// titles the order is in use, then highest power, then red point, then id; two in-use or two
    /// highest-power titles compare equal. Example: owned ids 7 with a red point and 3 without,
    /// neither in use nor highest, sort as 7, 3.
    /// </summary>
    private int sortTitle(UETitleInfo a, UETitleInfo b)
    {
        if (a.CanUse == true && b.CanUse == false)
        {
            return -1;
        }
        else if (a.CanUse == false && b.CanUse == true)
        {
            return 1;
        }
        else if (a.CanUse == false && b.CanUse == false)
        {
            return a.id.CompareTo(b.id);
        }

        if (a.isUsing == true && b.isUsing == false)
        {
            return -1;
        }
        else if (b.isUsing == true && a.isUsing == false)
        {
            return 1;
        }
        else if (b.isUsing == true && a.isUsing == true)
        {
            return 0;
        }

        if (a.isHighestpower == true && b.isHighestpower == false)
        {
            return -1;
        }
        else if (b.isHighestpower == true && a.isHighestpower == false)
        {
            return 1;
        }
        else if (b.isHighestpower == true && a.isHighestpower == true)
        {
            return 0;
        }

        if (a.isRed == true && b.isRed == false)
        {
            return -1;
        }
        else if (b.isRed == true && a.isRed == false)
        {
            return 1;
        }

        return a.id.CompareTo(b.id);
    }

    public List<string> GetAllHaveTitleDesc()
    {
        // Collects propId from every owned title and hands the list to UEPropUtil to merge the
        // descriptions.
        List<uint> propId = GetAllHaveTitlePropId();
        List<string> props = UEPropUtil.GetAddonPropsDescMergedByAddonPackIDs(propId);
        return props;
    }

    private List<uint> GetAllHaveTitlePropId()
    {
        List<uint> titlesPropId = new List<uint>();
        List<UETitleInfo> haveTitles = GetAllHaveTitle();
        for (int i = 0; i < haveTitles.Count; ++i)
        {
            titlesPropId.Add(haveTitles[i].propId);
        }
        return titlesPropId;
    }

    /// <summary>
    /// Sum of fightPower over owned titles; 0 when none is owned.
    /// </summary>
    public int GetAllHaveTitleFightPower()
    {
        int fightPower = 0;
        List<UETitleInfo> haveTitles = GetAllHaveTitle();
        for (int i = 0; i < haveTitles.Count; ++i)
        {
            fightPower += haveTitles[i].fightPower;
        }
        return fightPower;
    }

    /// <summary>
    /// A null titleInfo gives an empty list.
    /// </summary>
    private List<UETitleInfo> GetAllHaveTitle()
    {
        List<UETitleInfo> haveTitles = new List<UETitleInfo>();
        if (titleInfo != null)
        {
            for (int i = 0; i < titleInfo.Count; ++i)
            {
                if (titleInfo[i].CanUse == true)
                {
                    haveTitles.Add(titleInfo[i]);
                }
            }
        }

        return haveTitles;
    }
}
