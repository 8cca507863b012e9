/*
 * Fills one sub-category grid cell from its data: the name label, the icon (cleared when the
 * config has no icon name) and an emptied finished-state label. A null sub category leaves Index,
 * _data and the labels as they were.
 */
using UnityEngine;

public class DlgFightPointSubCategoryCell : DlgGridCell
{

    public UILabel _subCategoryName;
    public UISprite _subCategoryBg;
    public UISprite _subCategoryIcon;
    public UILabel _finishedState;

    public DlgFightPoint.FightPowerSubCategory _data;

    UECounter mCntFreshInfo;
    public void Init(int index,
        DlgFightPoint.FightPowerSubCategory subCategory)
    {
        mCntFreshInfo = new UECounter();
        mCntFreshInfo.period = 1000;
        mCntFreshInfo.Reset(false);
        if (subCategory != null)
        {
            Index = index;
            _data = subCategory;

            if (_subCategoryName != null)
            {
                _subCategoryName.text = _data.data.name;
            }

            if (_subCategoryIcon != null)
            {
                if (string.IsNullOrEmpty(_data.data.icon))
                {
                    _subCategoryIcon.spriteName = string.Empty;
                }
                else
                {
                    // Passes SpriteSetType.None, whereas the main category icon uses the
                    // two-argument SetSpriteName call.
                    UEUITools.SetSpriteName(_subCategoryIcon, _data.data.icon, UEUITools.SpriteSetType.None);
                }
            }

            if (_finishedState != null)
            {
                _finishedState.text = string.Empty;
            }
        }


    }
}
