/*
 * Carries roleid, uclient_sid, a vector of CampScore entries, a CampRewards object and end_week as
 * Protocol type 1101. The two composite fields go through the stream's Marshal overloads.
 * unmarshal reads all five fields in the order marshal writes them.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetCampInfo_Re : Protocol
{
  public long roleid;
  public uint uclient_sid;
  public RpcDataVector<Rpcdata.CampScore> camp_scores;
  /// <summary>
  /// Created in the constructor, so a freshly built instance never holds null here.
  /// </summary>
  public Rpcdata.CampRewards Camp_rewards;
  public int end_week;
  public const int PROTOCOL_TYPE = 1101;
  public GetCampInfo_Re() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    uclient_sid = 0u;
    camp_scores = new RpcDataVector<Rpcdata.CampScore>();
    Camp_rewards = new Rpcdata.CampRewards();
    end_week = 0;
  }
  public override object Clone()
  {
    // Both composites reach the copy through their own Clone methods; the scalars are assigned
    // directly.
    return new GetCampInfo_Re(){roleid = roleid, uclient_sid = uclient_sid, camp_scores = (RpcDataVector<Rpcdata.CampScore>)camp_scores.Clone(), Camp_rewards = (Rpcdata.CampRewards)Camp_rewards.Clone(), end_week = end_week};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(roleid);
    os.marshal(uclient_sid);
    os.marshal((Marshal)camp_scores);
    os.marshal((Marshal)Camp_rewards);
    os.marshal(end_week);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref roleid);
    os.unmarshal(ref uclient_sid);
    os.unmarshal((Marshal)camp_scores);
    os.unmarshal((Marshal)Camp_rewards);
    os.unmarshal(ref end_week);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Negative sizes and sizes up to 256 pass.
    return size < 0 || !(size > 256);
  }
}
}
