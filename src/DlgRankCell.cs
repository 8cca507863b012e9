using GNET;
using GNET.Rpcdata;

/// <summary>
/// A ranking row: rank number, name and ranked value; the list sets the alternating backgrounds Back1/Back2.
/// </summary>
public class DlgRankCell : DlgGridCell
{
    public UILabel rankLabel;
    public UILabel nameLabel;
    public UILabel valueLabel;
    public UnityEngine.GameObject Back1;
    public UnityEngine.GameObject Back2;

    protected TopItem mData;
    protected int mRank;

    /// <summary>
    /// Shows the row's rank (1-based), name and value.
    /// </summary>
    public virtual void Init(TopItem data, int rank)
    {
        mData = data;
        mRank = rank;
        if (rankLabel != null)
        {
            rankLabel.text = rank.ToString();
        }
        if (nameLabel != null && data != null)
        {
            nameLabel.text = UEDataUtil.UnmarshalString(data.name);
        }
        if (valueLabel != null && data != null)
        {
            valueLabel.text = data.value.ToString();
        }
    }
}
