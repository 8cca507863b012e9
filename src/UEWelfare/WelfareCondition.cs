/*
 * Numbers the award conditions a welfare row can name, from COND_NULL at 0 up to
 * COND_GIFTCARD_LEVEL at 14, each value one above the one before it.
 */
namespace UEWelfare
{
    /// <summary>Award condition of a welfare row.</summary>
    public enum WelfareCondition
    {
        COND_NULL = 0,
        COND_LEVEL = 1,
        COND_VIP = 2,
        COND_SIGN_IN = 3,
        COND_ACC_SIGN_IN = 4,
        COND_OPEN_SERVER = 5,
        COND_FIRST_CHARGE = 6,
        COND_CONT_CHARGE = 7,
        COND_BUY = 8,
        COND_BUY_DAY = 9,
        COND_LEVEL_BUY = 10,
        COND_FIGHT_VALUE = 11,
        COND_RAND = 12,
        COND_BLACK_CAT = 13,
        COND_GIFTCARD_LEVEL = 14,
    }
}
