/*
 * Compares one equipment item against another and lists the differences as colored text lines in a
 * scroll view. Init stores both items and writes the fight-power line. It then rebuilds the shared
 * mCompProps list through AddAllCompareDesc, which merges both property dictionaries into
 * PropCompareStruct entries and passes each one to AddCompareString. The scroll view's cell
 * callback then reads mCompProps by cell index, so the list has to be filled before the scroll
 * view is initialised.
 */
using System.Collections.Generic;

public class DlgEquipHoverCompare : DlgChild
{
    /// <summary>
    /// Holds one property's values on both sides. A key that exists on only one item keeps zeros
    /// for the other side's values.
    /// </summary>
    private class PropCompareStruct
    {
        public string desc;
        public bool isInt;
        public uint type;
        public int curIntValue;
        public int destIntValue;
        public float curFloatValue;
        public float destFloatValue;
    }
    public UILabel _fightPoint;
    public DlgScrollView _scrollView;
    public UnityEngine.GameObject _recommend;

    public UEIvtrEquip CurItem;
    public UEIvtrEquip DestItem;
    /// <summary>
    /// Comparison lines in display order; each cell index is used directly as an index into this
    /// list.
    /// </summary>
    private List<string> mCompProps = new List<string>();
    public void Init(UEIvtrEquip curItem, UEIvtrEquip destItem)
    {
        CurItem = curItem;
        DestItem = destItem;
        // With no current item, nothing is cleared or rebuilt, so the labels and the list keep
        // whatever they showed last.
        if (CurItem == null)
            return;
        if (_fightPoint != null)
        {
            // A missing destination counts as 0 fight power, so the whole current value shows as a
            // gain.
            int oldFight = destItem == null ? 0 :destItem.GetFinalFightPower(false);
            // showNoDiff is true, so an equal fight power still produces an uncolored "+0" line
            // instead of null.
            _fightPoint.text = GetCompareString(UEGlobal.GetString("FIGHT_POWER"),curItem.GetFinalFightPower(true), oldFight,true,true);
        }

        mCompProps.Clear();
        AddAllCompareDesc();

        if (_scrollView != null)
        {
            _scrollView.Init(mCompProps.Count, OnCreateCellCallback);
            _scrollView.UpdateView();
        }
    }

    private void OnCreateCellCallback(DlgGridCell cell, int index)
    {
        UILabel desc = cell.GetCellComponent<UILabel>((int)DLG_COMMON_CELL_COMP.DCCC_LABEL);
        if (desc != null)
        {
            desc.text = mCompProps[index];
        }

    }

    private void AddCompareString(string desc, float cur, float dest, bool isInt)
    {
        // GetCompareString returns null for a zero difference, so unchanged properties add no
        // line.
        string desStr = GetCompareString(desc, cur, dest, isInt);
        if (!string.IsNullOrEmpty(desStr))
            mCompProps.Add(desStr);
    }
    /// <summary>
    /// Formats desc plus cur minus dest with a color tag. For example, cur 120 and dest 100 with
    /// isInt true gives diffValue 20 and returns "[00ff00]" + desc + "+20". Cur 5.5 and dest 8 with
    /// isInt false gives "[ff0000]" + desc + "-2.5%". Both formatting branches use "0.##", so isInt
    /// only decides the "%" suffix.
    /// </summary>
    private string GetCompareString(string desc, float cur, float dest, bool isInt, bool showNoDiff = false)
    {
        string color;
        string diff;
        float diffValue = cur - dest;
        if (!showNoDiff && diffValue == 0f)
            return null;

        string value = null;
        if (isInt == false)
            value = diffValue.ToString("0.##");
        else
            value = diffValue.ToString("0.##");

        if (diffValue > 0f)
        {
            color = "[00ff00]";
            diff = "+" + value;
        }
        else if (diffValue < 0f)
        {
            color = "[ff0000]";
            // The formatted negative number already carries its minus sign, so no prefix is added.
            diff = string.Empty + value;
        }
        else
        {
            color = string.Empty;
            // Reached only when showNoDiff lets a zero difference through, giving "+0".
            diff = "+" + value;
        }
        if (isInt == false)
            diff += "%";

        return color + desc + diff;
    }

