/*
 * Loads the packed skill data file and serves its records by type and id. LoadData reads one
 * section per SDATA_TYPE in enum order, from SDT_SKILL_ESSENCE up to SDT_NR, each into a list of
 * records. LoadDataMap then indexes that list by record id. Typed getters such as GetEssence or
 * GetBuff go through GetData, which turns the id into a list position and casts the record.
 * mSkillMaps and mDataSkills are parallel arrays indexed by the numeric value of the type.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 技能数据
/// </summary>
public class SkillsMan
{
    /// <summary>
    /// 资源路径
    /// </summary>
    public const string DATA_PATH = "Data&skills";

    /// <summary>
    /// 调试输出
    /// </summary>
    public const bool SHOW_LOG = false;

    /// <summary>
    /// 构造函数
    /// </summary>
    public SkillsMan()
    {
        // Field initializers have already sized both arrays to SDT_NR; this fills each slot so
        // every type has a dictionary and a list before any load.
        for (int i = 0; i < (int)SkillExpTypes.SDATA_TYPE.SDT_NR; ++i)
        {
            mSkillMaps[i] = new Dictionary<uint, int>();
            mDataSkills[i] = new List<SkillExpTypes.SKILL_DATA_BASE>();
        }
    }

    /// <summary>
    /// 是否是被动技能
    /// </summary>
    /// <param name="id">技能id</param>
    /// <returns></returns>
    public bool IsPassiveSkill(uint id)
    {
        SkillExpTypes.SKILL_ESSENCE essence = GetEssence(id);

        if (essence != null)
        {
            // A skill counts as passive when its essence type equals 3; an id with no essence
            // record returns false after GetData logs the miss.
            return (essence.type == 3);
        }

        return false;
    }

    /// <summary>
    /// 通过id技能实体数据
    /// </summary>
    /// <param name="id">技能id</param>
    /// <returns>返回技能实体数据</returns>
    public SkillExpTypes.SKILL_ESSENCE GetEssence(uint id)
    {
        // The as cast gives null both for a missing id and for a stored record of another class.
        return GetData(SkillExpTypes.SDATA_TYPE.SDT_SKILL_ESSENCE, id) as SkillExpTypes.SKILL_ESSENCE;
    }

    /// <summary>
    /// 通过id技能流程数据
    /// </summary>
    /// <param name="id">技能id</param>
    /// <returns>返回技能实体数据</returns>
    public SkillExpTypes.SKILL_PROCESS GetProcess(uint id)
    {
        return GetData(SkillExpTypes.SDATA_TYPE.SDT_SKILL_PROCESS, id) as SkillExpTypes.SKILL_PROCESS;
    }

    /// <summary>
    /// 通过id技能影响数据
    /// </summary>
    /// <param name="id">技能id</param>
    /// <returns>返回技能实体数据</returns>
    public SkillExpTypes.SKILL_EFFECT GetEffect(uint id)
    {
        return GetData(SkillExpTypes.SDATA_TYPE.SDT_SKILL_EFFECT, id) as SkillExpTypes.SKILL_EFFECT;
    }

    /// <summary>
    /// 技能状态数据
    /// </summary>
    /// <param name="id">技能状态id</param>
    /// <returns>状态数据</returns>
    public SkillExpTypes.SKILL_BUFF GetBuff(uint id)
    {
        return GetData(SkillExpTypes.SDATA_TYPE.SDT_SKILL_BUFF, id) as SkillExpTypes.SKILL_BUFF;
    }

    /// <summary>
    /// 获得技能学习条件数据
    /// </summary>
    /// <param name="id">技能id</param>
    /// <returns>学习条件数据</returns>
    public SkillExpTypes.SKILL_LEARN GetLearn(uint id)
    {
        return GetData(SkillExpTypes.SDATA_TYPE.SDT_SKILL_LEARN, id) as SkillExpTypes.SKILL_LEARN;
    }

    /// <summary>
    /// 通过字符串类型和字符串id获得数据
    /// </summary>
    /// <param name="type">技能数据类型</param>
    /// <param name="id">技能id</param>
    /// <returns>技能数据</returns>
    public SkillExpTypes.SKILL_DATA_BASE GetData(SkillExpTypes.SDATA_TYPE type, uint id)
    {
        int indexInList;
        // An unknown id logs an error and returns null, so each typed getter returns null for it
        // too.
        if (!mSkillMaps[(int)type].TryGetValue(id, out indexInList))
        {
            BelraVex.UELogMan.LogError("cannot find skill data, type == " + type + ", ID == " + id);
            return null;
        }

        return mDataSkills[(int)type][indexInList];
    }

    /// <summary>
    /// 读取skill数据,API接口
    /// </summary>
    /// <param name="path">数据文件名称</param>
    /// <returns></returns>
    public bool LoadData(string path)
    {
        // Returns false only when the asset is missing; a section that fails to read is logged and
        // the load still returns true.
        TextAsset asset = BelraVex.BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;

        if (asset == null)
        {
            return false;
        }

        using (MemoryStream stream = new MemoryStream(asset.bytes))
        {
            using (BinaryReader br = new BinaryReader(stream))
            {
                // The two leading ints are read to advance the stream; neither value is used.
                int dataLen = br.ReadInt32();
                int version = br.ReadInt32();
                // The file must hold its sections in enum order, since each is read straight after
                // the previous one.
                for (SkillExpTypes.SDATA_TYPE type = SkillExpTypes.SDATA_TYPE.SDT_SKILL_ESSENCE;
                    type < SkillExpTypes.SDATA_TYPE.SDT_NR;
                    ++type)
                {
                    if (ReadData(br, stream, type))
                    {
                        // The id index is built only for a section that read without error.
                        LoadDataMap(type);
                    }
                }
                stream.Close();
                br.Close();
            }
        }

        asset = null;
        // The asset is released once parsed; the records stay in mDataSkills.
        BelraVex.BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        return true;
    }

    /// <summary>
    /// 从文件中读出skill数据
    /// </summary>
    /// <param name="br">文件流</param>
    /// <param name="stream"></param>
    /// <param name="type">skill 类型</param>
    /// <returns>是否成功读入</returns>
    private bool ReadData(BinaryReader br, Stream stream, SkillExpTypes.SDATA_TYPE type)
    {
        try
        {
            // Clearing first makes a reload replace this type's records instead of appending.
            mDataSkills[(int)type].Clear();
            // Records have a fixed stride, so after each one the stream jumps to the next whatever
            // ReadData consumed, e.g. size 40 with the first record at 100 puts the next reads at
            // 140 and 180.
            int size = br.ReadInt32();
            int number = br.ReadInt32();
            long cursor = stream.Position;
            for (int i = 0; i < number; ++i)
            {
                // A type CreateSkillData does not handle gives null, which throws on ReadData and
                // fails the whole section.
                SkillExpTypes.SKILL_DATA_BASE skillData = CreateSkillData(type);
                skillData.ReadData(br);
                mDataSkills[(int)type].Add(skillData);
                cursor += size;
                stream.Seek(cursor, SeekOrigin.Begin);
            }

            return true;
        }
        catch (System.Exception e)
        {
            BelraVex.UELogMan.LogError("Skill data load error: type == " + type + "\n" + e);
        }
        return false;
    }

    /// <summary>
    /// 技能数据建立数据索引map
    /// </summary>
    /// <param name="type">技能数据类型</param>
    private void LoadDataMap(SkillExpTypes.SDATA_TYPE type)
    {
        var map = mSkillMaps[(int)type];
        var l = mDataSkills[(int)type];
        for (int i = 0; i < l.Count; ++i)
        {
            var skill = l[i];
            // On a duplicate id the first record keeps the index; later ones are only logged.
            if (!map.ContainsKey(skill.id))
            {
                map.Add(skill.id, i);
            }
            else
            {
                BelraVex.UELogMan.LogError("skill data id conflict: type == " + type + ", id == " + skill.id);
            }
        }
    }

    /// <summary>
    /// 创建技能数据
    /// </summary>
    /// <param name="type">技能数据类型</param>
    /// <returns>技能数据基类</returns>
    public SkillExpTypes.SKILL_DATA_BASE CreateSkillData(SkillExpTypes.SDATA_TYPE type)
    {
        switch (type)
        {
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_ESSENCE:
                return new SkillExpTypes.SKILL_ESSENCE();
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_PROCESS:
                return new SkillExpTypes.SKILL_PROCESS();
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_EFFECT:
                return new SkillExpTypes.SKILL_EFFECT();
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_BUFF:
                return new SkillExpTypes.SKILL_BUFF();
            case SkillExpTypes.SDATA_TYPE.SDT_SKILL_LEARN:
                return new SkillExpTypes.SKILL_LEARN();
        }
        return null;
    }

    /// <summary>
    /// skill数据, skillid类型映射
    /// </summary>
    private Dictionary<uint, int>[] mSkillMaps = new Dictionary<uint, int>[(int)SkillExpTypes.SDATA_TYPE.SDT_NR];

    /// <summary>
    /// 技能数据, 包括流程数据,实体数据等
    /// </summary>
    protected List<SkillExpTypes.SKILL_DATA_BASE>[] mDataSkills = new List<SkillExpTypes.SKILL_DATA_BASE>[(int)SkillExpTypes.SDATA_TYPE.SDT_NR];
}
