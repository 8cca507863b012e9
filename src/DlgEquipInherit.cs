/// <summary>
/// Drives the equipment inheritance panel. A selected piece of equipment raises one refine addon in
/// one of two ways: in normal mode it consumes a matching equipment from the equip pack, and in
/// special mode, toggled by SwitchInheritBtn, it spends a configured item. SelectItem resets the
/// panel and rebuilds the equipment's addon rows. Picking a material in the pack list fills the
/// material rows, and picking a row sets mSelectAddonType, which the rate label, the stage lookups
/// and the request sent by InheritBtnOnClick all read. InheritBack receives the result, animates
/// the affected row's slider and flying effect, then rebuilds. EquipAddon must be rebuilt before
/// the views that index into it by cell position.
/// </summary>
public class DlgEquipInherit : DlgEquipmentPanel
{
	public enum SHOW_INHERIT_TYPE
	{
		INVALID = -1,
		NORMAL,
		SPECIAL,
		COUNT
	}

	/// <summary>
	/// Maps a rate to a display colour; GetRateColor reads RateToColor as bands between consecutive
	/// max values.
	/// </summary>
	[System.Serializable]
	public class RateColor
	{
		public float max;

		public UnityEngine.Color color;

		public RateColor()
			: base()
		{
		}
	}

	/// <summary>
	/// Pooled holder for the three GameObjects of one row's flying effect: a start node carrying
	/// the effect, a first end point on the row's slider, and a second end point it drifts to
	/// afterwards. GetOrAddEffectNodes reuses nodes whose state is IDLE, Set marks a node BUSY, and
	/// ClearInheritEffectNode returns it to IDLE.
	/// </summary>
	private class InheritEffectNode
	{
		public enum EffectState
		{
			INVALID = -1,
			IDLE,
			BUSY,
			COUNT
		}

		private const string JINGYANEFFECT = "Effect&UI&Prefabs&UI_JingYanHuoDe";

		public UnityEngine.GameObject mInheritEffectNodeBegin;

		public UnityEngine.GameObject mInheritEffectNodeEnd;

		public UnityEngine.GameObject mInheritEffectNodeEndSecond;

		public UnityEngine.Transform EffectNode;

		/// <summary>
		/// True only during the second leg of the flight, as set by Tick.
		/// </summary>
		public bool mFireSecond;

		/// <summary>
		/// Set by EffectFly and cleared by Tick after 0.45 s or by StopEffectFly; Tick does nothing
		/// while it is false.
		/// </summary>
		public bool mFireEffect;

		/// <summary>
		/// realtimeSinceStartup when the Bezier flight began; Tick times both legs from it.
		/// </summary>
		public float mFlyBegin;

		public UISlider mSlider;

		/// <summary>
		/// Starts as INVALID, so a fresh node is not taken from the pool as IDLE until Set and then
		/// ClearInheritEffectNode have run on it.
		/// </summary>
		private EffectState mEffectState = EffectState.INVALID;

		public InheritEffectNode()
			: base()
		{
		}

		/// <summary>
		/// Creates the three objects lazily on first use; only the start node gets the effect
		/// attached. Each object is then reparented under the given transforms with zero local
		/// position and unit scale, so a reused node follows its new row. The start node stays
		/// hidden until EffectFly shows it, and beginParent is kept so Tick can send the node back
		/// there.
		/// </summary>
		public void Set(UnityEngine.Transform beginParent, UnityEngine.Transform endParent, UnityEngine.Transform endSecondParent, UISlider slider)
		{
			if (mInheritEffectNodeBegin == null)
			{
				mInheritEffectNodeBegin = UEMonoTools.NewGameObject();
				mInheritEffectNodeBegin.layer = 16;
				UIManager uIMan = UEGlobal.GetUIMan();
				if (uIMan != null)
				{
					uIMan.AddEffect(JINGYANEFFECT, mInheritEffectNodeBegin.transform);
				}
			}
			mInheritEffectNodeBegin.transform.parent = beginParent.transform;
			mInheritEffectNodeBegin.transform.localPosition = UnityEngine.Vector3.zero;
			mInheritEffectNodeBegin.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			if (mInheritEffectNodeEnd == null)
			{
				mInheritEffectNodeEnd = UEMonoTools.NewGameObject();
				mInheritEffectNodeEnd.layer = 16;
			}
			mInheritEffectNodeEnd.transform.parent = endParent.transform;
			mInheritEffectNodeEnd.transform.localPosition = UnityEngine.Vector3.zero;
			mInheritEffectNodeEnd.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			if (mInheritEffectNodeEndSecond == null)
			{
				mInheritEffectNodeEndSecond = UEMonoTools.NewGameObject();
				mInheritEffectNodeEndSecond.layer = 16;
			}
			mInheritEffectNodeEndSecond.transform.parent = endSecondParent.transform;
			mInheritEffectNodeEndSecond.transform.localPosition = UnityEngine.Vector3.zero;
			mInheritEffectNodeEndSecond.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			EffectNode = beginParent;
			mInheritEffectNodeBegin.SetActive(false);
			mSlider = slider;
			mEffectState = EffectState.BUSY;
		}

		public EffectState GetState()
		{
			return mEffectState;
		}

		/// <summary>
		/// Going IDLE hides the start node, so a node returned to the pool shows nothing; the start
		/// node must already exist, which Set guarantees.
		/// </summary>
		public void SetState(EffectState state)
		{
			mEffectState = state;
			if (state == EffectState.IDLE)
			{
				mInheritEffectNodeBegin.SetActive(false);
			}
		}

		/// <summary>
		/// Runs the second leg every frame. The Bezier flight from EffectFly lasts 0.25 s. For
		/// elapsed times in (0.25, 0.45] the node is sent toward the second end point by a 0.2 s
		/// MoveTo issued on each tick. Past 0.45 s the effect is hidden and snapped back to
		/// EffectNode. With mFlyBegin at 10.0, a tick at 10.3 moves toward the second end and a
		/// tick at 10.5 ends the effect.
		/// </summary>
		public void Tick()
		{
			if (mEffectState == EffectState.BUSY && mFireEffect)
			{
				if (UnityEngine.Time.realtimeSinceStartup - mFlyBegin > 0.25f && UnityEngine.Time.realtimeSinceStartup - mFlyBegin <= 0.45f)
				{
					mFireSecond = true;
				}
				else if (UnityEngine.Time.realtimeSinceStartup - mFlyBegin > 0.45f)
				{
					mFireSecond = false;
					mFireEffect = false;
					if (mInheritEffectNodeBegin != null)
					{
						mInheritEffectNodeBegin.SetActive(false);
						mInheritEffectNodeBegin.transform.position = EffectNode.position;
					}
				}
				if (mFireSecond)
				{
					iTween.MoveTo(mInheritEffectNodeBegin, mInheritEffectNodeEndSecond.transform.position, 0.2f);
				}
			}
		}
	}

	/// <summary>
	/// A candidate material and the equip pack slot it came from; the slot is later sent to the
	/// server as the material position.
	/// </summary>
	public struct MaterialEquip
	{
		public UEIvtrEquip equip;

		public int slot;
	}

	public DlgButton PackBtn;

	public DlgButton MaterialBtn;

	public DlgInventoryItem MaterialItem;

	public DlgGridView MaterialAttriView;

	public DlgGridView EquipAttriView;

	public DlgGridView PackEquipView;

	public DlgContainer NormalInheritNode;

	public DlgContainer NoEquipNode;

	public DlgContainer NoMateialNode;

	public DlgContainer PackNode;

	public DlgContainer PackNoItemNode;

	public DlgButton InheritBtn;

	public UnityEngine.GameObject InheritFullNode;

	public UnityEngine.GameObject InheritNoAddonNode;

	public DlgButton PackCloseBtn;

	public UIPlayTween SucPlayTween;

	public UILabel NormalRateLabel;

	public DlgCheckBox SwitchInheritBtn;

	public DlgContainer SpecialInheritNode;

	public DlgGridView SpecialEquipAttriView;

	public DlgInventoryItem SpecialSelectItem;

	public UILabel SpecialRateLabel;

	public DlgContainer SpecialItemNode;

	public DlgInventoryItem SpecialItem;

