/*
 * Shows a house billboard above a model, filling a name label, a status label and a VIP sprite
 * from the homeland manager's house info. The constructor creates the billboard through
 * UEHeadDlgMan and looks up the optional Label, Sprite and Name children. GetHeight reports a
 * non-zero height only after SetBillBoard has stored house info, because the height follows the
 * stored house state.
 */
using System;
using UnityEngine;
using BelraVex;
using Object = System.Object;

/// <summary>
/// 头顶房屋宣传栏
/// </summary>
public class UEHeadDlgHomeBillboard : UEHeadDlgBase
{
    private GameObject                              Billboard;
    private UILabel                                 _BillboardLabel;
    private UISprite                                _BillboardSprite;
    private UILabel _BillboardNameLabel;

    /// <summary>
    /// Stores the house info last fetched by SetBillBoard; it decides both the texts shown and the
    /// value GetHeight returns.
    /// </summary>
    private UEGSS2CSyncHouseInfo.house_info minfo;
    
    public UEHeadDlgHomeBillboard(UEHeadDlgMan lableMan)
        : base(lableMan)
    {
        Billboard = lableMan.CreateHomeLandBillboard();
        mDlgObj = Billboard.gameObject;
       
        // Children are looked up by name, and a missing child leaves its field null.
        if(Billboard.transform.Find("Label") != null)
        {
            GameObject ob = Billboard.transform.Find("Label").gameObject;
            _BillboardLabel = ob.GetComponent<UILabel>();
        }
        if (Billboard.transform.Find("Sprite") != null)
        {
            GameObject ob = Billboard.transform.Find("Sprite").gameObject;
            _BillboardSprite = ob.GetComponent<UISprite>();
        }

        if (Billboard.transform.Find("Name") != null)
        {
            GameObject ob = Billboard.transform.Find("Name").gameObject;
            _BillboardNameLabel = ob.GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// Returns false without touching the UI when the homeland manager or the house at index is
    /// missing. Otherwise it sets the name from config.house_id_name, sets the status text and
    /// sprite by house state, and returns true, even for a state the switch does not match.
    /// </summary>
    public bool SetBillBoard(int index,HOME_CONFIG config)
    {
        //将这个模型的房屋宣传栏设置为这个房屋的信息
        
        UEHomeLandMan man = UEGlobal.GetHomelandMan();

        if(man == null)
            return false;

        minfo = man.GetHouseInfo(index);

        if(minfo == null)
            return false;
        if(_BillboardNameLabel != null && UEGlobal.GetDataMan() != null)
        {
            _BillboardNameLabel.text = UEGlobal.GetDataMan().GetTextByID((uint)config.house_id_name);
        }
        // For example, HAVE_AUCTION with vip_level 0 shows the owner name and hides the sprite,
        // while vip_level 3 shows the sprite with that level's icon.
        switch((UEHouseState)minfo.statu)
        {
            case UEHouseState.NO_ONE_AUCTION:
            {
                if (_BillboardLabel != null)
                {
                    _BillboardLabel.text = UEGlobal.GetString("HOMELAND_OUTSIDE_NO_AUCTION");
                }
                if (_BillboardSprite != null)
                {
                    _BillboardSprite.gameObject.SetActive(false);
                }
            }
            break;

            case UEHouseState.AUCTION:
            {
                if (_BillboardLabel != null)
                {
                    _BillboardLabel.text = UEGlobal.GetString("HOMELAND_OUTSIDE_IN_AUCTION");
                }
                if (_BillboardSprite != null)
                {
                    _BillboardSprite.gameObject.SetActive(false);
                    // Unlike NO_ONE_AUCTION, this case also sets an empty sprite name as well as
                    // hiding the sprite.
                    UEUITools.SetSpriteName(_BillboardSprite, string.Empty, UEUITools.SpriteSetType.Always);
                }
            }
            break;

            case UEHouseState.HAVE_AUCTION:
            {
                if (_BillboardLabel != null)
                {
                    _BillboardLabel.text = minfo.owner_name;
                }

                string vipname = UEHostVip.GetVipIconName(minfo.vip_level);

                if (_BillboardSprite != null)
                {
                    _BillboardSprite.gameObject.SetActive(minfo.vip_level > 0);
                    UEUITools.SetSpriteName(_BillboardSprite, vipname, UEUITools.SpriteSetType.Always);
                }
            }
            break;
        }
        
        return true;
    }

    /// <summary>
    /// Returns true only when both the label and the sprite exist, the label text is null or empty,
    /// and the sprite is inactive; a missing label or sprite gives false.
    /// </summary>
    public bool IsEmpty()
    {
        if (_BillboardLabel != null && _BillboardSprite != null)
        {
            return string.IsNullOrEmpty(_BillboardLabel.text) && _BillboardSprite.active == false;
        }
        return false;
    }
    /// <summary>
    /// 设置颜色
    /// </summary>
    /// <param name="color"></param>
    public override void SetColor(Color color)
    {
        // The colour is compared first, so the label is assigned only when it changes; SetAlpha
        // does the same for alpha.
        if (_BillboardLabel != null && _BillboardLabel.color != color)
        {
            _BillboardLabel.color = color;
        }
    }

    public override void SetAlpha(float alpha)
    {
        if (_BillboardLabel != null && _BillboardLabel.alpha!= alpha)
        {
            _BillboardLabel.alpha = alpha;
        }
    }
    /// <summary>
    /// 获得高度
    /// </summary>
    /// <returns></returns>
    public override float GetHeight()
    {
        // Heights by state are 10 for NO_ONE_AUCTION and AUCTION and 25 for HAVE_AUCTION. Before
        // SetBillBoard, or for any other state, the height is 0.
        if(minfo == null)
        {
            return 0;
        }
        switch((UEHouseState)minfo.statu)
        {
            case UEHouseState.NO_ONE_AUCTION:
                return 10f;

            case UEHouseState.AUCTION:
                return 10f;

            case UEHouseState.HAVE_AUCTION:
                return 25f;
        }
        return 0;
    }

    public override void clear()
    {
        base.clear();
        // Emptying the status text lets IsEmpty report true once the sprite is also inactive.
        _BillboardLabel.text = string.Empty;
    }
}
