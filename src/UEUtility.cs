/*
 * Static helpers that turn small integer codes (colour index, item quality, profession, NPC
 * template colour code, object and league name colour slots) into Color32 values, bracketed hex
 * colour tags, localised quality names or distances. Out-of-range inputs fall back to a default
 * rather than throwing. Name colours come from UEGlobal's client config when one exists. It also
 * converts between horizontal direction vectors and yaw angles in degrees, and gives a DPI scale
 * and a guarded URL opener.
 */
using UnityEngine;
using System;


public class UEUtility
{
    public const float      STANDARD_DPI    = 96.0f;
    public const int        PRE_DEF_COL_NUM = 10;
    // 预定义颜色下标
    public const int        COLOR_IDX_GRAY  = 0;
    public const int        COLOR_IDX_WHITE = 1;
    public const int        COLOR_IDX_GREEN = 2;
    public const int        COLOR_IDX_BLUE  = 3;
    public const int        COLOR_IDX_PURPLE = 4;
    public const int        COLOR_IDX_ORANGE = 5;
    public const int        COLOR_IDX_RED   = 6;
    public const int        COLOR_IDX_PINK  = 7;
    public const int        COLOR_IDX_YELLOW  = 8;
    public const int        COLOR_IDX_LIGHTBLUE = 9;
    
    /// <summary>
    /// Parallel to mPreDefineColorStr: the same index gives the same colour, e.g. index 2 is
    /// (20,200,20) and "[14c814]". Both need at least PRE_DEF_COL_NUM entries, because the index
    /// getters check against that constant, not the array lengths.
    /// </summary>
    private static readonly Color32[] mPreDefineColor = new Color32[]
    {
        new Color32(128,128,128,255),
        new Color32(255,255,255,255),
        new Color32(20,200,20,255),
        new Color32(54,140,253,255),
        new Color32(170,85,255,255),
        new Color32(234,138,9,255),
        new Color32(250,68,14,255),
        new Color32(250,14,197,255),
        new Color32(255,255,0,255),
        new Color32(170,206,255,255),
    };
    
    // 品质对应的颜色下标
    private static readonly int[]   mQualityColIdx = new int[]
    {
        0,  // 灰色，品质为0
        1,
        2,
        3,
        4,
        5,
        6,
        7,
    };
    // 代表保留颜色对应的字符串
    private static readonly string[] mPreDefineColorStr = new string[] 
    {
        "[808080]",
        "[ffffff]",
        "[14c814]",
        "[368cfd]",
        "[aa55ff]",
        "[ea8a09]",
        "[fa440e]",
        "[fa0ec5]",
		"[ffff00]",
        "[aaceff]",
    };
    // 默认的颜色
    private static readonly Color32 _defCol32 = new Color32(255,255,255,255);
    /// <summary>
    /// Returned by the string getters for any index or quality out of range, as _defCol32 is for
    /// the Color32 getters.
    /// </summary>
    private static readonly string  _defColStr= "[-]";
    /// <summary>
    /// Indexed by profession. Entry 0 doubles as the fallback for invalid professions.
    /// </summary>
    private static readonly float[] mProfUnSelectDist = new float[]
    {
        6,
        6,
        6,
        12,
        12,
        12,
        12,
    };
    //队伍最大值
    public const int MAX_ROLE_NUM = 4;
    