    void AddAllCompareDesc()
    {

        List<PropCompareStruct> tmpList = new List<PropCompareStruct>();
        Dictionary<uint, AddonProp> curDict = CurItem.GetAllPropDic(true);
        Dictionary<uint, AddonProp> destDict;
        if (DestItem != null)
            destDict = DestItem.GetAllPropDic(false);

        else
            destDict = new Dictionary<uint, AddonProp>();

        // First pass: every destination property, paired with the current item's value, or with 0
        // when the current item lacks that key.
        Dictionary<uint, AddonProp>.Enumerator it = destDict.GetEnumerator();
        while (it.MoveNext())
        {
            PropCompareStruct ps = new PropCompareStruct();
            AddonProp curProp;
            if (curDict.TryGetValue(it.Current.Key, out curProp))
            {
                ps.desc = it.Current.Value.GetPropTypeDesc();
                ps.isInt = it.Current.Value.isInt;
                ps.type = it.Current.Value.type;
                ps.curIntValue = curProp.intValue;
                ps.curFloatValue = curProp.floatValue;

                ps.destIntValue = it.Current.Value.intValue;
                ps.destFloatValue = it.Current.Value.floatValue;
            }
            else
            {
                ps.desc = it.Current.Value.GetPropTypeDesc();
                ps.isInt = it.Current.Value.isInt;
                ps.type = it.Current.Value.type;
                ps.curIntValue = 0;
                ps.curFloatValue = 0f;
                ps.destIntValue = it.Current.Value.intValue;
                ps.destFloatValue = it.Current.Value.floatValue;
            }

            tmpList.Add(ps);
        }

        // Second pass adds only keys that the destination lacks, so each key appears once across
        // both passes.
        it = curDict.GetEnumerator();
        while (it.MoveNext())
        {
            AddonProp p;
            if (!destDict.TryGetValue(it.Current.Key, out p))
            {
                PropCompareStruct ps = new PropCompareStruct();
                ps.desc = it.Current.Value.GetPropTypeDesc();
                ps.isInt = it.Current.Value.isInt;
                ps.type = it.Current.Value.type;
                ps.curIntValue = it.Current.Value.intValue;
                ps.curFloatValue = it.Current.Value.floatValue;
                ps.destIntValue = 0;
                ps.destFloatValue = 0f;
                tmpList.Add(ps);
            }
        }
        for (int i = 0; i < tmpList.Count; i++)
        {
            // Entries of the equip-power type never get a line.
            if (tmpList[i].type == (uint)COMMON_PROP_TYPE_VALUE.COMMON_PROP_TYPE_EQUIP_POWER)
                continue;

            // Master/resist types compare the int values after GetMasterOrResistFloat and always
            // take the "%" suffix. Other float properties are scaled by 100, so 0.05 against 0
            // shows "+5%".
            if (UEGlobal.IsMasterOrResist((int)tmpList[i].type))
                AddCompareString(tmpList[i].desc, UEGlobal.GetMasterOrResistFloat(tmpList[i].curIntValue), UEGlobal.GetMasterOrResistFloat(tmpList[i].destIntValue),false);
            else
            {
                if (tmpList[i].isInt)
                    AddCompareString(tmpList[i].desc, tmpList[i].curIntValue, tmpList[i].destIntValue, true);
                else
                    AddCompareString(tmpList[i].desc, tmpList[i].curFloatValue * 100f, tmpList[i].destFloatValue * 100f, false);
            }
        }
    }
    public override void OnHide()
    {
        base.OnHide();

    }
    public override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mCompProps = null;
    }
}
