/*
 * Carries roleid, uclient_sid, a vector of CampRoleRank entries and a single CampMyRank as
 * Protocol type 1116. Both composites are serialized after the two scalars, vector first, in
 * marshal and unmarshal alike.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetCampRoleRank_Re : Protocol
{
  public long roleid;
  public uint uclient_sid;
  public RpcDataVector<Rpcdata.CampRoleRank> role_ranks;
  public Rpcdata.CampMyRank my_rank;
  public const int PROTOCOL_TYPE = 1116;
  public GetCampRoleRank_Re() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    uclient_sid = 0u;
    role_ranks = new RpcDataVector<Rpcdata.CampRoleRank>();
    my_rank = new Rpcdata.CampMyRank();
  }
  public override object Clone()
  {
    // Both composites reach the copy through their own Clone methods and casts back to their
    // declared types.
    return new GetCampRoleRank_Re(){roleid = roleid, uclient_sid = uclient_sid, role_ranks = (RpcDataVector<Rpcdata.CampRoleRank>)role_ranks.Clone(), my_rank = (Rpcdata.CampMyRank)my_rank.Clone()};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(roleid);
    os.marshal(uclient_sid);
    os.marshal((Marshal)role_ranks);
    os.marshal((Marshal)my_rank);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref roleid);
    os.unmarshal(ref uclient_sid);
    os.unmarshal((Marshal)role_ranks);
    os.unmarshal((Marshal)my_rank);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Accepts sizes up to 20480 and any negative size.
    return size < 0 || !(size > 20480);
  }
}
}