	public DlgButton SpecialItemBtn;

	public UILabel SpecialItemNum;

	public UILabel SpecialItemNeedNum;

	public UnityEngine.Transform EffectNode;

	public string EffectPath;

	public RateColor[] RateToColor;

	public UnityEngine.Transform SpecialEffectNode;

	public UnityEngine.Transform NormalEffectNode;

	/// <summary>
	/// Materials found by PackBtnOnClick; list indices match the cells of PackEquipView.
	/// </summary>
	private System.Collections.Generic.List<MaterialEquip> mPackEquips;

	/// <summary>
	/// Refine addons of the selected equipment with the first type-64 entry removed; row i of
	/// EquipAttriView or SpecialEquipAttriView shows EquipAddon[i].
	/// </summary>
	private System.Collections.Generic.List<AddonProp> EquipAddon;

	/// <summary>
	/// The same addons without that removal, so FindSelectAttriIndex yields positions in the
	/// equipment's full addon list.
	/// </summary>
	private System.Collections.Generic.List<AddonProp> mAllEquipAddon;

	private UEIvtrEquip mMaterialEquip;

	/// <summary>
	/// Equip pack slot of the chosen material, or -1 when none is chosen.
	/// </summary>
	private int mMaterialIndex;

	public string SpecialSuccessEffect;

	/// <summary>
	/// Fixed rate shown in special mode; 1 reaches the text format as 100 through GetRateStr.
	/// </summary>
	private float mSpecialRate;

	private System.Collections.Generic.List<AddonProp> MaterialAddon;

	/// <summary>
	/// Addon type being inherited, with 0 meaning none. While it is 0 the normal rate label stays
	/// hidden, and GetCurAddonIntervalLevel returns 0 for equipment that can advance.
	/// </summary>
	private uint mSelectAddonType;

	private MERGE_EQUIP_CONFIG mMergeEquipConfig;

	private UEIvtrItem mSpecialItem;

	private EQUIP_TRAIN_CONFIG[] mEquipTrainConfig;

	/// <summary>
	/// Raised only while rebuilding after a special-mode result; EquipAttriCellCreate passes its
	/// negation to StopTween, and selection changes lower it again.
	/// </summary>
	private bool mRefresh;

	/// <summary>
	/// Tween group that PlayAttriSliderTween resets and plays on a row.
	/// </summary>
	private int mTweenGroup;

	/// <summary>
	/// Effect node per visible addon row, aligned with EquipAddon and replaced whenever an
	/// attribute view is re-initialised.
	/// </summary>
	private InheritEffectNode[] mInheritEffectNodes;

	/// <summary>
	/// Pool of every effect node created; nodes are reused rather than destroyed.
	/// </summary>
	private System.Collections.Generic.List<InheritEffectNode> mAllEffectNodes;

	public DlgEquipInherit()
		: base()
	{
		mPackEquips = new System.Collections.Generic.List<MaterialEquip>();
		SpecialSuccessEffect = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";
		mSpecialRate = 1f;
		mTweenGroup = 3;
		mAllEffectNodes = new System.Collections.Generic.List<InheritEffectNode>();
	}

	/// <summary>
	/// Fetches the merge configuration once; GetRate, UpdateSpecialMaterial and GetAddAttriDes read
	/// it later. Wires the button callbacks, starts with no material, and builds a one-count item
	/// for the configured special item id so its icon and hover can be shown.
	/// </summary>
	public override void OnPostInit()
	{
		base.OnPostInit();
		mMergeEquipConfig = UEDataUtil.GetMergeEquipConfig();
		if (PackBtn != null)
		{
			PackBtn.SetOnClickCallback(PackBtnOnClick);
		}
		if (MaterialAttriView != null)
		{
			MaterialAttriView.Init(0);
			MaterialAttriView.UpdateView();
		}
		if (SucPlayTween != null)
		{
			SucPlayTween.resetOnPlay = true;
		}
		ClearMaterial();
		if (InheritBtn != null)
		{
			InheritBtn.SetOnClickCallback(InheritBtnOnClick);
		}
		if (PackCloseBtn != null)
		{
			PackCloseBtn.SetOnClickCallback(PackCloseBtnOnClick);
		}
		if (SwitchInheritBtn != null)
		{
			SwitchInheritBtn.SetOnCheckCallback(SwitchInheritHandler);
		}
		mSpecialItem = UEIvtrItem.CreateItem((uint)mMergeEquipConfig.special_item_id, 0u, 1);
		if (SpecialItem != null && mSpecialItem != null)
		{
			SpecialItem.SetItem(mSpecialItem);
		}
		if (SpecialItemBtn != null)
		{
			SpecialItemBtn.SetOnClickCallback(OnClickSpecialBtn);
		}
		mRefresh = false;
	}

	public override void OnShow()
	{
		base.OnShow();
		Refresh();
	}

	/// <summary>
	/// Opens the material picker, but only while equipment is selected. Every item in the equip
	/// pack is tested with CheckCanInherit against the selection. Each item that passes keeps its
	/// pack slot so the request can name it later, and the no-item node appears when none qualify.
	/// </summary>
	private void PackBtnOnClick()
	{
		if (mSelectItem != null)
		{
			if (PackNode != null)
			{
				PackNode.Show(true);
			}
			if (NormalInheritNode != null)
			{
				NormalInheritNode.Show(false);
			}
			if (SpecialInheritNode != null)
			{
				SpecialInheritNode.Show(false);
			}
			if (SwitchInheritBtn != null)
			{
				SwitchInheritBtn.Show(false);
			}
			if (InheritBtn != null)
			{
				InheritBtn.Show(false);
			}
			if (InheritFullNode != null)
			{
				InheritFullNode.SetActive(false);
			}
			UEInventory hostPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
			if (hostPack != null)
			{
				mPackEquips.Clear();
				for (int i = 0; i < hostPack.GetSize(); i++)
				{
					UEIvtrItem item = hostPack.GetItem(i);
					if (item != null && item is UEIvtrEquip)
					{
						UEIvtrEquip uEIvtrEquip = item as UEIvtrEquip;
						if (CheckCanInherit(uEIvtrEquip, mSelectItem))
						{
							MaterialEquip item2 = default(MaterialEquip);
							item2.equip = uEIvtrEquip;
							item2.slot = i;
							mPackEquips.Add(item2);
						}
					}
				}
				if (PackEquipView != null)
				{
					PackEquipView.Init(mPackEquips.Count, PackCellCreate, PackCellSelect);
					PackEquipView.UpdateView();
				}
				if (PackNoItemNode != null)
				{
					PackNoItemNode.Show(mPackEquips.Count == 0);
				}
			}
		}
	}

	private void PackCellCreate(DlgGridCell cell, int index)
	{
		DlgInventoryItem cellComponent = cell.GetCellComponent<DlgInventoryItem>(0);
		if (cellComponent != null)
		{
			cellComponent.SetItem(mPackEquips[index].equip);
		}
	}

	/// <summary>
	/// Choosing a material returns to the normal page, loads the material's addon rows and resets
	/// the addon choice, so the rate label hides until a material row is picked. mSelectAddonType
	/// is reset after UpdateMaterial, and the equipment rows lose any preview left from the
	/// previous choice.
	/// </summary>
	private void PackCellSelect(DlgGridCell cell, int index)
	{
		if (PackNode != null)
		{
			PackNode.Show(false);
		}
		if (NormalInheritNode != null)
		{
			NormalInheritNode.Show(true);
		}
		if (NoMateialNode != null)
		{
			NoMateialNode.Show(false);
		}
		if (SpecialInheritNode != null)
		{
			SpecialInheritNode.Show(false);
		}
		if (SwitchInheritBtn != null)
		{
			SwitchInheritBtn.Show(true);
		}
		mRefresh = false;
		mMaterialEquip = mPackEquips[index].equip;
		mMaterialIndex = mPackEquips[index].slot;
		UpdateMaterial();
		mSelectAddonType = 0u;
		if (MaterialItem != null)
		{
			MaterialItem.SetItem(mPackEquips[index].equip);
		}
		if (EquipAttriView != null)
		{
			ClearViewSelectAttri(EquipAttriView);
		}
		UpdateNormalRate();
		ShowInheritNode();
	}