    // obj name color
    public const int OBJ_NAME_CLR_DEFAULT = 0;          // 默认
    public const int OBJ_NAME_CLR_MONSTER_LV_LOW = 1;   // 怪物比人物级别低
    public const int OBJ_NAME_CLR_MONSTER_LV_EQUAL = 2; // 怪物等级等于人物
    public const int OBJ_NAME_CLR_MONSTER_LV_HIGH = 3;  // 怪物等级高于人物
    public const int OBJ_NAME_CLR_MONSTER_DEADTH = 4;   // NPC怪死亡
    public const int OBJ_NAME_CLR_HOST_PLAYER_NORMAL = 5;   // 主角正常
    public const int OBJ_NAME_CLR_ELSE_PLAYER_NORMAL = 6;   // 其他玩家正常
    public const int OBJ_NAME_CLR_PLAYER_DEADTH = 7;       // 玩家死亡
    public const int OBJ_NAME_CLR_ENEMY_CAMP = 8;          // 敌对阵营
    public const int OBJ_NAME_CLR_NEUTRAL_CAMP = 9;         // 中立阵营
    public const int OBJ_NAME_CLR_PROVOKE = 10;             // 挑衅
    public const int OBJ_NAME_CLR_HOST_PLAYER_LEAGUE_WAR = 11;  // 宗门战中本人颜色
    public const int OBJ_NAME_CLR_ELSE_PLAYER_LEAGUE_WAR = 12;  // 宗门战中其他玩家颜色
    public const int OBJ_NAME_CLR_NUM = 13;
    public const int LEAGUE_NAME_CLR_DEFAULT = 0;
    public const int LEAGUE_NAME_CLR_PURGATORY_OWNER = 1;
    public const int LEAGUE_NAME_CLR_OTHER_MAP_OWNER = 2;
    public const int LEAGUE_NAME_CLR_NUM = 3;

    // 回传某个下标的对应颜色
	public static Color32 GetColor32(int index)
    {
        // The upper bound is the constant, so shrinking mPreDefineColor below 10 entries would
        // throw instead of falling back.
        if (index < 0 || index >= PRE_DEF_COL_NUM) { return _defCol32; }
		return mPreDefineColor[ index ];
	}

    public static string GetColorStr(int index)
    {
        if (index < 0 || index >= PRE_DEF_COL_NUM) { return _defColStr; }
        return mPreDefineColorStr[index];
    }

    // 回传某个品质的对应颜色ID
    public static Color32 GetQualityColor32(int quality )
    {
        // Both lengths are checked, so quality 8 returns white even though colour index 8 exists,
        // because mQualityColIdx has only 8 entries.
        if (quality < 0 || quality >= mPreDefineColor.Length || quality >= mQualityColIdx.Length) { return _defCol32; }
        return mPreDefineColor[ mQualityColIdx[ quality ] ];
    }

    public static string GetQualityColorStr(int quality)
    {
		if( quality < 0 || quality >= mPreDefineColorStr.Length || quality >= mQualityColIdx.Length ) { return _defColStr; }
		return mPreDefineColorStr[ mQualityColIdx[ quality ] ];
    }

    public static string GetDefaultColorString()
    {
        return _defColStr;
    }

    // 回传特定品质的字符串表达
    public static string GetQualityName(int quality)
    {
        // The limit of 8 matches switch cases 0–7, so any quality without a case returns an empty
        // string.
        if (quality < 0 || quality >= 8)
        {
            return string.Empty;
        }

        string qualityName = string.Empty;
        switch (quality)
        {
            case 0: qualityName = UEGlobal.GetString("GRAY"); break;
            case 1: qualityName = UEGlobal.GetString("WHITE"); break;
            case 2: qualityName = UEGlobal.GetString("GREEN"); break;
            case 3: qualityName = UEGlobal.GetString("BLUE"); break;
            case 4: qualityName = UEGlobal.GetString("PURPLE"); break;
            case 5: qualityName = UEGlobal.GetString("ORANGE"); break;
            case 6: qualityName = UEGlobal.GetString("RED"); break;
            case 7: qualityName = UEGlobal.GetString("PINK"); break;
        }
        return qualityName;
    }

    public static float GetProfUnSelectDist(int prof)
    {
        // Profession 0, negatives and 7 or more all get entry 0 (6). For example, prof 3 returns
        // 12.
        if (prof <= 0 || prof >= 7 )
        {
            return mProfUnSelectDist[0];
        }

        return mProfUnSelectDist[prof];
    }

    public static Color32 GetObjectNameColor(int idx)
    {
        int nIndex = OBJ_NAME_CLR_DEFAULT;

        // An out-of-range idx uses slot 0 of the config colours, not white.
        if (idx >= OBJ_NAME_CLR_DEFAULT && idx < OBJ_NAME_CLR_NUM)
        {
            nIndex = idx;
        }

		// The entry in the config's ObjNameClrs string array is turned into a colour by UEUITools.
		// Without a config, every idx gives white.
		if (UEGlobal.GetClientSpecialConf() != null) { 
			return UEUITools.CovertStringToColor(UEGlobal.GetClientSpecialConf().ObjNameClrs[nIndex]);
		}
        
        return Color.white;
    }

