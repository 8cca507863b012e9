/*
 * Keeps the host's learned skills keyed by skill id. InitSkillMap rebuilds the map from a full
 * server list, and OnHostLearnSkill updates a single skill; both go through AddSkill. A level
 * above zero creates or re-levels the UESkill, and level zero removes it. Lookups give null or 0
 * for unknown ids. ApplySkillShortcut casts a skill, or, while the host is mounted, sends a mount
 * request and parks the skill id for a later cast.
 */
using System.Collections.Generic;
using UnityEngine;

public class UEHostUserSkill
{
    private Dictionary<int, UESkill> mLearnedSkillDic = new Dictionary<int, UESkill>();

    public UEHostUserSkill()
    {
    }

    public void InitSkillMap(UEGSS2CHostSkillData.SkillData[] data)
    {
        mLearnedSkillDic.Clear();

        for (int c = 0; c < data.Length; c++)
        {
            // When an id appears twice in one list, the first entry wins and later ones are logged
            // and skipped.
            if (mLearnedSkillDic.ContainsKey(data[c].idSkill))
            {
                BelraVex.UELogMan.LogError("contains the same skill, id = " + data[c].idSkill, BelraVex.LoggerFile.LF_DEFAULT);
                continue;
            }


            AddSkill(data[c].idSkill, data[c].level);
        }
    }

    public void OnHostLearnSkill(ushort idSkill, byte level)
    {
        AddSkill(idSkill, level);
    }

    public UESkill GetPositiveSkillByID(int id)
    {
        // Id 0 is treated as no skill.
        if (id == 0)
        {
            return null;
        }


        UESkill src = GetSkill(id);

        if (src != null && src.InPositiveClass())
        {
            return src;
        }
        else
        {
            return null;
        }
    }

    public int GetCommonLevel()
    {
        int ret = 0;

        return ret;
    }

    public UESkill GetSkill(int id)
    {
        UESkill ret = null;

        mLearnedSkillDic.TryGetValue(id, out ret);

        return ret;
    }

    public bool ApplySkillShortcut(int idSkill, bool showHint)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            return false;
        }

        // While mounted, the skill is not cast immediately: a mount request with 0 for the current
        // mount id is sent and the id is stored in skillToCast. It is cast directly only when no
        // host user exists.
        if (host.MountID > 0)
        {
            UEHostUser hostUser = UEGlobal.GetHostUser();
            if (hostUser != null)
            {
                hostUser.HostMount.RequestMount(0, (int)host.MountID);

                host.skillToCast = idSkill;                

                BelraVex.UELogMan.LogError("Mount Off-------Cast Skill", BelraVex.LoggerFile.LF_DEFAULT);
            }
            else
            {
                host.skillHandeler.CastSkill(idSkill, false, 0, showHint);
            }
        }
        else
        {
            host.skillHandeler.CastSkill(idSkill, false, 0, showHint);
        }

        // Returns true whenever a host player exists, whether the cast happened now or was
        // deferred.
        return true;
    }

    public int GetSkillLevel(int id)
    {
        UESkill src = GetSkill(id);
        if (src != null)
        {
            return src.GetBaseLevel();
        }

        return 0;
    }

    private void AddSkill(int idSkill, byte level)
    {
        if (mLearnedSkillDic != null)
        {
            // Level 0 removes the skill; for example, OnHostLearnSkill(id, 0) drops a learned id.
            if (level > 0)
            {
                if (mLearnedSkillDic.ContainsKey(idSkill))
                {
                    UESkill skill = null;
                    mLearnedSkillDic.TryGetValue(idSkill, out skill);

                    if (skill != null)
                    {
                        skill.SetBaseLevel(level);
                    }
                }
                else
                {
                    // If CreateSkill returns null the id is not stored, so GetSkill keeps
                    // returning null for it.
                    UESkill skill = UESkill.CreateSkill(idSkill);
                    if (skill != null)
                    {
                        skill.SetBaseLevel(level);
                        mLearnedSkillDic.Add(idSkill, skill);
                    }
                    else
                    {
                        BelraVex.UELogMan.LogError("can not create skill, id = " + idSkill, BelraVex.LoggerFile.LF_DEFAULT);
                    }
                }
            }
            else
            {
                if (mLearnedSkillDic.ContainsKey(idSkill))
                {
                    mLearnedSkillDic.Remove(idSkill);
                }
            }
        }
    }
}
