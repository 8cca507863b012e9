/*
 * Serializes a reply of retcode, the Octets aid, uclient_sid and three int fields, written by
 * marshal and read by unmarshal in that order. Clone copies the values and uses the Clone result
 * of aid.
 */
using GNET.Common;

namespace GNET
{
   public class EnterReturnServer_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 3052;

		public int retcode;
		public Octets aid;
		public uint uclient_sid;
		public int rolelevel;
		public int validbegin;
		public int singularity;

		public EnterReturnServer_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			// aid starts as an empty Octets because unmarshal fills it in place rather than
			// assigning it.
			aid = new Octets();
			uclient_sid = 0;
			rolelevel = 0;
			validbegin = 0;
			singularity = 0;
		}

		public override object Clone()
		{
			return new EnterReturnServer_Re
			{
				retcode = retcode,
				aid = (Octets)aid.Clone(),
				uclient_sid = uclient_sid,
				rolelevel = rolelevel,
				validbegin = validbegin,
				singularity = singularity
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(aid);
			os.marshal(uclient_sid);
			os.marshal(rolelevel);
			os.marshal(validbegin);
			os.marshal(singularity);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(aid);
			os.unmarshal(ref uclient_sid);
			// The three int fields are read by position only, so their order must match the order
			// in marshal.
			os.unmarshal(ref rolelevel);
			os.unmarshal(ref validbegin);
			os.unmarshal(ref singularity);
			return os;
		}
	}
}
