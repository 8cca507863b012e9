/// <summary>
/// Log record tagged "SOCIAL". It appends the relation kind and the other member's ID, in that
/// order, after the base class's fields.
/// </summary>
public class UEGrowthySocialLog : UEGrowthyLog
{
    public UEGrowthySocialLog()
    {
        mLTag = "SOCIAL";
    }
    public GROWTHY_SOCIAL_RSN SocialType { get; set; }
    public string FRN_MID { get; set; }

    public override string GetGrowthyStr()
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        str.Append(base.GetGrowthyStr());
        str.Append(GetQuotationMark("L_RSN") + ":" + GetQuotationMark(SocialType.ToString()) + ",");
        str.Append(GetQuotationMark("L_FRN_MID") + ":" + GetQuotationMark(FRN_MID));
        return str.ToString();
    }

}
