/*
 * Declares an Rpc of type 872 whose argument is a GetEngagedNotifyReq and whose result is a
 * GetEngagedNotifyRes. Clone copies both through their own Clone methods.
 */
using GNET;
using GNET.Common;
namespace GNET
{
namespace IO
{
internal class GetEngagedNotify : Rpc
{
  public const int PROTOCOL_TYPE = 872;
  public GetEngagedNotify()
  {
    this.type = PROTOCOL_TYPE;
    argument = new Rpcdata.GetEngagedNotifyReq();
    result = new Rpcdata.GetEngagedNotifyRes();
  }
  public override object Clone()
  {
    return new GetEngagedNotify(){argument = (MarshalData)argument.Clone(), result = (MarshalData)result.Clone()};
  }
}
}
}
