namespace UEWelfare
{
    /// <summary>Welfare cards, by the award condition parameter of their row; Count sizes the card table.</summary>
    public enum WelfareCardType
    {
        Invalid = 0,
        WeekCard = 1,
        SilverMonthCard = 2,
        GoldMonthCard = 3,
        DiamondMonthCard = 4,
        LifeTimeCard = 5,
        Count = 6,
    }
}
