/*
 * Carries roleid, uclient_sid and a vector of CampBoomInfo entries as Protocol type 1108. The
 * vector comes last on the wire, in both marshal and unmarshal.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetAllCampInfo_Re : Protocol
{
  public long roleid;
  public uint uclient_sid;
  public RpcDataVector<Rpcdata.CampBoomInfo> camp_boom_infos;
  public const int PROTOCOL_TYPE = 1108;
  public GetAllCampInfo_Re() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    uclient_sid = 0u;
    camp_boom_infos = new RpcDataVector<Rpcdata.CampBoomInfo>();
  }
  public override object Clone()
  {
    // The vector is copied through its own Clone and cast back to
    // RpcDataVector<Rpcdata.CampBoomInfo>; the two scalars are assigned directly.
    return new GetAllCampInfo_Re(){roleid = roleid, uclient_sid = uclient_sid, camp_boom_infos = (RpcDataVector<Rpcdata.CampBoomInfo>)camp_boom_infos.Clone()};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(roleid);
    os.marshal(uclient_sid);
    os.marshal((Marshal)camp_boom_infos);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref roleid);
    os.unmarshal(ref uclient_sid);
    os.unmarshal((Marshal)camp_boom_infos);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Accepts any negative size and sizes up to 256.
    return size < 0 || !(size > 256);
  }
}
}
