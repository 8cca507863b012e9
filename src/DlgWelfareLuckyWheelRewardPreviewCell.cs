//******************************
// Filename:    DlgWelfareLuckyWheelRewardPreviewCell.cs
// Date:        2015/9/23
// Summary:     幸运转盘奖励预览界面奖励单元
//******************************
public class DlgWelfareLuckyWheelRewardPreviewCell : DlgAwardCell
{
    #region Components
    public UILabel Probability;
    public UILabel BatchAwardName;
    #endregion

    /// <summary>
    /// Kept so that SetProbability and SetBatchAwardName read the award given to SetInfo.
    /// </summary>
    private UEWelfareLuckyWheel.WheelAward mWheelAward;

    public override void OnInit()
    {
        base.OnInit();
    }

    // 设置对应物品奖信息
    public void SetInfo(UEWelfareLuckyWheel.WheelAward wheelAward)
    {
        // A null award leaves the cell unchanged.
        if (wheelAward == null)
        {
            return;
        }

        mWheelAward = wheelAward;

        // Only the first ProfAwards entry gives the icon, amount and quality frame.
        UEWelfare.Award award = wheelAward.batchAward.ProfAwards[0];
        InitAward(award.GetAwardType(), award.awardAmount, (uint)award.awardID);
        SetFrameSprite(wheelAward.quality);
        AddQualityEffect(wheelAward.quality);

        SetProbability();
        SetBatchAwardName();
    }

    // 设置概率
    private void SetProbability()
    {
        if (mWheelAward == null)
        {
            return;
        }

        if (Probability != null)
        {
            // weight is multiplied by 100 and shown with two decimals; a weight of 0.125 shows as
            // 12.50.
            Probability.text = string.Format(UEGlobal.GetString("LUCKYWHEEL_PROBABILITY"), (mWheelAward.weight * 100).ToString("F2"));
        }
    }

    // 设置批次奖励名字
    private void SetBatchAwardName()
    {
        if (mWheelAward == null)
        {
            return;
        }

        if (BatchAwardName != null)
        {
            // The label shows the batch award's name, not the item's.
            BatchAwardName.text = mWheelAward.batchAward.GetName();
        }
    }
}
