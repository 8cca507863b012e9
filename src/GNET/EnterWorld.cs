/*
 * Carries roleid, gate_id and uclient_sid as Protocol type 18, passing PROTOCOL_TYPE to the base
 * constructor. marshal writes the three fields in a fixed order and unmarshal must read them in
 * that same order.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class EnterWorld : Protocol
{
  public long roleid;
  public int gate_id;
  public uint uclient_sid;
  public const int PROTOCOL_TYPE = 18;
  public EnterWorld() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    gate_id = 0;
    uclient_sid = 0u;
  }
  public override object Clone()
  {
    return new EnterWorld(){roleid = roleid, gate_id = gate_id, uclient_sid = uclient_sid};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(roleid);
    os.marshal(gate_id);
    os.marshal(uclient_sid);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref roleid);
    os.unmarshal(ref gate_id);
    os.unmarshal(ref uclient_sid);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Accepts any negative size and sizes up to 128 inclusive: 128 passes and 129 fails.
    return size < 0 || !(size > 128);
  }
}
}
