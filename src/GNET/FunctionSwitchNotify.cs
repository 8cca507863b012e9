/*
 * Carries a single 64-bit func_mask as Protocol type 34, written and read with no other fields.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class FunctionSwitchNotify : Protocol
{
  public long func_mask;
  public const int PROTOCOL_TYPE = 34;
  public FunctionSwitchNotify() : base(PROTOCOL_TYPE)
  {
    func_mask = 0L;
  }
  public override object Clone()
  {
    return new FunctionSwitchNotify(){func_mask = func_mask};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(func_mask);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref func_mask);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Accepts negative sizes and any size up to 512; 513 is the first size rejected.
    return size < 0 || !(size > 512);
  }
}
}
