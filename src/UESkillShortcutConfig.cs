/*
 * Loads skill shortcut layouts from a SkillShortcutList XML root and resolves which layout a
 * profession branch uses. Each shortcutSet holds button macros keyed by button id, each macro
 * holds rune skills keyed by rune position, and each rune skill holds an ordered list of skill
 * cells. Profession elements map branch numbers to shortcut set ids.
 * GetSkillShortcutByProfessionAndBranch goes from profession to branch to set id and then to
 * GetShortcutsetByID, returning null if any step finds nothing. ParseData clears both maps first,
 * so a repeated parse replaces their contents.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class SkillShortcutSet
{
	public int id;
	public Dictionary<int, SkillMacro> skillMacroDic = new Dictionary<int, SkillMacro>();

	/// <summary>
	/// Returns null rather than throwing when the button id has no macro.
	/// </summary>
	public SkillMacro GetSkillMacro(int btnID)
	{
		SkillMacro sm;
		if (skillMacroDic.TryGetValue(btnID, out sm))
		{
			return sm;
		}

		return null;
	}
}

public class ProfessionSkillShortcut
{
	public int professionId;
	public string name;
	/// <summary>
	/// Keyed by branch number; each value carries the id of the shortcut set used by that branch.
	/// </summary>
	public Dictionary<int, ProfessionBranch> shortCuts = new Dictionary<int, ProfessionBranch>();
}

public class ProfessionBranch
{
	public int branch;
	public int shortcutsetID;
}

public class SkillMacro
{
    public int btnId;
	public Dictionary<int, RuneSkill> runeSkillDic = new Dictionary<int, RuneSkill>();

	public RuneSkill GetRuneSkill(int runePos)
	{
		RuneSkill rs;
		if (runeSkillDic.TryGetValue(runePos, out rs))
		{
			return rs;
		}

		return null;
	}
}

public class RuneSkill
{
	public int runePos;
	public int defaultSkillId;
    public int[] postSkillIDs;
	/// <summary>
	/// Kept in document order; priority is stored on each cell and is not used for sorting here.
	/// </summary>
	public List<RuneSkillCell> skillCellList = new List<RuneSkillCell>();
}

public class RuneSkillCell
{
	public int skillId;
	public int priority;

	public int premiseSkillId;
	public uint premiseSkillActiveTime;
}

public class UESkillShortcutConfig : UEXmlConfigBase
{
	public Dictionary<int, SkillShortcutSet> ShortcutsetDic = new Dictionary<int, SkillShortcutSet>();
    public Dictionary<int, ProfessionSkillShortcut> ProfessionshortcutConfig = new Dictionary<int, ProfessionSkillShortcut>();

    /// <summary>
    /// 根据职业和分支获得技能快捷键配置
    /// </summary>
    /// <param name="professionId"></param>
    /// <param name="branch"></param>
    /// <returns></returns>
    public SkillShortcutSet GetSkillShortcutByProfessionAndBranch(int professionId, int branch)
    {
        // Two lookups: profession id to its branch table, then branch to a shortcut set id. A
        // missing profession, branch or set each ends in null.
        ProfessionSkillShortcut ps = null;
        ProfessionshortcutConfig.TryGetValue(professionId, out ps);
        if (ps != null)
        {
            ProfessionBranch pb = null;
            ps.shortCuts.TryGetValue(branch, out pb);
            if (pb != null)
            {
                return GetShortcutsetByID(pb.shortcutsetID);
            }
        }

        return null;
    }

    /// <summary>
    /// 根据配置id返回一个技能快捷键配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public SkillShortcutSet GetShortcutsetByID(int id)
    {
        SkillShortcutSet sss = null;
        ShortcutsetDic.TryGetValue(id, out sss);
        return sss;
    }

	/// <summary>
	/// Children named shortcutSet and profession are both read under one root. Other element names
	/// and non-element children at any level are skipped.
	/// </summary>
	protected override void ParseData(XmlDocument document)
	{
		ShortcutsetDic.Clear();
        ProfessionshortcutConfig.Clear();
		var shortcutXml = document["SkillShortcutList"];
		// Branches store only a set id and resolve it at lookup time, so profession elements may
		// come before the shortcut sets they reference.
		foreach(XmlNode node in shortcutXml)
		{
            XmlElement item = node as XmlElement;
            if (item == null)
            {
                continue;
            }
            if (item.Name == "shortcutSet")
            {
                SkillShortcutSet set = new SkillShortcutSet();
                set.id = UEXmlTools.GetInt(item, "id");

                foreach (XmlNode macroNode in item)
                {
                    XmlElement macro = macroNode as XmlElement;
                    if (macro == null)
                    {
                        continue;
                    }
                    SkillMacro sm = new SkillMacro();
                    sm.btnId = UEXmlTools.GetInt(macro, "id");
                    
                    foreach (XmlNode runxmlNode in macro)
                    {
                        XmlElement runxml = runxmlNode as XmlElement;
                        if (runxml == null)
                        {
                            continue;
                        }
                        RuneSkill runeSkill = new RuneSkill();
                        runeSkill.runePos = UEXmlTools.GetInt(runxml, "id");
                        runeSkill.defaultSkillId = UEXmlTools.GetInt(runxml, "defaultSkillId");
                        runeSkill.postSkillIDs = UEXmlTools.GetIntArray(runxml, "postSkillIDs", false);
                        foreach (XmlNode cellNode in runxml)
                        {
                            XmlElement cell = cellNode as XmlElement;
                            if (cell == null)
                            {
                                continue;
                            }
                            RuneSkillCell rsc = new RuneSkillCell();
                            rsc.skillId = UEXmlTools.GetInt(cell, "skillId");
                            rsc.priority = UEXmlTools.GetInt(cell, "priority");
                            rsc.premiseSkillId = UEXmlTools.GetInt(cell, "premiseSkillId", false);
                            // A negative activeTime is clamped to 0 before the uint cast, so -5
                            // becomes 0 instead of wrapping to 4294967291.
                            rsc.premiseSkillActiveTime = (uint)Math.Max(0, UEXmlTools.GetInt(cell, "activeTime", false));

                            runeSkill.skillCellList.Add(rsc);
                        }

                        // A duplicate rune position within one macro keeps the first rune skill
                        // and logs the later one.
                        if (!sm.runeSkillDic.ContainsKey(runeSkill.runePos))
                        {
                            sm.runeSkillDic.Add(runeSkill.runePos, runeSkill);
                        }
                        else
                        {
                            BelraVex.UELogMan.LogError("already contains key : runeSkill.runePos = " + runeSkill.runePos, BelraVex.LoggerFile.LF_DEFAULT);
                        }
                    }

                    // A duplicate button id within one set makes Dictionary.Add throw an
                    // ArgumentException, which ends the parse.
                    set.skillMacroDic.Add(sm.btnId, sm);
                }

                // A repeated shortcut set id throws in the same way.
                ShortcutsetDic.Add(set.id, set);
            }
            else if (item.Name == "profession")
            {
                ProfessionSkillShortcut profession = new ProfessionSkillShortcut();
                profession.professionId = UEXmlTools.GetInt(item, "id");
                profession.name = UEXmlTools.GetStr(item, "name");

                foreach (XmlNode pbranchNode in item)
                {
                    XmlElement pbranch = pbranchNode as XmlElement;
                    if (pbranch == null)
                    {
                        continue;
                    }
                    ProfessionBranch pBranch = new ProfessionBranch();
                    pBranch.branch = UEXmlTools.GetInt(pbranch, "branch");
                    pBranch.shortcutsetID = UEXmlTools.GetInt(pbranch, "shortcutsetID");

                    // Scans the branches already read for this profession. Reuse of a shortcut set
                    // id is only logged, and the branch is still added below.
                    foreach (var kvp in profession.shortCuts)
                    {
                        if (kvp.Value.shortcutsetID == pBranch.shortcutsetID)
                        {
                            BelraVex.UELogMan.LogError("shortcutsetID (" + pBranch.shortcutsetID + ") already exist in profession " + profession.name + "(id:" + profession.professionId + ")", BelraVex.LoggerFile.LF_DEFAULT);
                            break;
                        }
                    }

                    // A repeated branch number within one profession makes Dictionary.Add throw.
                    profession.shortCuts.Add(pBranch.branch, pBranch);
                }

                // A repeated profession id throws here as well.
                ProfessionshortcutConfig.Add(profession.professionId, profession);
            }
		}
	}
}
