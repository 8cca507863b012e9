/*
 * Fills an equipment hover tooltip and stacks its sections vertically: title, base and reinforce
 * properties, advance, addon, gem and soul. Init runs the Update methods in a fixed order.
 * ReinforceCon stays in place and seeds the shared LocalPos; each later visible section is moved
 * by SetLocalPos so that its top sits at LocalPos, and LocalPos then moves below that section.
 * UpdateAdvance must run before UpdateGem, because it sets mAdvanceGem, which scales the gem
 * values. Tick checks scroll progress through a counter and shows or hides ToBottomTip.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class DlgEquipHoverMsg : DlgChild
{
    public DlgInventoryItem _inventoryItem;
    public UILabel _name;
    public UILabel _fightValue;
    public UILabel _prof;
    public UILabel _lv;
    public Transform Content;
    /// <summary>
    /// 强化信息
    /// </summary>
    public Transform ReinforceCon;
	public UILabel[] _baseProps;
    public UILabel _reinforceLv;
    /// <summary>
    /// 进阶信息
    /// </summary>
    public Transform AdvanceCon;
    public UILabel AdvanceLv;
    public UILabel AdvanceProps;
    /// <summary>
    /// 附加属性信息
    /// </summary>
    public Transform AddonCon;
    public UILabel AddonProps;
    /// <summary>
    /// 符石信息
    /// </summary>
    public Transform GemCon;
    public DlgInventoryItem[] GemItems;
    public UILabel[] GemProps;
    public UILabel[] GemPropValue;
    public GameObject[] GemLocks;
    /// <summary>
    /// 装备灵魂信息
    /// </summary>
    public Transform SoulCon;
    public UILabel SoulReinforceLv;
    public DlgEquipSoulItem SoulItem;
    public UILabel SoulBaseProp;
    public UILabel SoulAddonProps;



    public DlgFitContentScrollView ScrollView;
    public DlgFitContentScrollCell FitCell;
    public GameObject ToBottomTip;

    private UEIvtrEquip mCurEquip;
    /// <summary>
    /// Y position in Content's space where the top of the next section goes: the previous section's
    /// bottom minus a gap.
    /// </summary>
    private float LocalPos = 0f;
    /// <summary>
    /// Gem value bonus ratio taken from the current advance star config; it stays 0 when there is
    /// no bonus.
    /// </summary>
    float mAdvanceGem = 0f;
    private UECounter mCounter;

    /// <summary>
    /// Default vertical gap between stacked sections.
    /// </summary>
    private float mInterval = 10f;
    public override void OnInit()
    {
        base.OnInit();
        mCounter = new UECounter();
        // Tick adds elapsed milliseconds to this counter and checks scroll progress whenever
        // IncCounter reports true.
        mCounter.period = 100;
    }

	public void Init( UEIvtrEquip curEquip, UIDataIvtrItem itemData)
    {
		// Reset so that an item without a gem bonus does not keep the previous item's ratio.
		mAdvanceGem = 0f;
        mCurEquip = curEquip;
        // The order matters: UpdateReinforce seeds LocalPos, and UpdateAdvance sets mAdvanceGem
        // before UpdateGem reads it.
        UpdateTitle();
        UpdateReinforce();
        UpdateAdvance();
        UpdateAddon();
        UpdateGem();
        UpdateSoul();
        // The fit scroll view gets a single cell, FitCell, which holds all the stacked content.
        List<DlgGridCell> cellContainer = new List<DlgGridCell>();
        if (FitCell != null)
            cellContainer.Add(FitCell);
        if (ScrollView != null && FitCell != null)
        {
            ScrollView.Init(cellContainer);
            ScrollView.UpdateView(-1);
        }
    }

    void UpdateTitle()
    {

        if (_inventoryItem != null)
            _inventoryItem.SetItem(mCurEquip);
        if (_fightValue != null)
            _fightValue.text = string.Format(UEGlobal.GetString("EQUIP_PROP_FIGHT_POWER"), mCurEquip.GetFinalFightPower(false));
        if (_prof != null)
        {
            _prof.text = mCurEquip.GetProfReqDesc();
        }
        if (_lv != null)
        {
            _lv.text = mCurEquip.GetLevelRequirement().ToString();
            // The level shows red while the host player's level is below the requirement.
            _lv.color = UEGlobal.GetHostPlayer().Level >= mCurEquip.GetLevelRequirement() ? Color.white : Color.red;
        }


    }

    void UpdateReinforce()
    {

        if (_baseProps != null)
        {
			List<string> base_propsdesc =  mCurEquip.GetBasePropDesc(false);
			for(int i = 0; i < _baseProps.Length; ++i)
			{
				// Labels past the number of descriptions are hidden, and a null or empty list
				// hides all of them.
				if (base_propsdesc != null && base_propsdesc.Count > 0 && i < base_propsdesc.Count)
		        {
		            _baseProps[i].gameObject.SetActive(true);
		            _baseProps[i].text = base_propsdesc[i];
		        }
		        else
		        {
		            _baseProps[i].gameObject.SetActive(false);
				}
			}
        }
        if (_reinforceLv != null)
            _reinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_PROP_REINFORCE_LV"), mCurEquip.EquipProp.reinforceLv);

        // ReinforceCon is not moved; its bottom edge minus mInterval becomes the first LocalPos.
        // For example, center y -40 with extent 30 gives a bottom of -70 and a LocalPos of -80.
        UnityEngine.Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(Content, ReinforceCon, false, true, false);
        LocalPos = bounds.center.y - bounds.extents.y - mInterval;
    }

    void UpdateAdvance()
    {
        bool operOpen = false;
        UEIvtrEquipAdvance equipAdvance = mCurEquip.GetEquipAdvanceInfo();
        // The section is shown only when advancing is possible and the item is already advanced.
        if (equipAdvance != null && equipAdvance.CanEquipAdvance() && equipAdvance.IsEquipAdvanced())
        {
            operOpen = true;
        }
        if (AdvanceCon != null)
        {
            AdvanceCon.gameObject.SetActive(operOpen);
        }
        // Returning early skips SetLocalPos, so a hidden section takes no space and LocalPos stays
        // unchanged.
        if (equipAdvance == null || AdvanceCon==null || !operOpen)
        {
            return;
        }
        if (AdvanceLv != null)
        {
            AdvanceLv.text = string.Format(UEGlobal.GetString("EQUIP_PROP_ADVANCE_LV"), equipAdvance.GetCurrentEquipAdvanceLevel());
        }
        if (AdvanceProps != null)
        {
            List<string> strList = new List<string>();
            EquipAdvanceProp[] advanceProps = equipAdvance.GetCurrentEquipAdvanceStarsInfo();
            if (advanceProps != null)
            {
                int openLength = equipAdvance.GetCurrentEquipPropOpenNum();
                float ratio = 0;
                for (int i = 0; i < advanceProps.Length; i++)
                {
                    // Only the first openLength stars are listed.
                    if (i >= openLength)
                    {
                        break;
                    }
                    // A star whose previous and present ratios sum to zero adds no line.
                    ratio = advanceProps[i].ratio_pervious + advanceProps[i].ratio_present;
                    if (ratio == 0)
                    {
                        continue;
                    }
                    DATA_TYPE type;
                    REFINE_ADDON_CONFIG refine = UEGlobal.GetDataMan().GetData((uint)advanceProps[i].RefineId, ID_SPACE.ID_SPACE_CONFIG, out type) as REFINE_ADDON_CONFIG;
                    if (refine == null)
                    {
                        continue;
                    }
                    AddonProp addonProp = new AddonProp();
                    addonProp.refineAddonConf = refine;
                    addonProp.type = refine.prop_type;
                    // diff 0 marks an int property whose value is truncated by the cast; high 200
                    // with ratio 0.5 gives 100. Other properties keep the float product.
                    addonProp.isInt = refine.diff == 0;
                    if (refine.diff == 0 )
                    {
                        addonProp.intValue = (int)(refine.high * ratio);
                    }
                    else
                    {
                        addonProp.floatValue = refine.high * ratio;
                    }
                    strList.Add(addonProp.GetDesc());
                }

            }
            EQUIP_TRAIN_CONFIG star_info = equipAdvance.GetCurEquipAdvanceLevelStarConfig();
            if (star_info != null)
            {
                if (star_info.reinforce_prop_add > 0)
                {
                    // Config ratios are scaled by 100 for display as whole numbers, so 0.15
                    // becomes 15.
                    strList.Add(string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT1"), BelraVex.UEMathUtil.FloatToInt(star_info.reinforce_prop_add * 100, 0).ToString()));
                }
                if (star_info.gem_prop_add > 0)
                {
                    // Stored for UpdateGem, which scales each gem's first property by (1 +
                    // mAdvanceGem).
                    mAdvanceGem = star_info.gem_prop_add;
                    strList.Add(string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT2"), BelraVex.UEMathUtil.FloatToInt(star_info.gem_prop_add * 100,0).ToString()));
                }

                if (star_info.refine_prop_add > 0)
                {
                    strList.Add(string.Format(UEGlobal.GetString("EQUIPADVANCE_STRENGTHEN_EFFECT3"), BelraVex.UEMathUtil.FloatToInt(star_info.refine_prop_add * 100, 0).ToString()));
                }
            }

            StringBuilder strBuilder = new StringBuilder();
            for (int i = 0; i < strList.Count; i++)
            {
                // The last line uses Append instead of AppendLine, so the text has no trailing
                // blank line.
                if (i == strList.Count - 1)
                {
                    strBuilder.Append(strList[i]);
                }
                else
                {
                    strBuilder.AppendLine(strList[i]);
                }
            }
            AdvanceProps.text = strBuilder.ToString();
            strBuilder = null;
            strList = null;
        }
        SetLocalPos(AdvanceCon);
    }

    void UpdateAddon()
    {
        List<string> stringList = new List<string>();
        // Until detail data is ready, a placeholder string is shown once for each addon property
        // count.
        if (mCurEquip.DetailDataReady)
        {
            List<string> addon = mCurEquip.GetAddonDesc(false, false);
            for (int i = 0; i < addon.Count; i++)
            {
                stringList.Add(addon[i]);
            }
        }
       
        else
        {
            int num = mCurEquip.GetAddonPropsNum();
            string str = UEGlobal.GetString("EQUIP_ADDON_EMPTY");
            for (int i = 0; i < num; ++i)
                stringList.Add(str);
        }
        if (AddonProps != null)
        {
            StringBuilder strBuilder = new StringBuilder();
            for (int i = 0; i < stringList.Count; i++)
            {
                if (i == stringList.Count - 1)
                {
                    strBuilder.Append(stringList[i]);
                }
                else
                {
                    strBuilder.AppendLine(stringList[i]);
                }
            }
            AddonProps.text = strBuilder.ToString();
            strBuilder = null;
            stringList = null;
        }
        if (AddonCon != null)
        {
            // restInterval -10 places the next section's top 10 units above this section's bottom
            // instead of mInterval below it.
            SetLocalPos(AddonCon, -10);
        }
    }

    void UpdateGem()
    {
        // Without the gem slot property, the max slot count is 0 and the whole gem section is
        // hidden.
        uint iMaxGemSlotNum = mCurEquip.HaveGemSlotProp() ? mCurEquip.MaxGemSlotNum : 0;
        int iSlotCount = mCurEquip.GetSlotNum();

        if (iMaxGemSlotNum == 0)
        {
            if (GemCon != null)
            {
                GemCon.gameObject.SetActive(false);
            }
            return;
        }

        if (GemCon != null)
        {
            GemCon.gameObject.SetActive(true);
        }

        // Zero entries are dropped and the rest are compacted, so gems fill the shown slots from
        // the front whatever their position in the array.
        uint[] iGemInlayArry = mCurEquip.GetInlayGem();
        List<uint> gemList = new List<uint>();
        if (iGemInlayArry != null)
        {
            for (int i=0;i<iGemInlayArry.Length;i++)
            {
                if (iGemInlayArry[i] > 0)
                {
                    gemList.Add(iGemInlayArry[i]);
                }
            }
        }
        if (GemItems != null)
        {
            for (int slotIndex = 0; slotIndex < GemItems.Length; ++slotIndex)
            {
                // Slots past iMaxGemSlotNum are hidden. Slots from iSlotCount up to that maximum
                // show their lock object.
                if (slotIndex >= iMaxGemSlotNum)
                {
                    GemItems[slotIndex].gameObject.SetActive(false);
                }
                else
                {
                    GemItems[slotIndex].gameObject.SetActive(true);
                    //更新解锁状态
                    if (GemLocks!=null && slotIndex < GemLocks.Length && GemLocks[slotIndex] != null)
                    {
                        if (slotIndex >= iSlotCount)
                        {
                            GemLocks[slotIndex].SetActive(true);
                        }
                        else
                        {
                            GemLocks[slotIndex].SetActive(false);
                        }

                    }
                    //更新符石显示
                    UEIvtrGem ivrtGem = slotIndex < gemList.Count ? UEDataUtil.GetIvrtInfo(gemList[slotIndex]) as UEIvtrGem : null;
                    if (ivrtGem != null)
                    {
                        GemItems[slotIndex].gameObject.SetActive(true);
                        GemItems[slotIndex].SetItem(ivrtGem);
                        List<AddonProp> propList = ivrtGem.GetAddonPropLst();
                        if (propList != null && propList.Count > 0)
                        {
                            if (propList[0].isInt)
                            {
                                // The first property is raised by the advance gem bonus and
                                // rounded up: an int value 50 with mAdvanceGem 0.5 becomes 75. The
                                // value is written back into the list returned by GetAddonPropLst.
                                propList[0].intValue = Mathf.CeilToInt(propList[0].intValue * (1 + mAdvanceGem));
                            }
                            else
                            {
                                propList[0].floatValue = Mathf.Ceil(propList[0].floatValue * (1 + mAdvanceGem));
                            }
                            if (GemProps!=null && slotIndex < GemProps.Length && GemProps[slotIndex] != null)
                            {
                                GemProps[slotIndex].text = propList[0].GetPropTypeDesc();
                            }
                            if (GemPropValue!=null && slotIndex < GemPropValue.Length && GemPropValue[slotIndex] != null)
                            {
                                GemPropValue[slotIndex].text = propList[0].GetValueToString();
                            }
                        }
                    }
                    else
                    {
                        // A slot with no gem gets an empty item and blank labels, so it does not
                        // show the previous content.
                        GemItems[slotIndex].SetItem(null);
                        if (GemProps!=null && slotIndex < GemProps.Length && GemProps[slotIndex] != null)
                        {
                            GemProps[slotIndex].text = string.Empty;
                        }
                        if (GemPropValue!=null && slotIndex < GemPropValue.Length && GemPropValue[slotIndex] != null)
                        {
                            GemPropValue[slotIndex].text = string.Empty;
                        }
                    }
                }
            }
        }

        if (GemCon!=null)
        {
            SetLocalPos(GemCon, -10);
        }
    }

    void UpdateSoul()
    {
        UEIvtrEquipSoul ivrtSoul = mCurEquip.GetInlayEquipSoul();
        if (ivrtSoul == null)
        {
            if (SoulCon != null)
            {
                SoulCon.gameObject.SetActive(false);
            }
            return;
        }
        if (SoulCon != null)
        {
            SoulCon.gameObject.SetActive(true);
        }
        if (SoulItem != null)
        {
            SoulItem.SetItem(ivrtSoul);
        }
        if (SoulReinforceLv != null)
        {
            SoulReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_PROP_REINFORCE_LV"), ivrtSoul.GetReinforceLv().ToString());
        }

        if (SoulBaseProp != null && ivrtSoul.BaseAddonProp != null)
        {
            SoulBaseProp.text = string.Format(UEGlobal.GetString("EQUIP_PROP_ADDON_INT"), ivrtSoul.BaseAddonProp.GetPropTypeDesc(), ivrtSoul.BaseAddonProp.GetValueToString());
        }

        if (ivrtSoul.AddonPropLst != null)
        {
            StringBuilder strBuilder=new StringBuilder();
            // An empty addon list shows a placeholder followed by a newline.
            if (ivrtSoul.AddonPropLst.Count == 0)
            {
                strBuilder.Append(UEGlobal.GetString("EQUIP_SOUL_ADDON_EMPTY"));
                strBuilder.AppendLine();
            }
            else
            {
                for (int i = 0; i < ivrtSoul.AddonPropLst.Count; i++)
                {
                    strBuilder.Append(ivrtSoul.AddonPropLst[i].GetDesc());
                    if (i < ivrtSoul.AddonPropLst.Count - 1)
                    {
                        strBuilder.AppendLine();
                    }
                }
            }
            if (SoulAddonProps != null)
            {
                SoulAddonProps.text = strBuilder.ToString();
            }
        }
        SetLocalPos(SoulCon);
    }

    /// <summary>
    /// Moves conTrans vertically so that its top edge lands on LocalPos, then sets LocalPos below
    /// its new bottom. For example, LocalPos -80 with bounds center -150 and extent 30 gives top
    /// -120 and distance 40, so the section moves up 40. The new bottom is -140, and LocalPos
    /// becomes -150 with the default gap.
    /// </summary>
    void SetLocalPos(Transform conTrans,int restInterval=0)
    {
        if (Content == null || conTrans == null)
        {
            return;
        }
        UnityEngine.Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(Content, conTrans, false, true, false);
        // Top edge of the section's widget bounds relative to Content.
        float y1 = bounds.center.y + bounds.extents.y;
        float distance = LocalPos - y1;
        Vector3 localpos = conTrans.localPosition;
        localpos.y += distance;
        conTrans.localPosition = localpos;
        if (restInterval==0)
        {
            // The bounds were measured before the move, so distance is added back to get the
            // bottom edge after the move.
            LocalPos = bounds.center.y - bounds.extents.y + distance - mInterval;
        }
        else
        {
            LocalPos = bounds.center.y - bounds.extents.y + distance - restInterval;
        }
        
    }

    protected override void Tick()
    {
        base.Tick();
        if (mCounter != null && !mCounter.pause)
        {
            if (mCounter.IncCounter((uint)(Time.deltaTime * 1000)))
            {
                // While the content overflows and progress is under 0.95, the hint stays on and
                // the counter keeps running. Once the content fits or the view is scrolled near
                // the end, the hint is hidden and the counter is paused.
                if (!ScrollView.IsFitContent() && ScrollView.GetProgress() < 0.95)
                {
                    if (ToBottomTip != null)
                        ToBottomTip.SetActive(true);
                    mCounter.Reset(false);
                }
                else
                {
                    if (ToBottomTip != null)
                        ToBottomTip.SetActive(false);
                    mCounter.Reset(false);
                    mCounter.pause = true;

                }
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
