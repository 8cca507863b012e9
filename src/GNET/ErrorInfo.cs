/*
 * Carries an errcode and an Octets info payload as Protocol type 95, serialized errcode first and
 * then info, in both directions.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class ErrorInfo : Protocol
{
  public int errcode;
  public Octets info;
  public const int PROTOCOL_TYPE = 95;
  public ErrorInfo() : base(PROTOCOL_TYPE)
  {
    errcode = 0;
    info = new Octets();
  }
  public override object Clone()
  {
    // The copy gets info.Clone() rather than the same Octets reference.
    return new ErrorInfo(){errcode = errcode, info = (Octets)info.Clone()};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(errcode);
    os.marshal(info);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref errcode);
    os.unmarshal(info);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Sizes from 0 to 256 pass, as do negative ones; 257 fails.
    return size < 0 || !(size > 256);
  }
}
}