	/// <summary>
	/// Runs when the selected equipment changes. Appends the advance-level suffix to the name,
	/// forces normal mode by unchecking the switch and discards any material. For a real selection
	/// it rebuilds the addon rows and reloads the star configuration that GetCurAddonIntervalLevel
	/// uses. With no selection, EquipAddon and mEquipTrainConfig are cleared, so CheckNoAddon
	/// reports true.
	/// </summary>
	public override void SelectItem()
	{
		base.SelectItem();
		if (SelectNameLabel != null)
		{
			if (mSelectItem != null)
			{
				SelectNameLabel.text = mSelectItem.GetNameWithColor() + GetAdvanceLvStrWithColor(mSelectItem);
			}
			else
			{
				SelectNameLabel.text = string.Empty;
			}
		}
		mRefresh = false;
		if (mSelectItem == null)
		{
			if (NoEquipNode != null)
			{
				NoEquipNode.Show(true);
			}
			if (PackNode != null)
			{
				PackNode.Show(false);
			}
			if (NormalInheritNode != null)
			{
				NormalInheritNode.Show(false);
			}
			if (SpecialInheritNode != null)
			{
				SpecialInheritNode.Show(false);
			}
			if (SwitchInheritBtn != null)
			{
				SwitchInheritBtn.Show(true);
				SwitchInheritBtn.SetChecked(false, true);
			}
			ClearMaterial();
			EquipAddon = null;
			mEquipTrainConfig = null;
		}
		else
		{
			if (NoEquipNode != null)
			{
				NoEquipNode.Show(false);
			}
			if (PackNode != null)
			{
				PackNode.Show(false);
			}
			if (NormalInheritNode != null)
			{
				NormalInheritNode.Show(true);
			}
			if (SpecialInheritNode != null)
			{
				SpecialInheritNode.Show(false);
			}
			if (SwitchInheritBtn != null)
			{
				SwitchInheritBtn.Show(true);
				SwitchInheritBtn.SetChecked(false, true);
			}
			ClearMaterial();
			UpdateEquipAttri();
			UpdateEquipTrainConfig();
		}
		UpdateNormalRate();
		ShowInheritNode();
	}

	/// <summary>
	/// Accepts "0" or "1" to select normal or special mode; any other text, including negative or
	/// non-numeric input, is ignored.
	/// </summary>
	public override void OperateCall(string str)
	{
		base.OperateCall(str);
		int result = 0;
		if (int.TryParse(str, out result) && result > -1 && result < 2)
		{
			SwitchInheritBtn.SetChecked(result == 1, true);
		}
	}