    public static Color32 GetLeagueNameColor(int idx)
    {
        int nIndex = LEAGUE_NAME_CLR_DEFAULT;

        if (idx >= LEAGUE_NAME_CLR_DEFAULT && idx < LEAGUE_NAME_CLR_NUM)
        {
            nIndex = idx;
        }

		if (UEGlobal.GetClientSpecialConf() != null)
		{
			// Same lookup as GetObjectNameColor, but it reads LeagueNameClrs.
			return UEUITools.CovertStringToColor(UEGlobal.GetClientSpecialConf().LeagueNameClrs[nIndex]);
		}

        return Color.white;
    }

	// NPC模板命名颜色对照
	private static readonly int[] mNPCTemplateColor =  new int[] 
	{
		0,
		6,
		9,
		3,
		10,
		8,
		0,
		0,
	};
	/// <summary>
	/// Must equal the length of mNPCTemplateColor. Each entry is a predefined colour index, e.g.
	/// namecolor 1 maps to 6 (red).
	/// </summary>
	private const int NPC_TEMPLATE_NAME_COLOR_NUM = 8;
	// 回传NPC模板命名颜色下标，传入NPC模板表里[颜色代码]NAMECOLOR
	public static int GetNPCTemplateNameColorIndex(int namecolor)  
	{
		// An unknown colour code falls back to gray.
		if(namecolor < 0 || namecolor >= NPC_TEMPLATE_NAME_COLOR_NUM ) { return COLOR_IDX_GRAY;  }
		return mNPCTemplateColor[namecolor];   
	}

    // 三维向量 -> yaw值
    public static float Vector3ToYaw(Vector3 vec)
    {
        // Zeroing y flattens the vector onto the horizontal plane. Atan2(x, z) measures from +z
        // toward +x, so (1,0,0) gives 90 and (0,0,-1) gives 180.
        vec.y = 0;
        vec.Normalize();
        float fYaw = 180.0f / Mathf.PI * Mathf.Atan2(vec.x, vec.z);
        return fYaw;
    }

    // 把角度转为 -180 - 180
    public static void ClampYaw(ref float fYaw)
    {
        // Values already within range, including both ends, return unchanged.
        if (fYaw >= -180.0f && fYaw <= 180.0f)
        {
            return;
        }

        const float v = 1.0f / 360.0f;
        // Shifting by 180 turns the task into wrapping into [0, 360). For example, 190 becomes
        // 370, a = 1, then 10, and after the final shift -170. -190 becomes -10, a = 1, then 350,
        // and the result is 170.
        fYaw += 180;

        if (fYaw < 0)
        {
            int a = (int)(-fYaw * v) + 1;
            fYaw += 360 * a;
        }
        else
        {
            int a = (int)(fYaw * v);
            fYaw -= 360 * a;
        }

        fYaw -= 180;
    }

    // yaw值 -> 三维向量
    public static Vector3 YawToVector(float fYaw)
    {
        // vOne is the degrees-to-radians factor.
        const float vFac = 180.0f / Mathf.PI;
        const float vOne = 1.0f / vFac;

        float Yaw = vOne * fYaw;

        Vector3 vec = new Vector3();

        // The factor of 10 is removed by Normalize, so the result is a unit vector and the inverse
        // of Vector3ToYaw, e.g. yaw 90 gives (1,0,0).
        vec.x = 10 * Mathf.Sin(Yaw);
        vec.z = 10 * Mathf.Cos(Yaw);
        vec.y = 0;
        vec.Normalize();

        return vec;
    }

    public static float GetDPIScale()
    {
        // Ratio of the screen's DPI to 96, e.g. 192 DPI gives 2.
        return Screen.dpi / STANDARD_DPI;
    }

    public static void OpenUrl(string url)
    {
        // Null or empty URLs are ignored.
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
    }
}
