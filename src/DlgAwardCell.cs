/// <summary>
/// Shows one reward slot. InitAward stores the type, count and item id, then picks the icon, name,
/// frame color and count text, and hides the slot for AwardType.None. Item rewards go through the
/// inventory item cell when one is wired up; otherwise they use the frame color and a colored name.
/// A tap shows the item hover for item rewards only, and two helpers toggle the accepted mark and
/// the lifetime card overlay.
/// </summary>
public class DlgAwardCell : DlgScrollCell
{
    public UISprite IconSprite;
    public UILabel CountLabel;
    public UISprite FrameSprite;
    public UILabel NameLabel;
    public UISprite AwardAcceptedLable;
	
	public UITexture VIP_FrameTexture;

    private AwardType mType;
    private uint mItemTid;
    private long mCount;

    // 奖励道具格子
    public DlgInventoryItem itemCell = null;

    // 终身卡ailter，已经购买的卡片就复制该外观
    public UnityEngine.GameObject LifetimeCardRoot = null;
    // 道具形象
    public UnityEngine.GameObject itemObject = null;

    public string TexturePath = "Interface&Atlas&Textures&Texture_Welfare&NorthAmerica_VIP_Frame";

    /// <summary>
    /// Callback for the asynchronous texture load; a null result leaves the VIP frame texture as it
    /// was.
    /// </summary>
    void MapTextureLoaded(string str, object obj)
    {
        if (obj == null)
            return;

        if (VIP_FrameTexture != null)
            VIP_FrameTexture.mainTexture = obj as UnityEngine.Texture;
    }

    public void InitAward(AwardType type, long count, uint itemTid = 0)
    {
        mType = type;
        mCount = count;
        mItemTid = itemTid;

		// The frame texture is requested again on every InitAward call.
		UEGlobal.GetUIAsset(TexturePath, MapTextureLoaded);

        // Both overlays are switched off on each init, so a reused cell shows them only if a
        // caller turns them on again.
        ShowAwardAcceptedLable(false);
        ShowLifetimeCardNotice(false);
        if (type == AwardType.None)
        {
            Show(false);
        }
        else
        {
            Show(true);
        }
        if (IconSprite != null)
        {
            UEUITools.SetSpriteName(IconSprite, UECommonAward.GetCommonItemIcon(type, (int)itemTid), UEUITools.SpriteSetType.None);
        }
        switch (type)
        {
            case AwardType.BindCash:
                SetName(UEGlobal.GetString("CASH"));
                break;
            case AwardType.Cash:
                SetName(UEGlobal.GetString("CASH"));
                break;
            case AwardType.Money:
                SetName(UEGlobal.GetString("MONEY"));
                break;
            case AwardType.Item:
                UEIvtrItem item = UEDataUtil.GetIvrtInfo(itemTid);
                // When the item id has no inventory data the method stops here, after the icon and
                // visibility are set but before the name, frame and count change.
                if (item == null)
                {
                    return;
                }
                if (itemCell == null)
                {
                    if (itemObject != null)
                    {
                        itemObject.SetActive(false);
                    }
                    SetFrameSprite(item.Quality);
                    SetName(item.GetNameWithColor());
                }
                else
                {
                    if (itemObject != null)
                    {
                        itemObject.SetActive(true);
                    }
                    itemCell.SetItem(item);
                }
                
                if (CountLabel != null)
                {
                    // A count of 1 or less shows no number: count 1 gives an empty label and count
                    // 5 gives 5.
                    CountLabel.text = (count > 1) ? count.ToString() : string.Empty;
                    CountLabel.active = true;
                }
                // Item rewards return here, which skips both the fixed frame quality and the
                // hiding of itemObject below.
                return;
        }
        if (itemObject != null)
        {
            itemObject.SetActive(false);
        }
        if (CountLabel != null)
        {
            CountLabel.text = (count > 1) ? count.ToString() : string.Empty;
            CountLabel.active = true;
        }
        // Every type other than Item reaches this line, None included, and gets the frame color
        // for quality 4.
        SetFrameSprite(4);
    }

    public void SetFrameSprite(int quality)
    {
        if (FrameSprite != null)
        {
            FrameSprite.color = UEUtility.GetQualityColor32(quality);
            FrameSprite.active = true;
        }
    }

    /// <summary>
    /// 加特效
    /// </summary>
    /// <param name="quality"></param>
    public void AddQualityEffect(int quality)
    {
        if (itemCell != null)
        {
            itemCell.AddQualityEffect(quality);
        }
    }

    private void SetName(string name)
    {
        if (NameLabel != null)
        {
            NameLabel.text = name;
        }
    }

    protected override void OnClick()
    {
        base.OnClick();
        ShowAwardHover();
    }

    public void ShowAwardHover()
    {
        // Uses the id stored by InitAward; non-item rewards have no hover.
        if (mType == AwardType.Item)
        {
            UIUtility.ShowIvtrItemHover(mItemTid, DlgEquipHover.From.Other);
        }
    }

    public void ShowAwardAcceptedLable(bool ToShow)
    {
        if (AwardAcceptedLable == null)
            return;

        AwardAcceptedLable.enabled = ToShow;
    }

    public void ShowLifetimeCardNotice(bool ToShow)
    {
        if (LifetimeCardRoot == null)
            return;

        LifetimeCardRoot.SetActive(ToShow);
    }
}
