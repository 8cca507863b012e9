/*
 * Gem inventory item whose fields are filled from the GEM_ESSENCE record found for its template
 * ID: composition target, required item, count and money, allowed inlay positions, inlay level
 * limits, and inlay and removal costs. When no record is found, each of these fields is zero and
 * the name and common item data are left to the base class. Clone goes through the copy
 * constructor. The addon description and list are resolved from the essence's add_on_id addon
 * pack.
 */
using System.Text;
using System.Collections.Generic;

public class UEIvtrGem : UEIvtrItem
{
	public UEIvtrGem(uint tid, uint expire) : base(tid, expire)
	{
		ClassID = IVTR_ITEMCLASS.ICID_GEM;
		DBEssence = UEDataUtil.GetGemEssence(tid);
		// Common item data and the name come from the essence's item_prop and name only when the
		// record exists.
		if (DBEssence != null)
		{
			InitItemCommonData(DBEssence.item_prop);
			this.Name = DBEssence.name;

			this.GemType = DBEssence.gem_type;
			this.GemLevel = DBEssence.gem_lvl;
			this.ComposedId = DBEssence.composed_id;
			this.ComposeNeedId = DBEssence.compose_need_id;
			this.ComposeNeedCount = DBEssence.compose_need_count;
			this.ComposeMoney = DBEssence.compose_need_money;
			this.GemPos = DBEssence.equip_mask;
			this.InlayLvLimit = DBEssence.inlay_lvl_lmt;
			this.InlayEquipLvUp = DBEssence.equip_lvl_up;
			this.InlayEquipLvDown = DBEssence.equip_lvl_down;
			this.InlayMoney = DBEssence.inlay_lvl_money;
			this.UnInlayMoney = DBEssence.uninlay_lvl_money;
		}
		else
		{
			this.GemType = 0;
			this.GemLevel = 0;
			this.ComposedId = 0;
			this.ComposeNeedId = 0;
			this.ComposeNeedCount = 0;
			this.ComposeMoney = 0;
			this.GemPos = 0;
			this.InlayLvLimit = 0;
			this.InlayEquipLvUp = 0;
			this.InlayEquipLvDown = 0;
			this.InlayMoney = 0;
			this.UnInlayMoney = 0;
		}
	}

    public UEIvtrGem(UEIvtrGem gem)
        : base(gem)
    {
        // Copies the base data and every gem field; DBEssence is shared by reference with the
        // source gem.
        this.DBEssence = gem.DBEssence;
        this.GemType = gem.GemType;
        this.GemLevel = gem.GemLevel;
        this.ComposedId = gem.ComposedId;
        this.ComposeNeedId = gem.ComposeNeedId;
        this.ComposeNeedCount = gem.ComposeNeedCount;
        this.ComposeMoney = gem.ComposeMoney;
        this.GemPos = gem.GemPos;
        this.InlayLvLimit = gem.InlayLvLimit;
        this.InlayEquipLvUp = gem.InlayEquipLvUp;
        this.InlayEquipLvDown = gem.InlayEquipLvDown;
        this.InlayMoney = gem.InlayMoney;
        this.UnInlayMoney = gem.UnInlayMoney;
    }

    public GEM_ESSENCE DBEssence { get; set; }

    public int GemType;
    public int GemLevel;
    public int ComposedId; //合成后物品
    public int ComposeNeedId; //合成需要的物品ID
    public int ComposeNeedCount;//合成需要的数量
    public int ComposeMoney; //合成消耗的金钱
    public uint GemPos;//pos位宝石可镶嵌类型，普通技能宝石只能镶嵌在三个孔上，防御技能宝石可以在不只三个孔上，具体参考需求文档
    public int InlayLvLimit; //镶嵌等级限制
    public int InlayEquipLvUp;//装备到LvUp时镶嵌不会消失
    public int InlayEquipLvDown;//装备到LvDown时镶嵌消失
    public int InlayMoney;//普通宝石镶嵌一次金钱消耗
    public int UnInlayMoney;//取取下一次金钱消耗

    public override UEIvtrItem Clone()
    {
        // A new gem built by the copy constructor, so the essence record stays shared between the
        // two.
        return new UEIvtrGem(this);
    }

    public override uint GetLevelPathId()
    {
        if (DBEssence != null)
            return DBEssence.level_icon;
        // 0 when the gem has no essence record.
        return 0;
    }

    /// <summary>
    /// 获取属性描述
    /// </summary>
    /// <returns></returns>
    public string GetAddonPropDesc()
    {
        if (DBEssence == null)
            return string.Empty;

        StringBuilder sb = new StringBuilder();
        List<AddonProp> lst = GetAddonPropLst();
        for (int i = 0; i < lst.Count; i++)
        {
            // Properties are joined one per line with no line break after the last; three
            // properties give the first, a newline, the second, a newline, then the third.
            if (i == (lst.Count - 1))
                sb.Append(lst[i].GetDesc());
            else
                sb.AppendLine(lst[i].GetDesc());
        }
        return sb.ToString();
    }

    /// <summary>
    /// 获取属性列表
    /// </summary>
    /// <returns></returns>
    public List<AddonProp> GetAddonPropLst()
    {
        // Null without an essence; otherwise the list comes from UEGlobal for the addon pack, with
        // add_on_id cast to uint.
        if (DBEssence == null)
            return null;
    
        return UEGlobal.GetAddonPropsByAddonPackID((uint)DBEssence.add_on_id);
    }

}