	/// <summary>
	/// Advances each bound row's flying effect once per frame.
	/// </summary>
	protected override void Tick()
	{
		base.Tick();
		if (mInheritEffectNodes != null)
		{
			for (int i = 0; i < mInheritEffectNodes.Length; i++)
			{
				if (mInheritEffectNodes[i] != null)
				{
					mInheritEffectNodes[i].Tick();
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the special-mode page; a false argument does nothing. Shows only the special
	/// section and makes sure the switch is checked. Then refreshes the icon, addon rows, item
	/// counts and addon choice before ShowInheritNode decides which controls remain.
	/// </summary>
	private void RefreshSpecialItem(bool isCheck)
	{
		if (!isCheck)
		{
			return;
		}
		if (NoEquipNode != null)
		{
			NoEquipNode.Show(false);
		}
		if (PackNode != null)
		{
			PackNode.Show(false);
		}
		if (NormalInheritNode != null)
		{
			NormalInheritNode.Show(false);
		}
		if (SpecialInheritNode != null)
		{
			SpecialInheritNode.Show(true);
		}
		if (SwitchInheritBtn != null)
		{
			SwitchInheritBtn.Show(true);
			if (!SwitchInheritBtn.IsChecked())
			{
				SwitchInheritBtn.SetChecked(true, true);
			}
		}
		UpdateSpecialEquip();
		UpdateSpecialEquipAttri();
		UpdateSpecialMaterial();
		CheckCanSelectSpecialView();
		ShowInheritNode();
	}

	/// <summary>
	/// Chooses exactly one of three outcomes, tested in order. No addons shows the no-addon node.
	/// Every addon at ratio 1 or more shows the full node. Otherwise the inherit button and mode
	/// switch are shown. With nothing selected, all four stay hidden.
	/// </summary>
	private void ShowInheritNode()
	{
		int allFull = 0;
		int canInherit = 0;
		int noAddon = 0;
		if (mSelectItem != null)
		{
			if (CheckNoAddon())
			{
				noAddon = 1;
			}
			else if (CheckAllAddonFull())
			{
				allFull = 1;
			}
			else
			{
				canInherit = 1;
			}
		}
		if (InheritBtn != null)
		{
			InheritBtn.Show(canInherit != 0);
		}
		if (SwitchInheritBtn != null)
		{
			SwitchInheritBtn.Show(canInherit != 0);
		}
		if (InheritFullNode != null)
		{
			InheritFullNode.SetActive(allFull != 0);
		}
		if (InheritNoAddonNode != null)
		{
			InheritNoAddonNode.SetActive(noAddon != 0);
		}
	}

	/// <summary>
	/// Also true when nothing is selected or EquipAddon has not been built yet.
	/// </summary>
	private bool CheckNoAddon()
	{
		if (mSelectItem != null && EquipAddon != null)
		{
			return EquipAddon.Count == 0;
		}
		return true;
	}

	/// <summary>
	/// False when there is no data; an empty list counts as full, but ShowInheritNode tests
	/// CheckNoAddon first.
	/// </summary>
	private bool CheckAllAddonFull()
	{
		if (mSelectItem != null && EquipAddon != null)
		{
			foreach (AddonProp item in EquipAddon)
			{
				if (item.ratio < 1f)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the advance level in the equipment's name colour, closed by the NGUI "[-]" tag. At
	/// level 0 it returns an empty string, so the label shows only the name.
	/// </summary>
	private string GetAdvanceLvStrWithColor(UEIvtrEquip equip)
	{
		int advanceLv = GetAdvanceLv(equip);
		if (advanceLv > 0)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append(equip.GetNameColorStr());
			stringBuilder.Append(string.Format(UEGlobal.GetString("MERGE_EQUIP_ADVANCE_LV"), advanceLv));
			stringBuilder.Append("[-]");
			return stringBuilder.ToString();
		}
		return string.Empty;
	}

	private int GetAdvanceLv(UEIvtrEquip equip)
	{
		return equip.DynaData.equip_advance.GetCurrentEquipAdvanceLevel();
	}

	private uint GetEquipMask(UEIvtrEquip equip)
	{
		if (equip != null)
		{
			return equip.EquipMask;
		}
		return 0u;
	}

	/// <summary>
	/// Forgets the material and addon choice, empties the material view and previews, and shows the
	/// no-material hint; callers re-show other nodes as needed.
	/// </summary>
	private void ClearMaterial()
	{
		mMaterialEquip = null;
		mMaterialIndex = -1;
		MaterialAddon = null;
		if (MaterialItem != null)
		{
			MaterialItem.SetItem(null);
		}
		if (MaterialAttriView != null)
		{
			MaterialAttriView.Clear();
		}
		mSelectAddonType = 0u;
		if (EquipAttriView != null)
		{
			ClearViewSelectAttri(EquipAttriView);
		}
		if (NoMateialNode != null)
		{
			NoMateialNode.Show(true);
		}
	}

	/// <summary>
	/// Reads the addon list twice so EquipAddon can be filtered while mAllEquipAddon keeps the full
	/// order. Bound effect nodes are released before the per-row array is resized to the new row
	/// count. The view is then rebuilt through EquipAttriCellCreate.
	/// </summary>
	private void UpdateEquipAttri()
	{
		EquipAddon = ((mSelectItem == null) ? new System.Collections.Generic.List<AddonProp>() : mSelectItem.GetRefineAddonProps());
		mAllEquipAddon = ((mSelectItem == null) ? new System.Collections.Generic.List<AddonProp>() : mSelectItem.GetRefineAddonProps());
		ClearGemAttri(EquipAddon);
		if (EquipAttriView != null)
		{
			ClearInheritEffectNode();
			mInheritEffectNodes = new InheritEffectNode[EquipAddon.Count];
			EquipAttriView.Init(EquipAddon.Count, EquipAttriCellCreate);
			EquipAttriView.UpdateView();
		}
	}

	/// <summary>
	/// The star stages read here become the per-stage caps in GetCurAddonIntervalLevel; the value
	/// is only replaced when equipment is selected.
	/// </summary>
	private void UpdateEquipTrainConfig()
	{
		if (mSelectItem != null)
		{
			mEquipTrainConfig = mSelectItem.DynaData.equip_advance.GetCurEquipAllStarConfig();
		}
	}

	/// <summary>
	/// Builds one addon row for either the normal or the special view. A row is checkable only
	/// while its cap from GetAddonHighValue exceeds its current value; otherwise it shows the full
	/// text. The slider shows value over cap. An effect node is bound with its origin at the normal
	/// or special anchor, chosen by the switch. Both end points start on the row's own effect node,
	/// and EffectFly later moves them along the slider.
	/// </summary>
	private void EquipAttriCellCreate(DlgGridCell cell, int index)
	{
		DlgEquipInheritAttri dlgEquipInheritAttri = cell as DlgEquipInheritAttri;
		if (dlgEquipInheritAttri != null && EquipAddon[index] != null)
		{
			float addonHighValue = GetAddonHighValue(mSelectItem, EquipAddon[index]);
			float addonValue = GetAddonValue(EquipAddon[index]);
			dlgEquipInheritAttri.SetCanCheck(addonHighValue > addonValue);
			dlgEquipInheritAttri.SetAttribute(EquipAddon[index].GetDesc(), EquipAddon[index].type);
			dlgEquipInheritAttri.StopTween(!mRefresh);
			dlgEquipInheritAttri.SetAttributeSpriteProgress(GetProgressValue(EquipAddon[index]));
			if (addonHighValue <= addonValue)
			{
				string sTRING_MERGE_EQUIP_ADD_FULL = UEGlobal.GetString("MERGE_EQUIP_ADD_FULL");
				dlgEquipInheritAttri.ShowAddAttribute(true, sTRING_MERGE_EQUIP_ADD_FULL, true);
			}
			else
			{
				dlgEquipInheritAttri.ShowAddAttribute(false, string.Empty, false);
			}
			InheritEffectNode orAddEffectNodes = GetOrAddEffectNodes();
			UnityEngine.Transform transform = (!SwitchInheritBtn.IsChecked()) ? NormalEffectNode : SpecialEffectNode;
			if (transform != null && dlgEquipInheritAttri.EffectNode != null)
			{
				orAddEffectNodes.Set(transform, dlgEquipInheritAttri.EffectNode, dlgEquipInheritAttri.EffectNode, dlgEquipInheritAttri.Progress);
				// A row without anchors keeps a null entry, which EffectFly and the Tick loop
				// skip.
				mInheritEffectNodes[index] = orAddEffectNodes;
			}
		}
	}

	/// <summary>
	/// Takes the first IDLE node from the pool, otherwise creates and stores a new one.
	/// </summary>
	private InheritEffectNode GetOrAddEffectNodes()
	{
		InheritEffectNode inheritEffectNode = null;
		foreach (InheritEffectNode mAllEffectNode in mAllEffectNodes)
		{
			if (mAllEffectNode.GetState() == InheritEffectNode.EffectState.IDLE)
			{
				inheritEffectNode = mAllEffectNode;
				break;
			}
		}
		if (inheritEffectNode == null)
		{
			inheritEffectNode = new InheritEffectNode();
			mAllEffectNodes.Add(inheritEffectNode);
		}
		return inheritEffectNode;
	}

	/// <summary>
	/// Filters the material's addons the same way as the equipment's and rebuilds the material
	/// rows; without a view or a material, the rows are left as they were.
	/// </summary>
	private void UpdateMaterial()
	{
		if (MaterialAttriView != null && mMaterialEquip != null)
		{
			MaterialAddon = mMaterialEquip.GetRefineAddonProps();
			if (MaterialAddon != null)
			{
				ClearGemAttri(MaterialAddon);
				MaterialAttriView.Init(MaterialAddon.Count, MaterialAttriCellCreate, MaterialAttriCellSelect);
				MaterialAttriView.UpdateView();
			}
		}
	}

	/// <summary>
	/// The label is visible only when both a material and an addon type are chosen.
	/// </summary>
	private void UpdateNormalRate()
	{
		if (NormalRateLabel != null)
		{
			NormalRateLabel.gameObject.SetActive(mMaterialEquip != null && mSelectAddonType != 0);
			if (mMaterialEquip != null && mSelectAddonType != 0)
			{
				NormalRateLabel.text = GetRateDes();
				NormalRateLabel.color = GetRateColor();
			}
		}
	}

	/// <summary>
	/// Special mode always reports the fixed mSpecialRate; normal mode looks up the rate for the
	/// rating gap between the two items.
	/// </summary>
	private string GetRateDes()
	{
		if (mSelectItem == null)
		{
			return string.Empty;
		}
		if (SwitchInheritBtn.IsChecked())
		{
			return GetRateStr(mSpecialRate);
		}
		int diff = GetDiff();
		float rate = GetRate(diff);
		return GetRateStr(rate);
	}

	/// <summary>
	/// Rating level of the selected equipment minus that of the material; a missing item counts as
	/// -1.
	/// </summary>
	private int GetDiff()
	{
		int selectRateLv = -1;
		int materialRateLv = -1;
		if (mSelectItem != null)
		{
			selectRateLv = GetEquipRateLv(mSelectItem);
		}
		if (mMaterialEquip != null)
		{
			materialRateLv = GetEquipRateLv(mMaterialEquip);
		}
		return selectRateLv - materialRateLv;
	}

	/// <summary>
	/// Rating level is the equipment level, plus 1 if the template can be upgraded, plus quality,
	/// plus FloatToInt of half the addon stage level minus 0.5. For level 40, upgradable, quality 2
	/// and stage 3, the terms are 40, 1, 2 and FloatToInt(1.0). The stage term also depends on
	/// mSelectAddonType and mEquipTrainConfig.
	/// </summary>
	private int GetEquipRateLv(UEIvtrEquip equip)
	{
		if (equip != null)
		{
			int upgradeBonus = equip.DBEssence.can_upgrade ? 1 : 0;
			return equip.GetEquipmentLevel() + upgradeBonus + equip.Quality + BelraVex.UEMathUtil.FloatToInt((float)GetCurAddonIntervalLevel(equip) / 2f - 0.5f, 0f);
		}
		return -1;
	}

	/// <summary>
	/// An exact entry in rating_diff wins. Otherwise, gaps at or below rating_low.diff take its
	/// rate, and gaps at or above rating_high.diff take that one. With table entries for -1 to 1,
	/// low at -2 and high at 2, a gap of 5 returns the high rate. A gap matching neither the table
	/// nor the clamps, or a missing config, gives 0.
	/// </summary>
	private float GetRate(int diff)
	{
		if (mMergeEquipConfig != null)
		{
			MERGE_EQUIP_CONFIG.rating_difference[] rating_diff = mMergeEquipConfig.rating_diff;
			foreach (MERGE_EQUIP_CONFIG.rating_difference rating_difference in rating_diff)
			{
				if (diff == rating_difference.diff)
				{
					return rating_difference.rate;
				}
			}
			if (diff <= mMergeEquipConfig.rating_low.diff)
			{
				return mMergeEquipConfig.rating_low.rate;
			}
			if (diff >= mMergeEquipConfig.rating_high.diff)
			{
				return mMergeEquipConfig.rating_high.rate;
			}
		}
		return 0f;
	}

	/// <summary>
	/// The rate is a fraction and is multiplied by 100 for the localised format, so 0.35 is passed
	/// as 35.
	/// </summary>
	private string GetRateStr(float rate)
	{
		return string.Format(UEGlobal.GetString("MERGE_EQUIP_RATE"), rate * 100f);
	}

	/// <summary>
	/// Entries are read as descending maxima: entry i covers rates from the next entry's max up to
	/// its own, and only entry 0 includes its own max. With maxes 1, 0.6, 0.3 and 0, a rate of 0.6
	/// picks entry 0 and 0.45 picks entry 1. A rate matching no band, including one above the first
	/// max, takes the last entry's colour. Without the array the colour is red.
	/// </summary>
	private UnityEngine.Color32 GetRateColor()
	{
		float rate;
		if (SwitchInheritBtn.IsChecked())
		{
			rate = mSpecialRate;
		}
		else
		{
			int diff = GetDiff();
			rate = GetRate(diff);
		}
		if (RateToColor != null)
		{
			for (int i = 0; i < RateToColor.Length - 1; i++)
			{
				if (i == 0)
				{
					if (rate <= RateToColor[i].max && rate >= RateToColor[i + 1].max)
					{
						return RateToColor[i].color;
					}
				}
				else if (rate < RateToColor[i].max && rate >= RateToColor[i + 1].max)
				{
					return RateToColor[i].color;
				}
			}
			return RateToColor[RateToColor.Length - 1].color;
		}
		return UnityEngine.Color.red;
	}

	/// <summary>
	/// A material row is checkable when its type is inheritable and the equipment has a row of the
	/// same type still below its cap, as tested by CheckAttriCanInherit. No rows are filled until
	/// EquipAddon exists.
	/// </summary>
	private void MaterialAttriCellCreate(DlgGridCell cell, int index)
	{
		DlgEquipInheritAttri dlgEquipInheritAttri = cell as DlgEquipInheritAttri;
		if (!(dlgEquipInheritAttri != null) || MaterialAddon[index] == null || EquipAddon == null)
		{
			return;
		}
		bool canInherit = false;
		if (UEPropUtil.CanPropInherit(MaterialAddon[index].type))
		{
			for (int i = 0; i < EquipAddon.Count; i++)
			{
				if (CheckAttriCanInherit(MaterialAddon[index], EquipAddon[i]))
				{
					canInherit = true;
					break;
				}
			}
		}
		dlgEquipInheritAttri.SetCanCheck(canInherit);
		dlgEquipInheritAttri.SetAttribute(MaterialAddon[index].GetDesc(), MaterialAddon[index].type);
	}

	/// <summary>
	/// Only checkable rows change the choice. The clicked row is highlighted, other checkable rows
	/// are un-highlighted, and the equipment rows preview the gain for that type. The rate label is
	/// refreshed even when the click is refused.
	/// </summary>
	private void MaterialAttriCellSelect(DlgGridCell cell, int index)
	{
		DlgEquipInheritAttri dlgEquipInheritAttri = cell as DlgEquipInheritAttri;
		if (dlgEquipInheritAttri != null)
		{
			if (dlgEquipInheritAttri.GetCanCheck() && MaterialAddon[index] != null)
			{
				mSelectAddonType = MaterialAddon[index].type;
				dlgEquipInheritAttri.ShowSelectInfo(true);
				for (int i = 0; i < MaterialAttriView.GetCellCount(); i++)
				{
					if (i != index)
					{
						DlgEquipInheritAttri dlgEquipInheritAttri2 = MaterialAttriView.GetCell(i) as DlgEquipInheritAttri;
						if (dlgEquipInheritAttri2 != null && dlgEquipInheritAttri2.GetCanCheck())
						{
							dlgEquipInheritAttri2.ShowSelectInfo(false);
						}
					}
				}
				if (EquipAttriView != null)
				{
					ShowViewSelectAttriAdd(EquipAttriView, mSelectAddonType);
				}
			}
			UpdateNormalRate();
		}
	}

	/// <summary>
	/// Decides whether a pack item can serve as material. Both items must share EquipMask, the
	/// material's template must allow merging, and both must keep addons after ClearGemAttri. At
	/// least one pair of addons must also pass CheckAttriCanInherit.
	/// </summary>
	private bool CheckCanInherit(UEIvtrEquip material, UEIvtrEquip equip)
	{
		if (material == null || equip == null)
		{
			return false;
		}
		if (material.EquipMask != equip.EquipMask)
		{
			return false;
		}
		if (material.DBEssence == null || !material.DBEssence.can_be_merged)
		{
			return false;
		}
		System.Collections.Generic.List<AddonProp> refineAddonProps = material.GetRefineAddonProps();
		System.Collections.Generic.List<AddonProp> refineAddonProps2 = equip.GetRefineAddonProps();
		ClearGemAttri(refineAddonProps);
		ClearGemAttri(refineAddonProps2);
		if (refineAddonProps.Count == 0 || refineAddonProps2.Count == 0)
		{
			return false;
		}
		for (int i = 0; i < refineAddonProps.Count; i++)
		{
			for (int j = 0; j < refineAddonProps2.Count; j++)
			{
				if (CheckAttriCanInherit(refineAddonProps[i], refineAddonProps2[j]))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Requires the same type, a type inheritable per UEPropUtil, and an equipment addon still
	/// under its cap. The cap always comes from mSelectItem, so the answer is relative to the
	/// current selection.
	/// </summary>
	private bool CheckAttriCanInherit(AddonProp materialAddon, AddonProp equipAddon)
	{
		if (materialAddon == null || equipAddon == null)
		{
			return false;
		}
		if (!UEPropUtil.CanPropInherit(materialAddon.type))
		{
			return false;
		}
		if (materialAddon.type != equipAddon.type)
		{
			return false;
		}
		if (GetAddonHighValue(mSelectItem, equipAddon) > GetAddonValue(equipAddon))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Handles the server result. The matching animation runs when the equipment slot matches and
	/// either the material slot matches or a special-mode result arrives while the switch is still
	/// checked. A result for this equipment that no longer fits the panel just reselects it. A
	/// result touching only the current material drops the material.
	/// </summary>
	public void InheritBack(bool success, bool isChecked, int EquipIndex, int MaterialIndex)
	{
		if (EquipIndex == mSelectSlot && ((isChecked && SwitchInheritBtn.IsChecked()) || MaterialIndex == mMaterialIndex))
		{
			if (isChecked)
			{
				InheritSpecialBack(success);
			}
			else
			{
				InheritNormalBack(success);
			}
		}
		else if (EquipIndex == mSelectSlot)
		{
			SelectItem();
			ClearMaterial();
		}
		else if (MaterialIndex == mMaterialIndex)
		{
			ClearMaterial();
		}
	}

	/// <summary>
	/// mRefresh is raised before any rebuild, so rows rebuilt after this result pass false to
	/// StopTween. On success the burst effect plays, and the page is rebuilt by SuccessSpecialTween
	/// when the slider tween finishes. If no slider moves, or the attempt failed, the page is
	/// rebuilt at once.
	/// </summary>
	private void InheritSpecialBack(bool success)
	{
		mRefresh = true;
		if (success)
		{
			bool isPlay = false;
			if (SpecialSelectItem != null)
			{
				UEGlobal.AddUIEffect(SpecialSuccessEffect, SpecialSelectItem.transform);
			}
			PlayAttriSliderTween(SpecialEquipAttriView, SuccessSpecialTween, ref isPlay);
			if (!isPlay)
			{
				RefreshSpecialItem(true);
			}
		}
		else
		{
			RefreshSpecialItem(true);
		}
	}

	/// <summary>
	/// On success the chosen row's slider tweens with no callback, so isPlay stays false here. When
	/// SucPlayTween is present it gets SuccessNormalTween as its only finish handler and plays, and
	/// the panel refreshes from there. Without it the panel refreshes immediately. On failure an
	/// error is shown and the panel refreshes at once.
	/// </summary>
	private void InheritNormalBack(bool success)
	{
		if (success)
		{
			bool isPlay = false;
			PlayAttriSliderTween(EquipAttriView, null, ref isPlay);
			if (SucPlayTween != null)
			{
				if (!isPlay)
				{
					SucPlayTween.onFinished.Clear();
					EventDelegate item = new EventDelegate(SuccessNormalTween);
					SucPlayTween.onFinished.Add(item);
					isPlay = true;
				}
				SucPlayTween.Play(true, false, false);
			}
			if (!isPlay)
			{
				SelectItem();
				ClearMaterial();
			}
			if (EffectNode != null)
			{
				UEGlobal.AddUIEffect(EffectPath, EffectNode);
			}
		}
		else
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("MERGE_EQUIP_RESULT_FAIL"), DlgTipMan.MessageType.ERROR);
			SelectItem();
			ClearMaterial();
		}
	}

	/// <summary>
	/// Runs after the success tween: resets the tween, stops the flying effects and rebuilds from
	/// the updated item.
	/// </summary>
	private void SuccessNormalTween()
	{
		if (SucPlayTween != null)
		{
			SucPlayTween.ResetTween(true, false, false);
		}
		StopEffectFly();
		SelectItem();
		ClearMaterial();
	}

	private void SuccessSpecialTween()
	{
		StopEffectFly();
		RefreshSpecialItem(true);
	}

	/// <summary>
	/// Builds the inherit request once FindSelectAttriIndex has produced the addon index. Special
	/// mode sends table slot 1, no material slot or template id, and the special item count needed
	/// for the current stage. Normal mode sends table slot 0 with the material's pack slot and
	/// template id.
	/// </summary>
	private void InheritBtnOnClick()
	{
		int addonIndex = -1;
		if (FindSelectAttriIndex(out addonIndex))
		{
			int tableEquipSlot = 0;
			int equipSlot = 0;
			uint materialTid = 0u;
			int specialItemCount = 0;
			if (SwitchInheritBtn.IsChecked())
			{
				tableEquipSlot = 1;
				equipSlot = 0;
				materialTid = 0u;
				specialItemCount = GetSpecialItemNeedNum();
			}
			else
			{
				if (mMaterialEquip == null || mMaterialIndex == -1)
				{
					UEGlobal.ShowNotify(UEGlobal.GetString("MERGE_EQUIP_ERR"), DlgTipMan.MessageType.ERROR);
					return;
				}
				tableEquipSlot = 0;
				equipSlot = mMaterialIndex;
				materialTid = mMaterialEquip.Tid;
				specialItemCount = 0;
			}
			UEC2SCmd.InheritEquip(tableEquipSlot, mSelectSlot, mSelectItem.Tid, equipSlot, materialTid, addonIndex, specialItemCount);
		}
	}

	/// <summary>
	/// Normal mode needs both equipment and a material. The index is the position of the first
	/// addon of the chosen type in mAllEquipAddon, so it follows the equipment's unfiltered list.
	/// With no match an error is shown. In special mode with nothing selected, it returns false
	/// without a message.
	/// </summary>
	private bool FindSelectAttriIndex(out int addonIndex)
	{
		if (!SwitchInheritBtn.IsChecked() && (mSelectItem == null || mMaterialEquip == null || mMaterialIndex == -1))
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("MERGE_EQUIP_NORMAL_NO_MATERIAL"), DlgTipMan.MessageType.ERROR);
			addonIndex = -1;
			return false;
		}
		addonIndex = -1;
		if (mSelectItem != null && mSelectSlot >= 0)
		{
			if (mAllEquipAddon != null)
			{
				for (int i = 0; i < mAllEquipAddon.Count; i++)
				{
					if (mAllEquipAddon[i].type == mSelectAddonType)
					{
						addonIndex = i;
						break;
					}
				}
			}
			if (addonIndex < 0)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_INHERIT_ERR_ADDON"), DlgTipMan.MessageType.ERROR);
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Leaves the material picker without changing the material and returns to the normal page.
	/// </summary>
	private void PackCloseBtnOnClick()
	{
		if (PackNode != null)
		{
			PackNode.Show(false);
		}
		if (NormalInheritNode != null)
		{
			NormalInheritNode.Show(true);
		}
		if (SpecialInheritNode != null)
		{
			SpecialInheritNode.Show(false);
		}
		if (SwitchInheritBtn != null)
		{
			SwitchInheritBtn.Show(true);
		}
		UpdateNormalRate();
		ShowInheritNode();
	}

	/// <summary>
	/// Checking the switch is refused, and the switch unchecked again, when the selected equipment
	/// has no refine addons. Otherwise both directions discard the material. Entering special mode
	/// refreshes the special page; returning to normal rebuilds the equipment rows and the rate
	/// label.
	/// </summary>
	public void SwitchInheritHandler(bool isCheck)
	{
		if (isCheck)
		{
			System.Collections.Generic.List<AddonProp> refineAddonProps = (mSelectItem == null) ? null : mSelectItem.GetRefineAddonProps();
			if (refineAddonProps == null || refineAddonProps.Count == 0)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("MERGE_EQUIP_ERR_NO_ADDON"), DlgTipMan.MessageType.ERROR);
				if (SwitchInheritBtn != null)
				{
					SwitchInheritBtn.SetChecked(false, true);
				}
				return;
			}
			if (SpecialInheritNode != null)
			{
				SpecialInheritNode.Show(true);
			}
			if (SpecialItemNode != null)
			{
				SpecialItemNode.Show(true);
			}
			if (NormalInheritNode != null)
			{
				NormalInheritNode.Show(false);
			}
			ClearMaterial();
			UpdateSpecialEquip();
		}
		else
		{
			if (SpecialInheritNode != null)
			{
				SpecialInheritNode.Show(false);
			}
			if (SpecialItemNode != null)
			{
				SpecialItemNode.Show(false);
			}
			if (NormalInheritNode != null)
			{
				NormalInheritNode.Show(true);
			}
			ClearMaterial();
			UpdateMaterial();
			UpdateEquipAttri();
			UpdateNormalRate();
		}
	}

	/// <summary>
	/// Refreshes the special page in order: icon, item counts, rate, addon rows, then the default
	/// addon choice, which needs the rows to exist.
	/// </summary>
	private void UpdateSpecialEquip()
	{
		if (SpecialSelectItem != null)
		{
			SpecialSelectItem.SetItem(mSelectItem);
		}
		UpdateSpecialMaterial();
		UpdateSpecialRate();
		UpdateSpecialEquipAttri();
		CheckCanSelectSpecialView();
	}

	/// <summary>
	/// In special mode the rate label is shown regardless of the addon choice.
	/// </summary>
	private void UpdateSpecialRate()
	{
		if (SpecialRateLabel != null)
		{
			SpecialRateLabel.gameObject.SetActive(true);
			SpecialRateLabel.text = GetRateDes();
			SpecialRateLabel.color = GetRateColor();
		}
	}

	/// <summary>
	/// Same rebuild as UpdateEquipAttri but for the special view, which also gets a select
	/// callback; mAllEquipAddon is not refreshed here. Previews are cleared after the view is
	/// built.
	/// </summary>
	private void UpdateSpecialEquipAttri()
	{
		EquipAddon = ((mSelectItem == null) ? new System.Collections.Generic.List<AddonProp>() : mSelectItem.GetRefineAddonProps());
		ClearGemAttri(EquipAddon);
		if (SpecialEquipAttriView != null)
		{
			ClearInheritEffectNode();
			mInheritEffectNodes = new InheritEffectNode[EquipAddon.Count];
			SpecialEquipAttriView.Init(EquipAddon.Count, EquipAttriCellCreate, SpecialEquipAttriCellSelect);
			SpecialEquipAttriView.UpdateView();
			ClearViewSelectAttri(SpecialEquipAttriView);
		}
	}

	/// <summary>
	/// Returns every bound node to the pool and empties its slot; the array itself is kept.
	/// </summary>
	private void ClearInheritEffectNode()
	{
		if (mInheritEffectNodes != null)
		{
			for (int i = 0; i < mInheritEffectNodes.Length; i++)
			{
				if (mInheritEffectNodes[i] != null)
				{
					mInheritEffectNodes[i].SetState(InheritEffectNode.EffectState.IDLE);
					mInheritEffectNodes[i] = null;
				}
			}
		}
	}

	/// <summary>
	/// Clearing mFireEffect stops Tick from moving the nodes; they are not hidden here.
	/// </summary>
	private void StopEffectFly()
	{
		if (mInheritEffectNodes != null)
		{
			for (int i = 0; i < mInheritEffectNodes.Length; i++)
			{
				if (mInheritEffectNodes[i] != null)
				{
					mInheritEffectNodes[i].mFireEffect = false;
				}
			}
		}
	}

	/// <summary>
	/// When every addon is full, the special item row is hidden and the counts are left alone.
	/// Otherwise the owned count of the configured item is compared with the stage cost. The needed
	/// count turns red when short, so owning 3 with 5 needed shows red.
	/// </summary>
	private void UpdateSpecialMaterial()
	{
		if (CheckAllAddonFull() && SpecialItemNode != null)
		{
			SpecialItemNode.Show(false);
			return;
		}
		int ownedCount = UEGlobal.GetHostPackSet().GetItemNum((uint)mMergeEquipConfig.special_item_id, true);
		int specialItemNeedNum = GetSpecialItemNeedNum();
		if (SpecialItemNum != null)
		{
			SpecialItemNum.text = ownedCount.ToString();
		}
		if (SpecialItemNeedNum != null)
		{
			SpecialItemNeedNum.text = specialItemNeedNum.ToString();
			SpecialItemNeedNum.color = ((ownedCount < specialItemNeedNum) ? UnityEngine.Color.red : UnityEngine.Color.green);
		}
	}

	/// <summary>
	/// Rows already full ignore the click; the item cost is refreshed either way, since it depends
	/// on the chosen type.
	/// </summary>
	private void SpecialEquipAttriCellSelect(DlgGridCell cell, int index)
	{
		DlgEquipInheritAttri dlgEquipInheritAttri = cell as DlgEquipInheritAttri;
		if (dlgEquipInheritAttri != null && !dlgEquipInheritAttri.GetIsFull())
		{
			mSelectAddonType = EquipAddon[index].type;
			ShowViewSelectAttriAdd(SpecialEquipAttriView, mSelectAddonType);
		}
		UpdateSpecialMaterial();
	}

	/// <summary>
	/// Keeps the current addon choice if a checkable row of that type exists; otherwise picks the
	/// first checkable row. If no row is checkable, mSelectAddonType keeps its value and no preview
	/// is shown.
	/// </summary>
	private void CheckCanSelectSpecialView()
	{
		if (!(SpecialEquipAttriView != null))
		{
			return;
		}
		if (mSelectAddonType != 0)
		{
			for (int i = 0; i < SpecialEquipAttriView.GetCellCount(); i++)
			{
				DlgEquipInheritAttri dlgEquipInheritAttri = SpecialEquipAttriView.GetCell(i) as DlgEquipInheritAttri;
				if (dlgEquipInheritAttri != null && dlgEquipInheritAttri.GetCanCheck() && dlgEquipInheritAttri.GetAttributeType() == mSelectAddonType)
				{
					ShowViewSelectAttriAdd(SpecialEquipAttriView, mSelectAddonType);
					UpdateSpecialMaterial();
					return;
				}
			}
		}
		for (int j = 0; j < SpecialEquipAttriView.GetCellCount(); j++)
		{
			DlgEquipInheritAttri dlgEquipInheritAttri = SpecialEquipAttriView.GetCell(j) as DlgEquipInheritAttri;
			if (dlgEquipInheritAttri != null && dlgEquipInheritAttri.GetCanCheck())
			{
				mSelectAddonType = dlgEquipInheritAttri.GetAttributeType();
				ShowViewSelectAttriAdd(SpecialEquipAttriView, mSelectAddonType);
				UpdateSpecialMaterial();
				break;
			}
		}
	}

	/// <summary>
	/// The gain per inherit comes from ptype at index type - 1 and is scaled by special_add_ratio
	/// in special mode. Master or resist types go through GetMasterOrResistFloat on the truncated
	/// value. Integer addons print the raw value; others print it as a percentage with up to two
	/// decimals, so 0.015 shows as "1.5".
	/// </summary>
	private string GetAddAttriDes(int type, bool isInt, bool isSpecial)
	{
		float addValue = 0f;
		if (mMergeEquipConfig != null)
		{
			addValue = mMergeEquipConfig.ptype[type - 1];
			if (isSpecial)
			{
				addValue *= mMergeEquipConfig.special_add_ratio;
			}
		}
		if (UEGlobal.IsMasterOrResist(type))
		{
			return string.Format(UEGlobal.GetString("MERGE_EQUIP_ADD_ATTRIBUTE_FLOAT"), UEGlobal.GetMasterOrResistFloat((int)addValue));
		}
		if (isInt)
		{
			return string.Format(UEGlobal.GetString("MERGE_EQUIP_ADD_ATTRIBUTE_INT"), addValue);
		}
		return string.Format(UEGlobal.GetString("MERGE_EQUIP_ADD_ATTRIBUTE_FLOAT"), (addValue * 100f).ToString("0.##"));
	}

	/// <summary>
	/// Keeps the panel consistent when items move. If the selected equipment's slot is involved, it
	/// is re-read from that slot and reselected. Otherwise a move touching the material's equip
	/// pack slot drops the material. A slot on the IVTR_EQUIPMENT side has its cell redrawn, with
	/// slot2 winning when both are.
	/// </summary>
	public void PackItemSwap(IVTR_TYPE ivtrType1, int slot1, IVTR_TYPE ivtrType2, int slot2)
	{
		if ((ivtrType1 == mSelectIvtrType && slot1 == mSelectSlot) || (ivtrType2 == mSelectIvtrType && slot2 == mSelectSlot))
		{
			UEInventory hostPack = UEGlobal.GetHostPack(mSelectIvtrType);
			if (hostPack != null)
			{
				mSelectItem = (hostPack.GetItem(mSelectSlot) as UEIvtrEquip);
				SelectItem();
			}
		}
		else if ((ivtrType1 == IVTR_TYPE.IVTR_EQUIP_PACK && slot1 == mMaterialIndex) || (ivtrType2 == IVTR_TYPE.IVTR_EQUIP_PACK && slot2 == mMaterialIndex))
		{
			ClearMaterial();
		}
		int refreshSlot = 0;
		bool needRefresh = false;
		if (ivtrType1 == IVTR_TYPE.IVTR_EQUIPMENT)
		{
			refreshSlot = slot1;
			needRefresh = true;
		}
		if (ivtrType2 == IVTR_TYPE.IVTR_EQUIPMENT)
		{
			refreshSlot = slot2;
			needRefresh = true;
		}
		if (needRefresh && EquipView != null)
		{
			DlgGridCell cell = EquipView.GetCell(refreshSlot);
			if (cell != null)
			{
				DlgInventoryItem component = cell.GetComponent<DlgInventoryItem>();
				SetItemCellInfo(component, refreshSlot);
			}
		}
	}

	private void OnClickSpecialBtn()
	{
		if (mSpecialItem != null)
		{
			UIUtility.ShowIvtrItemHover(mSpecialItem, DlgEquipHover.From.Other);
		}
	}

	/// <summary>
	/// Removes highlights and previews; rows marked full keep their full text.
	/// </summary>
	private void ClearViewSelectAttri(DlgGridView view)
	{
		for (int i = 0; i < view.GetCellCount(); i++)
		{
			DlgEquipInheritAttri dlgEquipInheritAttri = view.GetCell(i) as DlgEquipInheritAttri;
			if (dlgEquipInheritAttri != null)
			{
				dlgEquipInheritAttri.ShowSelectInfo(false);
				if (!dlgEquipInheritAttri.GetIsFull())
				{
					dlgEquipInheritAttri.ShowAddAttribute(false, string.Empty, false);
				}
			}
		}
	}

	/// <summary>
	/// Row i is paired with EquipAddon[i], so the view must have been built from the current list.
	/// Rows already at cap are left untouched. The rest show the highlight and gain text only for
	/// addonType and clear it for the others.
	/// </summary>
	private void ShowViewSelectAttriAdd(DlgGridView view, uint addonType)
	{
		for (int i = 0; i < view.GetCellCount(); i++)
		{
			DlgEquipInheritAttri dlgEquipInheritAttri = view.GetCell(i) as DlgEquipInheritAttri;
			if (!(dlgEquipInheritAttri != null) || !(GetAddonHighValue(mSelectItem, EquipAddon[i]) != GetAddonValue(EquipAddon[i])))
			{
				continue;
			}
			string addDes = string.Empty;
			bool isSelected = dlgEquipInheritAttri.GetAttributeType() == addonType;
			bool isFull = false;
			dlgEquipInheritAttri.ShowSelectInfo(isSelected);
			if (isSelected)
			{
				addDes = GetAddAttriDes((int)dlgEquipInheritAttri.GetAttributeType(), EquipAddon[i].isInt, SwitchInheritBtn.IsChecked());
			}
			dlgEquipInheritAttri.ShowAddAttribute(isSelected, addDes, isFull);
		}
	}

	/// <summary>
	/// Starts the flight for the given row from the slider position of the old value toward the new
	/// one. A fraction maps to local x as (fraction - 0.5) times the foreground width plus the
	/// slider's x; with width 200 at x 10, a value of 0.25 lands at -40. The cubic Bezier runs for
	/// 0.25 s, with one control point halfway along x at the start height and one at the end x
	/// halfway up. The second end point is placed at the new value for Tick's follow-up.
	/// </summary>
	private void EffectFly(int index, float last, float second)
	{
		if (mInheritEffectNodes == null || mInheritEffectNodes.Length <= index)
		{
			return;
		}
		InheritEffectNode inheritEffectNode = mInheritEffectNodes[index];
		if (inheritEffectNode != null)
		{
			inheritEffectNode.mFireEffect = true;
			inheritEffectNode.mInheritEffectNodeBegin.SetActive(true);
			inheritEffectNode.mInheritEffectNodeEnd.transform.localPosition = new UnityEngine.Vector3((last - 0.5f) * (float)inheritEffectNode.mSlider.foregroundWidget.width + inheritEffectNode.mSlider.transform.localPosition.x, inheritEffectNode.mSlider.transform.localPosition.y, 0f);
			UnityEngine.Vector3 position = inheritEffectNode.mInheritEffectNodeBegin.transform.position;
			UnityEngine.Vector3 position2 = inheritEffectNode.mInheritEffectNodeEnd.transform.position;
			UnityEngine.Vector3 a = position2 - position;
			UnityEngine.Vector3 ctrlPoint = new UnityEngine.Vector3(0.5f * a.x + position.x, position.y, 0f);
			UnityEngine.Vector3 ctrlPoint2 = new UnityEngine.Vector3(position2.x, position.y + 0.5f * a.y, 0f);
			UEUITools.MoveOnRandomBezier(inheritEffectNode.mInheritEffectNodeBegin, position, position2, ctrlPoint, ctrlPoint2, 0.25f, 0f, iTween.EaseType.linear);
			inheritEffectNode.mFlyBegin = UnityEngine.Time.realtimeSinceStartup;
			inheritEffectNode.mInheritEffectNodeEndSecond.transform.localPosition = new UnityEngine.Vector3((second - 0.5f) * (float)inheritEffectNode.mSlider.foregroundWidget.width + inheritEffectNode.mSlider.transform.localPosition.x, inheritEffectNode.mSlider.transform.localPosition.y, 0f);
		}
	}

	/// <summary>
	/// For the row of the chosen type, replays its tween group and compares the slider value from
	/// before the result with the progress recomputed from the equipment's current addons. Only
	/// when they differ does it animate the slider, fly the effect and attach the callback. It then
	/// sets isPlay, so callers know a finish handler will run.
	/// </summary>
	private void PlayAttriSliderTween(DlgGridView view, EventDelegate.Callback callback, ref bool isPlay)
	{
		System.Collections.Generic.List<AddonProp> refineAddonProps = mSelectItem.GetRefineAddonProps();
		for (int i = 0; i < view.GetCellCount(); i++)
		{
			DlgEquipInheritAttri dlgEquipInheritAttri = view.GetCell(i) as DlgEquipInheritAttri;
			if (dlgEquipInheritAttri != null && dlgEquipInheritAttri.GetAttributeType() == mSelectAddonType)
			{
				float value = dlgEquipInheritAttri.Slider.value;
				UEUITools.ResetTween(dlgEquipInheritAttri, mTweenGroup, true, false);
				UEUITools.PlayTween(dlgEquipInheritAttri, mTweenGroup, true, null, false);
				for (int j = 0; j < refineAddonProps.Count; j++)
				{
					if (refineAddonProps[j] != null && refineAddonProps[j].type == mSelectAddonType)
					{
						float progressValue = GetProgressValue(refineAddonProps[j]);
						if (value != progressValue)
						{
							if (callback != null)
							{
								EventDelegate listner = new EventDelegate(callback);
								dlgEquipInheritAttri.Tween.AddOnFinished(listner);
								isPlay = true;
							}
							dlgEquipInheritAttri.PlaySliderTween(value, progressValue);
							EffectFly(i, value, progressValue);
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// The cost comes from stage_consume_num at stage level - 1; stage 0 or no selection costs
	/// nothing.
	/// </summary>
	private int GetSpecialItemNeedNum()
	{
		if (mSelectItem != null)
		{
			int curAddonIntervalLevel = GetCurAddonIntervalLevel(mSelectItem);
			if (curAddonIntervalLevel > 0)
			{
				return mMergeEquipConfig.stage_consume_num[curAddonIntervalLevel - 1];
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the stage level for the chosen addon; equipment that cannot advance is always stage
	/// 1. Otherwise each star stage j gives a cap of high * (1 + refine_prop_add). Caps equal to
	/// the current value within 0.0001 are skipped, and the first cap above it gives j + 1. With
	/// value 50 and caps 40, 60 and 80, the result is 2. No choice, no config, or every cap reached
	/// gives 0.
	/// </summary>
	private int GetCurAddonIntervalLevel(UEIvtrEquip equip)
	{
		if (!equip.DynaData.equip_advance.CanEquipAdvance())
		{
			return 1;
		}
		System.Collections.Generic.List<AddonProp> refineAddonProps = equip.GetRefineAddonProps();
		if (equip.DynaData.equip_advance.CanEquipAdvance() && mEquipTrainConfig != null && mSelectAddonType != 0)
		{
			for (int i = 0; refineAddonProps.Count > i; i++)
			{
				if (refineAddonProps[i].type != mSelectAddonType)
				{
					continue;
				}
				for (int j = 0; j < mEquipTrainConfig.Length; j++)
				{
					float addonValue = GetAddonValue(refineAddonProps[i]);
					float refine_prop_add = mEquipTrainConfig[j].refine_prop_add;
					float highNum = GetHighNum(refineAddonProps[i].refineAddonConf.high, refine_prop_add, refineAddonProps[i].isInt);
					if (System.Math.Abs(addonValue - highNum) < 0.0001f)
					{
						continue;
					}
					if (addonValue < highNum)
					{
						return j + 1;
					}
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// The fraction of the cap reached, limited to 1 when the value exceeds the cap.
	/// </summary>
	private float GetProgressValue(AddonProp addon)
	{
		float progress = GetAddonValue(addon) / GetAddonHighValue(mSelectItem, addon);
		return (!(progress > 1f)) ? progress : 1f;
	}

	private float GetAddonValue(AddonProp addon)
	{
		if (addon.isInt)
		{
			return addon.intValue;
		}
		return addon.floatValue;
	}

	/// <summary>
	/// The cap is the configured high scaled by the given equipment's merge strengthen factor; with
	/// nothing selected it is 0, whatever equipment is passed.
	/// </summary>
	private float GetAddonHighValue(UEIvtrEquip equip, AddonProp addon)
	{
		if (mSelectItem == null)
		{
			return 0f;
		}
		float high = addon.refineAddonConf.high;
		float equipMergeStrengthenFactor = equip.GetEquipMergeStrengthenFactor();
		return GetHighNum(high, equipMergeStrengthenFactor, addon.isInt);
	}

	/// <summary>
	/// High 100 and ratio 0.2 give 120; integer addons then go through FloatToInt.
	/// </summary>
	private float GetHighNum(float high, float ratio, bool isInt)
	{
		high *= 1f + ratio;
		if (isInt)
		{
			high = BelraVex.UEMathUtil.FloatToInt(high, 0.001f);
		}
		return high;
	}

	/// <summary>
	/// Changes the list in place and removes at most one entry, the first of type 64.
	/// </summary>
	private void ClearGemAttri(System.Collections.Generic.List<AddonProp> addon)
	{
		for (int i = 0; i < addon.Count; i++)
		{
			if (addon[i].type == 64)
			{
				addon.RemoveAt(i);
				break;
			}
		}
	}
}
