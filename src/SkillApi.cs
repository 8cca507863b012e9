/*
 * Supplies the functions bound to keywords in SkillKeywordPairConfig; each takes three string
 * arguments and returns a float that is spliced back into an expression as text. Lookup or parse
 * failures return 0 so the expression can still evaluate.
 */
using UnityEngine;

/// <summary>
/// 技能相关api供Lua调用，函数统一定义为 : float func(string arg1, string arg2, string arg3)
/// </summary>
public class SkillApi
{
    public static float GetRand(string arg1, string arg2, string arg3)
    {
        // Ignores its arguments; Unity's float Random.Range includes both ends.
        return Random.Range(0.0f, 1.0f);
    }

    public static float GetPlayerBuffLevel(string arg1, string arg2, string arg3)
    {
        uint buffID;
        // arg1 is the raw text inside the parentheses; default uint parsing accepts surrounding
        // spaces, so " 12 " still parses.
        if (uint.TryParse(arg1, out buffID))
        {
            if (UEGlobal.GetHostPlayer() != null)
            {
                var buff = UEGlobal.GetHostPlayer().GetBuffInfo(buffID);
                if (buff != null)
                {
                    return buff.level;
                }
            }
            else
            {
                BelraVex.UELogMan.LogError("UEGlobal.GetHostPlayer() == null");
            }
        }
        else
        {
            BelraVex.UELogMan.LogError("parse id error : " + arg1);
        }
        return 0;
    }

    public static float GetSkillLv(string arg1, string arg2, string arg3)
    {
        int skillID = 0;
        if (int.TryParse(arg1, out skillID))
        {
            UEHostUserSkill skill_data = UEGlobal.GetHostUserSkill();
            if (skill_data != null)
            {
                return skill_data.GetSkillLevel(skillID);
            }
        }
        return 0.0f;
    }
}
