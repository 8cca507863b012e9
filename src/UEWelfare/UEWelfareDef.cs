/*
 * Maps welfare card types and a few fixed activities to activity ids. Card ids come from the
 * activity award templates and are kept in a static array, and the lucky wheel id comes from the
 * special id config.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UEWelfare
{
    public class UEWelfareDef
    {
        private static int[] mWelfareCardIds = null;

        public const int ACTIVITY_ID_SEVEN_DAYS = 6;
        public const int ACTIVITY_ID_FIRST_CHARGE = 13;
        public const int ACTIVITY_ID_SIGN_IN = 1;
        public const int ACTIVITY_ID_CONTI_LOGIN = 2;
        public const int ACTIVITY_ID_LEVEL_GIFT = 3;
        public const int ACTIVITY_ID_GIFT_CARD = -1;
        public const int ACTIVITY_ID_BUY_BACK = -2;
        public const int ACTIVITY_ID_WONDERFUL = -3;
        public const int ACTIVITY_ID_DOUBLE_WEEK = -4;

        public static int GetWelfareCardId(WelfareCardType cardType)
        {
            // Invalid and Count are the range bounds, not real card types, so they get 0 and are
            // never used as array indexes.
            if(cardType == WelfareCardType.Invalid || cardType == WelfareCardType.Count)
            {
                return 0;
            }

            // The array is allocated on first use with one slot per card type and stays for the
            // life of the process.
            if(mWelfareCardIds == null)
            {
                mWelfareCardIds = new int[(int)WelfareCardType.Count];
            }

            int index = (int)cardType;
            // A slot value of 0 means either not looked up yet or not found, so a card type with
            // no template is searched for again on every call.
            if(mWelfareCardIds[index] == 0)
            {
                mWelfareCardIds[index] = GetCardIdData(cardType);
            }
            return mWelfareCardIds[index];
        }

        /// <summary>
        /// Returns the id of the first award template whose condition is the gift-card level
        /// condition and whose first parameter equals the card type, or 0 if none matches.
        /// </summary>
        private static int GetCardIdData(WelfareCardType cardType)
        {
            int id = 0;

            List<UIDataActivityAwardTempl> lst = UIDataUtil.GetLstActivityAwardTempl();
            for (int i = 0; i < lst.Count; ++i)
            {
                if (lst[i] != null
                    && lst[i].award_cond == (int)UEWelfare.WelfareCondition.COND_GIFTCARD_LEVEL
                    && lst[i].award_cond_param1 == (int)cardType)
                {
                    id = lst[i].id;
                    break;
                }
            }

            return id;
        }

        static int mLuckyWheelId = -1;
        /// <summary>
        /// 获取转盘活动ID
        /// </summary>
        /// <returns></returns>
        public static int GetLuckyWheelActivityId()
        {
            // While mLuckyWheelId is -1, the id is read from the special id config on each call,
            // and -1 is returned if that config is absent.
            if(mLuckyWheelId != -1)
            {
                return mLuckyWheelId;
            }

            if(UEDataUtil.GetSpecialIDConfig() != null)
            {
                return UEDataUtil.GetSpecialIDConfig().lucky_wheel_temple_id;
            }
            return -1;
        }
    }

}
