/*
 * A medal tooltip panel that fans a UEIvtrMedal out to its child dialogs. Init records where the
 * hover was opened from and calls UpdateItem. UpdateItem finds the medal's data-sheet entry and
 * passes the medal to the message, operation and link child dialogs. Only a hover opened from
 * ItemPack shows the operation buttons. The operation dialog calls UpdateItem again while
 * navigating, and calls ShowPreview when its preview button is clicked. ShowPreview groups the
 * medal's stored addon props by type into min–max rows and fills two scroll views. The cell
 * callbacks read mPreviewProps and mBasePropLst by cell index.
 */
using System.Collections.Generic;

public class DlgMedalHover : DlgPanel
{
    public enum From
    {
        ItemPack = 0,
        Other,
    }

    /// <summary>
    /// 物品实例
    /// </summary>
    public UEIvtrMedal IvtrMedal;

    public UnityEngine.GameObject PreivewNode;

    public DlgButton PreviewCloseBtn;

    public DlgScrollView BaseView;

    public DlgScrollView AddonView;

    /// <summary>
    /// 物品面板使用
    /// </summary>
    private From mFrom;

    /// <summary>
    /// 保存物品原型的实例 包括取最大最小值
    /// </summary>
    private UIDataIvtrItem mItemData;

    /// <summary>
    /// 物品背包中使用
    /// </summary>
    private int mPackIndex;

    /// <summary>
    /// 徽章基础属性列表
    /// </summary>
    private List<AddonProp> mBasePropLst;

    /// <summary>
    /// 强化属性列表
    /// </summary>
    private List<AddonProp> mAddonPropLst;

    /// <summary>
    /// 保存徽章强化属性用于预览
    /// </summary>
    public class PreviewProp
    {
        /// <summary>
        /// prop is the first addon of its type that was seen. Its type and isInt decide the label
        /// and the number format for the whole range.
        /// </summary>
        public AddonProp prop;
        public float max;
        public float min;

        public string GetDesc()
        {
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            stb.Append(GetTypeDesc(prop.type));
            stb.Append(":");
            stb.Append(GetValueToString(min));
            stb.Append("~");
            stb.Append(GetValueToString(max));
            return stb.ToString();
        }
        public string GetValueToString(float value)
        {
            // Master and resist types are cast to int, converted through GetMasterOrResistFloat,
            // and shown with '%'.
            if (UEGlobal.IsMasterOrResist((int)prop.type)) //是否为主属性或抗性
            {
                return UEGlobal.GetMasterOrResistFloat((int)value).ToString() + '%';
            }

            if (prop.isInt)
            {
                return ((int)value).ToString();
            }
            // Other float values are treated as fractions: 0.125 becomes "12.5%", and 0.1 becomes
            // "10%" because "0.##" drops trailing zeros.
            return (value * 100.0f).ToString("0.##") + '%';
        }

        string GetTypeDesc(uint type)
        {
            // The key is built from the numeric type, so type 7 looks up "ADDON_TYPE_7".
            return UEGlobal.GetString("ADDON_TYPE_" + type);
        }
    }

    /// <summary>
    /// 用于预览的属性拥有 徽章属性枚举 最小值 最大值
    /// 这里因为是万分比数
    /// </summary>
    private List<PreviewProp> mPreviewProps = new List<PreviewProp>();

    public override void OnInit()
    {
        base.OnInit();

        if (PreviewCloseBtn != null)
        {
            PreviewCloseBtn.SetOnClickCallback(PreviewCloseOnClick);
        }
    }

    public void Init(UEIvtrMedal medal, From from, int packIndex = -1)
    {
        mFrom = from;
        mPackIndex = packIndex;
        // mFrom is set before UpdateItem because UpdateItem reads it to decide whether the
        // operation buttons are shown.
        UpdateItem(medal, mPackIndex);
    }

