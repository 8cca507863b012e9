/*
 * Carries a status, uclient_sid, roleid, an Octets name and three single-byte fields (level, prof
 * and gender) as Protocol type 813. marshal and unmarshal walk the seven fields in the same order.
 * A field moved in one method must also move in the other, or every later field is read from the
 * wrong bytes.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class FriendStatus : Protocol
{
  public int status;
  public uint uclient_sid;
  public long roleid;
  public Octets name;
  public byte level;
  public byte prof;
  public byte gender;
  public const int PROTOCOL_TYPE = 813;
  public FriendStatus() : base(PROTOCOL_TYPE)
  {
    status = 0;
    uclient_sid = 0u;
    roleid = 0L;
    name = new Octets();
    level = 0;
    prof = 0;
    gender = 0;
  }
  public override object Clone()
  {
    return new FriendStatus(){status = status, uclient_sid = uclient_sid, roleid = roleid, name = (Octets)name.Clone(), level = level, prof = prof, gender = gender};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(status);
    os.marshal(uclient_sid);
    os.marshal(roleid);
    os.marshal(name);
    os.marshal(level);
    os.marshal(prof);
    os.marshal(gender);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref status);
    os.unmarshal(ref uclient_sid);
    os.unmarshal(ref roleid);
    os.unmarshal(name);
    os.unmarshal(ref level);
    os.unmarshal(ref prof);
    os.unmarshal(ref gender);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Negative sizes and sizes up to 256 pass.
    return size < 0 || !(size > 256);
  }
}
}
