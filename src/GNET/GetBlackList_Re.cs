/*
 * Carries a retcode, a vector of BlackInfo entries named value, and a uclient_sid as Protocol type
 * 829. The vector sits between the two scalars in both directions.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetBlackList_Re : Protocol
{
  public int retcode;
  public RpcDataVector<Rpcdata.BlackInfo> value;
  public uint uclient_sid;
  public const int PROTOCOL_TYPE = 829;
  public GetBlackList_Re() : base(PROTOCOL_TYPE)
  {
    retcode = 0;
    value = new RpcDataVector<Rpcdata.BlackInfo>();
    uclient_sid = 0u;
  }
  public override object Clone()
  {
    // The copy receives value.Clone(), cast back to its vector type.
    return new GetBlackList_Re(){retcode = retcode, value = (RpcDataVector<Rpcdata.BlackInfo>)value.Clone(), uclient_sid = uclient_sid};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(retcode);
    os.marshal((Marshal)value);
    os.marshal(uclient_sid);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref retcode);
    os.unmarshal((Marshal)value);
    os.unmarshal(ref uclient_sid);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Accepts negative sizes and sizes up to 16384.
    return size < 0 || !(size > 16384);
  }
}
}
