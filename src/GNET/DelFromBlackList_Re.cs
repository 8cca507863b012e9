/*
 * Serializes a reply of retcode and uclient_sid, in that order on both sides. SizePolicy accepts
 * sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
   public class DelFromBlackList_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 818;

		public int retcode;
		public uint uclient_sid;

		public DelFromBlackList_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new DelFromBlackList_Re
			{
				retcode = retcode,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The check is inclusive: 128 is accepted and 129 is not.
			return size <= (128);
		}
	}
}
