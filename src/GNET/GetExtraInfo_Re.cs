/*
 * Defines message type 826, a reply that carries retcode, uclient_sid and a nested ExtraInfo
 * record encoded after the two scalars.
 */
using GNET.Common;

namespace GNET
{
    public class GetExtraInfo_Re : Protocol
	{
		public int retcode;
		public uint uclient_sid;
		public GNET.Rpcdata.ExtraInfo extrainfo;
		public const int PROTOCOL_TYPE = 826;

		public GetExtraInfo_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			uclient_sid = 0u;
			// unmarshal passes extrainfo without ref, so it can only fill this instance, and the
			// field must be non-null before decoding.
			extrainfo = new GNET.Rpcdata.ExtraInfo();
		}

		public override object Clone()
		{
			GetExtraInfo_Re temp = new GetExtraInfo_Re();
			temp.retcode = retcode;
			temp.uclient_sid = uclient_sid;
			// Assigns the result of ExtraInfo.Clone instead of the same reference.
			temp.extrainfo = (GNET.Rpcdata.ExtraInfo)extrainfo.Clone();
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(uclient_sid);
			os.marshal(extrainfo);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(extrainfo);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= 256;
		}
	}
}
