/*
 * Caches awakening data for each sub-fashion: the star and advance level for each luckyID, added
 * by AddAwakeInfo and changed by StarUp and Advance. Tick requests the data once on a client, and
 * Init clears both the list and that flag so the request is sent again.
 */
using System.Collections.Generic;

//时装觉醒--返回客户端的数据包
public class AwakeInfo
{
    public int luckyID;  //子时装ID
    public int star;     //星级
    public int advance; //阶级

    public AwakeInfo() { }
}


//时装数据管理
public class UEHostLuckyAwake
{
    /// <summary>
    /// Lookups scan this list and return the first matching luckyID; AddAwakeInfo appends without
    /// checking, so for a repeated luckyID the earlier entry is the one found.
    /// </summary>
    private List<AwakeInfo> mAwakeInfo = new List<AwakeInfo>();

    bool                 _AwakeInfoCached;

	public UEHostLuckyAwake() { }

	public bool Init()
    {
        mAwakeInfo.Clear();
        _AwakeInfoCached = false;
        return true;
    }

    //查看子时装的觉醒列表
    public List<AwakeInfo> AwakeInfoList()
    {
        // Returns the live list, so callers see later changes and can modify it.
        return mAwakeInfo;
    }

    //添加觉醒信息
    public void AddAwakeInfo(int luckyID, int star, int advance)
    {
        AwakeInfo AwakeInfo = new AwakeInfo();
        AwakeInfo.luckyID = luckyID;
        AwakeInfo.star = star;
        AwakeInfo.advance = advance;
        mAwakeInfo.Add(AwakeInfo);
    }

    //服务器返回的星级升级完成后，对客户端中对应项的觉醒信息更新
    public void StarUp(int luckyID, int star)
    {
        AwakeInfo awakeInfo = GetAwakeInfoByID(luckyID);
        if (awakeInfo != null)
        {
            awakeInfo.star = star;
        }
    }

    //阶级升级完成后，对对应项的觉醒信息更新
    public void Advance(int luckyID, int advance)
    {
        AwakeInfo awakeInfo = GetAwakeInfoByID(luckyID);
        if (awakeInfo != null)
        {
            //阶级升级后，星级为0
            awakeInfo.star = 0;
            awakeInfo.advance = advance;
        }
    }


    public void Tick(uint deltaTime)
    {
        // Skipped when UEGlobal.IsServerCentral is true; the flag is set right after sending, so
        // the command goes out at most once per Init.
        if (!_AwakeInfoCached && !UEGlobal.IsServerCentral()) //客户端第一次进入时，发送命令要求返回时装觉醒信息
        {
            UEC2SCmd.AwakeInfo();

            _AwakeInfoCached = true;
        }
    }

    //根据子时装ID获取相应的觉醒信息
    public AwakeInfo GetAwakeInfoByID(int luckyID)
    {
        foreach (AwakeInfo AwakeInfo in mAwakeInfo)
        {
            if (AwakeInfo.luckyID == luckyID)
            {
                return AwakeInfo;
            }
        }
        return null;
    }

    // 获取觉醒等级Icon的名字
    public static string GetLuckyLevelIconNameByLevel(int luckyLevel)
    {
        SPECIAL_ID_CONFIG specialitem = UEDataUtil.GetSpecialIDConfig();
        if (specialitem != null)
        {
            // luckyLevel is 1-based: level 1 reads lucky_awake_level_name[0].
            return UIUtility.GetIconName((uint)specialitem.lucky_awake_level_name[luckyLevel - 1]);
        }
        return string.Empty;
    }

    // 获取觉醒等级的名字
    public static string GetLuckyLevelNameByLevel(int luckyLevel)
    {
        string key = "AWAKE_LEVEL_NAME_" + luckyLevel.ToString();
        return UEGlobal.GetString(key);
    }
}
