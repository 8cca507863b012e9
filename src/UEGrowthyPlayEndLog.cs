/*
 * Serializes a play-end event for the log. The base class's fields come first, then a fixed
 * sequence of key-value pairs read from the UEPlayEndParam given at construction. Values are built
 * when GetGrowthyStr is called, not when the object is created.
 */
using System.Text;

public class UEGrowthyPlayEndLog : UEGrowthyLog
{
    /// <summary>
    /// The tag comes from the parameter object rather than a constant, so one class serves every
    /// play-end tag.
    /// </summary>
    public UEGrowthyPlayEndLog(UEPlayEndParam param)
    {
        Param = param;
        // LTG already holds the tag's enum name (callers pass GROWTHY_PLAYEND_TAG.X.ToString()).
        mLTag = param.LTG;
    }

    public UEPlayEndParam Param { get; set; }

    /// <summary>
    /// Each pair ends with a comma except the last. A new field inserted before L_STR3 must keep
    /// the comma, and one added after it must first add a comma to the L_STR3 line.
    /// </summary>
    public override string GetGrowthyStr()
    {
        StringBuilder str = new StringBuilder();
        str.Append(base.GetGrowthyStr());
        str.Append(GetQuotationMark("L_ULV_S") + ":" + GetQuotationMark(Param.ULVS) + ",");
        str.Append(GetQuotationMark("L_PID") + ":" + GetQuotationMark(Param.PID) + ",");
        str.Append(GetQuotationMark("L_GMOD") + ":" + GetQuotationMark(Param.Mod.ToString()) + ",");
        str.Append(GetQuotationMark("L_STG") + ":" + GetQuotationMark(Param.PlayedStage) + ",");
        str.Append(GetQuotationMark("L_PWIN") + ":" + GetQuotationMark(Param.Win.ToString()) + ",");
        str.Append(GetQuotationMark("L_PWIN_DTL") + ":" + GetQuotationMark(Param.WinDtl.ToString()) + ",");
        // These counts and amounts are written without GetQuotationMark, so each value's ToString
        // must produce valid bare text.
        str.Append(GetQuotationMark("L_SCR") + ":" + Param.SCR + ",");
        str.Append(GetQuotationMark("L_KMON") + ":" + Param.KMON + ",");
        str.Append(GetQuotationMark("L_CASH_G") + ":" + Param.CASH + ",");
        str.Append(GetQuotationMark("L_GOLD_G") + ":" + Param.GOLD + ",");
        str.Append(GetQuotationMark("L_EXPR_G") + ":" + Param.EXPR + ",");
        str.Append(GetQuotationMark("L_PTM") + ":" + Param.PTM + ",");
        str.Append(GetQuotationMark("L_REP") + ":" + GetQuotationMark(Param.REP) + ",");
        str.Append(GetQuotationMark("L_IREP") + ":" + GetQuotationMark(Param.IREP) + ",");
        str.Append(GetQuotationMark("L_AUTO") + ":" + GetQuotationMark(Param.AUTO) + ",");
        str.Append(GetQuotationMark("L_ITEM") + ":" + GetQuotationMark(Param.GetItemStr()) + ",");
        str.Append(GetQuotationMark("L_PGID") + ":" + GetQuotationMark(Param.PGID) + ",");
        str.Append(GetQuotationMark("L_FCHAR") + ":" + GetQuotationMark(Param.GetFCharStr()) + ",");
        str.Append(GetQuotationMark("L_STR2") + ":" + GetQuotationMark(Param.STR2) + ",");
        str.Append(GetQuotationMark("L_STR3") + ":" + GetQuotationMark(Param.STR3));
        return str.ToString();
    }
}