    public void UpdateItem(UEIvtrMedal medal, int packIndex)
    {
        mPackIndex = packIndex;

        IvtrMedal = medal;

        List<UIDataIvtrItem> itemDatas = UIDataUtil.GetLstIvtrItem();
        UIDataIvtrItem itemData = null;
        //找到该物品通常DataSheet里的数据
        for (int i = 0; i < itemDatas.Count; i++)
        {
            if (itemDatas[i].tid == IvtrMedal.Tid)
            {
                itemData = itemDatas[i];
            }
        }
        mItemData = itemData;
        DlgMedalHoverMsg msg = this.GetDialog<DlgMedalHoverMsg>();
        if (msg != null)
        {
            msg.Init(IvtrMedal);
        }

        DlgMedalHoverOperation op = this.GetDialog<DlgMedalHoverOperation>();
        if (op != null)
        {
            // The operation dialog stores the slot for navigation and selling, and it refreshes
            // its previous and next buttons.
            op.Init(IvtrMedal, mPackIndex);
            op.Show(mFrom == From.ItemPack);
        }

        DlgItemHoverLink linkMsg = this.GetDialog<DlgItemHoverLink>();
        if (linkMsg != null)
        {
            linkMsg.Init(IvtrMedal, itemData);
        }

        // The preview is hidden every time the item changes; ShowPreview opens it again.
        if (PreivewNode != null)
        {
            PreivewNode.SetActive(false);
        }
    }

    private void PreviewCloseOnClick()
    {
        if (PreivewNode != null)
        {
            PreivewNode.SetActive(false);
        }
    }

    public void ShowPreview()
    {
        if (PreivewNode != null)
        {
            PreivewNode.SetActive(true);
        }

        if (IvtrMedal != null)
        {
            mAddonPropLst = IvtrMedal.GetAllStorageAddonProps();
 

            var dicPreviewProp = GetPreviewProp(mAddonPropLst);

            // The list is cleared before refilling so that repeated ShowPreview calls do not stack
            // duplicate rows.
            mPreviewProps.Clear();
            foreach (var pair in dicPreviewProp)
            {
                if (pair.Value != null)
                    mPreviewProps.Add(pair.Value);
            }
            
            if (mPreviewProps != null && AddonView != null)
            {
                // The list is filled before the view is built because PropCellCreate indexes
                // mPreviewProps by cell index.
                AddonView.Init(mPreviewProps.Count, PropCellCreate);
                AddonView.UpdateView();
            }

            mBasePropLst = IvtrMedal.BaseAddonProp;
            if (mBasePropLst != null && BaseView != null)
            {
                BaseView.Init(mBasePropLst.Count, BasePropCellCreate);
                BaseView.UpdateView();
            }
        }
    }

    /// <summary>
    /// Builds one entry per addon type, tracking the smallest and largest value. For example, float
    /// props of type 5 with values 0.02, 0.05 and 0.03 give min 0.02 and max 0.05, which displays
    /// as "2%~5%".
    /// </summary>
    private Dictionary<uint,PreviewProp> GetPreviewProp(List<AddonProp> addonProps)
    {        
        Dictionary<uint, PreviewProp> dicPreviewProp = new Dictionary<uint,PreviewProp>( );

        PreviewProp tempProp = new PreviewProp(); ;
        for (int i = 0; i < addonProps.Count; i++)
        {
            // TryGetValue sets tempProp to null when the type is absent, which sends the loop to
            // the branch that creates a new entry.
            dicPreviewProp.TryGetValue(addonProps[i].type,out tempProp);
            if (tempProp != null)
            {
                // Integer props are compared by intValue, and all others by floatValue.
                float tempValue = addonProps[i].isInt ? addonProps[i].intValue : addonProps[i].floatValue;

                if (tempValue > tempProp.max)
                {
                    tempProp.max = tempValue;
                }
                if (tempValue < tempProp.min)
                {
                    tempProp.min = tempValue;
                }
            }
            else
            {
                float tempValue = addonProps[i].isInt ? addonProps[i].intValue : addonProps[i].floatValue;
                tempProp = new PreviewProp();

                tempProp.prop = addonProps[i];
                tempProp.max = tempValue;
                tempProp.min = tempValue;

                dicPreviewProp.Add(addonProps[i].type, tempProp);
            }
        }

        return dicPreviewProp;
    }

    private void PropCellCreate(DlgGridCell cell, int index)
    {
        UILabel uiLabel = cell.GetCellComponent<UILabel>(0);
        if (uiLabel != null)
        {
            uiLabel.text = mPreviewProps[index].GetDesc();
        }
    }

    private void BasePropCellCreate(DlgGridCell cell, int index)
    {
        UILabel uiLabel = cell.GetCellComponent<UILabel>(0);
        if (uiLabel != null)
        {
            uiLabel.text = mBasePropLst[index].GetDesc();
        }
    }
}
