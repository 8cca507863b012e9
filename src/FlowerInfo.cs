/*
 * Prices flower gifts from the special-ID config. GetPrice multiplies flowerNum by the unit price
 * and returns 0 without a config. GetCostAfterDiscount scales a cost by one entry of the config's
 * discount array.
 */
using UnityEngine;
using BelraVex;

//============================================================
// <T>鲜花钱包相关</T>
//============================================================
public class FlowerInfo
{
    public int flowerNum;   // 赠送的鲜花数量

    /// <summary>
    /// 获得送鲜花的总元宝
    /// </summary>
    public int GetPrice()
    {
        if(UEDataUtil.GetSpecialIDConfig() == null)
        {
            return 0;
        }
        return flowerNum * UEDataUtil.GetSpecialIDConfig().flower_item_price;
    }

    public static int GetCostAfterDiscount(int index ,int costCash)
    {
        SPECIAL_ID_CONFIG Config = UEDataUtil.GetSpecialIDConfig();
        if (Config == null)
        {
            return costCash;
        }

        // index must be a valid position in senf_flower_discount. With no config, the cost is
        // returned unchanged.
        return UEMathUtil.Ceil((float)costCash * Config.senf_flower_discount[index] );
    }
}
