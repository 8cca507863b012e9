/*
 * Maps an award type to its icon name and to how much of it the host player currently holds. Both
 * methods switch on AwardType. id matters for Item and, when counting, for Reputation, where it is
 * an index into the player's reputation array. Missing globals or unhandled types give an empty
 * icon name or a count of 0.
 */
using UnityEngine;

public class UECommonAward
{
    public AwardType    AwardType;
    public int          AwardId;
    public int          AwardNum;

    //根据奖励类型获得对应的图标
    public static string GetCommonItemIcon(AwardType itemType, int id = 0)
    {
        string iconName = string.Empty;
        switch (itemType)
        {
            case AwardType.Money:
                iconName = "Gold";
                break;
            case AwardType.BindCash:
                iconName = "Item_Diamond_Blue";
                break;
            // Cash and OnlyCash share one icon, but GetCommonItemNum counts them differently.
            case AwardType.Cash:
            case AwardType.OnlyCash:
                iconName = "Item_Diamond_Gold";
                break;
            // The icon name comes from the item data found for id. If the id is not found, it
            // stays empty.
            case AwardType.Item:
                UEIvtrItem itemProto = UEDataUtil.GetIvrtInfo((uint)id);
                if(itemProto != null)
                {
                    iconName = itemProto.GetIconName();
                }
                break;
            case AwardType.Exp:
                iconName = "EXP";
                break;
            case AwardType.AchievementPoint:
                iconName = "Item_Achievementnum";
                break;
            case AwardType.Vitality:
                iconName = "Item_Strengthpoint";
                break;
            case AwardType.ReturnIntegral:
                iconName = "Generalize_Point_ico";
                break;
            // Reputation has no icon and returns an empty string, the same as unknown types.
            case AwardType.Reputation:
                break;
            default:
                break;

        }
        return iconName;
    }

    public static long GetCommonItemNum(AwardType itemType, int id = 0)
    {
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        switch (itemType)
        {
            case AwardType.Money:
                if (treasure != null)
                {
                    return treasure.Money;
                }
                break;
            case AwardType.BindCash:
                if (treasure != null)
                {
                    return treasure.BindCash;
                }
                break;
            case AwardType.OnlyCash:
                if (treasure != null)
                {
                    return treasure.Cash;
                }
                break;
            // Cash adds both pools, while OnlyCash returns Cash alone. Example: Cash 100 and
            // BindCash 30 give 130 here and 100 for OnlyCash.
            case AwardType.Cash:
                if (treasure != null)
                {
                    return treasure.Cash + treasure.BindCash;
                }
                break;
            case AwardType.Item:
                UEHostPackSet packSet = UEGlobal.GetHostPackSet();
                if (packSet != null)
                {
                    return packSet.GetItemNum((uint)id, false);
                }
                break;
            case AwardType.Exp:
                if (player != null)
                {
                    return player.StoreExp;
                }
                break;
            case AwardType.Reputation:
                // id is range-checked because it indexes Reputation directly. An out-of-range id
                // falls through to 0.
                if (player != null && id >= 0 && id < player.Reputation.Length)
                {
                    return player.Reputation[ id ];
                }
                break;
            case AwardType.ReturnIntegral:
                if (treasure != null)
                {
                    return treasure.ReturnIntegral;
                }
                break;
            case AwardType.AchievementPoint:
                if (player != null)
                {
                    return player.Achievement;
                }
                break;
            case AwardType.Vitality:
                if (treasure != null)
                {
                    return treasure.CurVital;
                }
                break;
            default:
                break;

        }
        return 0;
    }
}
